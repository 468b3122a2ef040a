/*
 * A Windows Forms dialog for editing the blend of a wine. Each assembly is shown as one row built
 * at runtime inside a scrolling panel, with a percent box, a cepage combo and a delete checkbox.
 * Rows come from the wine's assemblies plus any assemblies in its assembly workqueue that are not
 * already among them. Row edits change the Assembly objects directly and record them in the
 * workqueue as New or Delete, and the apply button only closes with OK. A spy registered on the
 * active cellar refills every cepage combo when cepages change. The top combo picks the cepage for
 * new rows and can create a missing cepage after confirmation.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using MibeTo.Framework.Interface;
using MibeTo.Framework.Core;
using MibeTo.Controls;
using MibeTo.Controls.Helper;

using MibeTo.Application.Component;

namespace MibeTo.Application.Layer
{
	public class WineAssemblies : System.Windows.Forms.Form
	{
    /// <summary>
    /// Row height in pixels; row n is placed at y = n * 30 + 10, so the third row (n = 2) sits at y
    /// = 70.
    /// </summary>
    private const int DEFAULT_HEIGHT = 30;

    MibeTo.Controls.OCButton btnSave;
		System.Windows.Forms.Panel panCommands;
		/// <summary>
		/// Percent for the next added row; its size is copied to every row's percent box.
		/// </summary>
		MibeTo.Controls.OCTextBox newPercentText;
		/// <summary>
		/// Cepage picker for the next added row; its size is copied to every row combo.
		/// </summary>
		MibeTo.Controls.OCAutoCompleteComboBox typeOfWineList;
    private System.Windows.Forms.Label label1;
		private Controls.OCButton addButton;
    private System.Windows.Forms.GroupBox containerBox;
    private System.Windows.Forms.Panel containerPanel;
    private System.Windows.Forms.Label headerLabel;
    /// <summary>
    /// Variable nécessaire au concepteur.
    /// </summary>
    private System.ComponentModel.Container components = null;
    private IApplication m_application = null;
    private DefaultCommandBarManager m_manager = null;
    private Wine m_wine = null;
    /// <summary>
    /// Watches cepage objects; it is registered in the constructor and unregistered in OnClosed.
    /// </summary>
    private DefaultSpy m_cepageSpy = new DefaultSpy(ObjectType.Cepage);
    /// <summary>
    /// Count of rows created so far, which sets each new row's vertical position.
    /// </summary>
    private int line = 0;
    /// <summary>
    /// Set by the apply button so that the Closing handler skips its own validation check.
    /// </summary>
    private bool controlByUi = false;
    private OCToolTip adminButtonTip = null;

    /// <summary>
    /// Order matters here: SetCombo fills the top combo before CreateAdminButton narrows it and
    /// CreateControls builds the rows, and the spy is hooked only after every combo exists.
    /// </summary>
    internal WineAssemblies(IApplication application, Wine wine)
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
      InitializeComponent();
      ApplicationHelper.SetIcon(this);

      m_application = application;
      m_wine = wine;
        
      SetCombo();

      m_manager = new DefaultCommandBarManager(application, panCommands);
      m_manager.Perform();
      m_manager.SetValues(false, false);

			btnSave.Image = MibeTo.Controls.Helper.RessourceHelper.GetImage("MibeTo.Application.Resources.update.gif");
			addButton.Image = MibeTo.Controls.Helper.RessourceHelper.GetImage("MibeTo.Application.Resources.close.gif");

      btnSave.Click += new EventHandler(btnSave_Click);
      SetResourceString();

      this.CreateAdminButton(this.typeOfWineList, ObjectType.Cepage);

      CreateControls();

      m_application.ActiveCellar.RegisterSpy(m_cepageSpy);
      m_cepageSpy.Change += new EventHandler(m_cepageSpy_Change);
		}

    /// <summary>
    /// Pairs the spy registration done in the constructor.
    /// </summary>
    protected override void OnClosed(EventArgs e)
    {
      m_application.ActiveCellar.UnRegisterSpy(m_cepageSpy);
      base.OnClosed(e);
    }

    /// <summary>
    /// Refills the top combo while passing the current item so that it can stay selected; if
    /// nothing was selected, or the selection is lost, the first item is chosen when the list is
    /// not empty. The row combos are then refilled the same way.
    /// </summary>
    private void m_cepageSpy_Change(object sender, EventArgs e)
    {
      if (this.typeOfWineList.SelectedIndex > -1)
      {
        BaseItem oldItem = (BaseItem)this.typeOfWineList.Items[this.typeOfWineList.SelectedIndex];
        Utility.PushBaseItems(m_application.ActiveCellar, this.typeOfWineList, ObjectType.Cepage, oldItem, false, false);

        if ((this.typeOfWineList.Items.Count > 0) && (this.typeOfWineList.SelectedIndex == -1))
        {
          this.typeOfWineList.SelectedIndex = 0;
        }
      }
      else
      {
        Utility.PushBaseItems(m_application.ActiveCellar, this.typeOfWineList, ObjectType.Cepage, null, false, false);
        if (this.typeOfWineList.Items.Count > 0)
        {
          this.typeOfWineList.SelectedIndex = 0;
        }
      }

      // Update des autre OCComboBox
      RefreshChildCombos();
    }

    /// <summary>
    /// Only the row combos are OCComboBox children of containerPanel, so the row text boxes and
    /// checkboxes are skipped.
    /// </summary>
    private void RefreshChildCombos()
    {
      for (int i = 0; i < this.containerPanel.Controls.Count; i++)
      {
        if (this.containerPanel.Controls[i] is OCComboBox)
        {
          OCComboBox oComboBox = (OCComboBox)this.containerPanel.Controls[i];

          if (oComboBox.SelectedIndex > -1)
          {
            BaseItem oldItemt = (BaseItem)oComboBox.Items[oComboBox.SelectedIndex];
            Utility.PushBaseItems(m_application.ActiveCellar, oComboBox, ObjectType.Cepage, oldItemt, false, false);
          }
          else
          {
            Utility.PushBaseItems(m_application.ActiveCellar, oComboBox, ObjectType.Cepage, null, false, false);
            if (oComboBox.Items.Count > 0)
            {
              oComboBox.SelectedIndex = 0;
            }
          }
        }
      }
    }

    /// <summary>
    /// Replaces the designer's French default texts with resource strings looked up by key.
    /// </summary>
    private void SetResourceString()
    {
      Text = m_application.GetResourceString("WIN_ASM_TITLE");
      headerLabel.Text = m_application.GetResourceString("WIN_ASM_NEW_TITLE");
      containerBox.Text = m_application.GetResourceString("WIN_ASM_GROUP");
      addButton.Text = m_application.GetResourceString("WIN_ASM_ADD");
      btnSave.Text = m_application.GetResourceString("WIN_ASM_APPLY");
    }

    /// <summary>
    /// Draws an orange one-pixel line across the form under the header. It then adds one row per
    /// assembly, followed by the queued items the wine does not yet contain, so an assembly present
    /// in both lists gets only one row.
    /// </summary>
    private void CreateControls()
    {
      OCLine seperator = new OCLine();
      seperator.BackColor = System.Drawing.Color.Orange;
      seperator.Size = new System.Drawing.Size(this.Width, 1);
      seperator.Location = new System.Drawing.Point(0, this.headerLabel.Top + 20);
      this.Controls.Add(seperator);
      seperator.BringToFront();
        
      for (int i = 0; i < m_wine.Assemblies.Count; i++)
      {
        CreateLine((Assembly)m_wine.Assemblies[i]);
      }

      for (int i = 0; i < m_wine.AssemblyWorkqueue.Count; i++)
      {
        if (!m_wine.Assemblies.Contains(m_wine.AssemblyWorkqueue[i].Item))
        {
          CreateLine(m_wine.AssemblyWorkqueue[i].Item);
        }
      }
        
      // The handler runs when focus leaves the top combo, not when its selection changes.
      this.typeOfWineList.Leave +=new EventHandler(typeOfWineList_SelectedIndexChanged);
      this.Closing += new CancelEventHandler(WineAssemblies_Closing);
    }

    private void SetCombo()
    {
      Utility.PushBaseItems(m_application.ActiveCellar, typeOfWineList, ObjectType.Cepage, null, false, false);
      if (typeOfWineList.Items.Count > 0)
      {
        this.typeOfWineList.SelectedIndex = 0;
      }
    }

    /// <summary>
    /// Every control in the row keeps the Assembly in its Tag, so the shared handlers know which
    /// assembly to update. The Delete checkbox starts checked if a Delete entry for the assembly is
    /// already queued.
    /// </summary>
    private void CreateLine(Assembly asm)
    {
      bool isDelete = m_wine.AssemblyWorkqueue.Get(WorkqueueItemType.Delete, asm) != null;

      OCTextBox txt = new OCTextBox();
      txt.Size = newPercentText.Size;
      txt.Location = new System.Drawing.Point(7, this.line * DEFAULT_HEIGHT + 10);
      txt.Text = asm.Percent.ToString();
      txt.Tag = asm;
      txt.Leave +=new EventHandler(this.PercentTxt_Leave);
      this.containerPanel.Controls.Add(txt);

      OCComboBox typewine = new OCComboBox();
      typewine.Size = typeOfWineList.Size;
      typewine.Location = new System.Drawing.Point(44, this.line * DEFAULT_HEIGHT + 10);
      this.containerPanel.Controls.Add(typewine);
      typewine.Tag = asm;
      typewine.DropDownStyle = ComboBoxStyle.DropDownList;
      // The combo is filled and asm.Cepage is selected before the handler is attached, so the
      // initial fill cannot call UpdateQueue.
      Utility.PushBaseItems(m_application.ActiveCellar, typewine, ObjectType.Cepage, asm.Cepage, false, false);
      typewine.SelectedIndexChanged += new EventHandler(this.Combo_SelectedIndexChanged);

      CheckBox del = new CheckBox();
      del.Checked = false;
      del.Text = m_application.GetResourceString("WIN_ASM_DELETE");
      del.Tag = asm;
      // Checked is set before CheckedChanged is attached, so showing a queued deletion does not
      // queue it again.
      del.Checked = isDelete;
      del.Location = new System.Drawing.Point(typewine.Right + 10, this.line * DEFAULT_HEIGHT + 10);
      del.CheckedChanged +=new EventHandler(this.DeleteCheckBox_CheckedChanged);
      this.containerPanel.Controls.Add(del);

      line ++;
    }
		#region Code généré par Concepteur Windows Form
		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

    /// <summary>
    /// controlByUi is set before DialogResult because setting DialogResult closes the modal form
    /// and raises Closing.
    /// </summary>
    private void btnSave_Click(object sender, System.EventArgs e)
    {
      if (this.EnsureValideQueue())
      {
        controlByUi = true;
        base.DialogResult = DialogResult.OK;
      }
    }

		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
      this.btnSave = new MibeTo.Controls.OCButton();
      this.typeOfWineList = new MibeTo.Controls.OCAutoCompleteComboBox();
      this.newPercentText = new MibeTo.Controls.OCTextBox();
      this.panCommands = new System.Windows.Forms.Panel();
      this.label1 = new System.Windows.Forms.Label();
      this.addButton = new MibeTo.Controls.OCButton();
      this.containerBox = new System.Windows.Forms.GroupBox();
      this.containerPanel = new System.Windows.Forms.Panel();
      this.headerLabel = new System.Windows.Forms.Label();
      this.containerBox.SuspendLayout();
      this.SuspendLayout();
      // 
      // btnSave
      // 
      this.btnSave.BackColor = System.Drawing.Color.Transparent;
      this.btnSave.Cursor = System.Windows.Forms.Cursors.Hand;
      this.btnSave.DialogResult = System.Windows.Forms.DialogResult.None;
      this.btnSave.Image = null;
      this.btnSave.Location = new System.Drawing.Point(312, 264);
      this.btnSave.Name = "btnSave";
      this.btnSave.Size = new System.Drawing.Size(88, 24);
      this.btnSave.TabIndex = 7;
      this.btnSave.Text = "Appliquer";
      // 
      // typeOfWineList
      // 
      this.typeOfWineList.Location = new System.Drawing.Point(64, 64);
      this.typeOfWineList.Name = "typeOfWineList";
      this.typeOfWineList.Size = new System.Drawing.Size(232, 21);
      this.typeOfWineList.Sorted = true;
      this.typeOfWineList.TabIndex = 2;
      // 
      // newPercentText
      // 
      this.newPercentText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.newPercentText.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.newPercentText.Location = new System.Drawing.Point(18, 64);
      this.newPercentText.MaxLength = 10;
      this.newPercentText.Name = "newPercentText";
      this.newPercentText.Size = new System.Drawing.Size(24, 21);
      this.newPercentText.TabIndex = 1;
      this.newPercentText.Text = "100";
      // 
      // panCommands
      // 
      this.panCommands.BackColor = System.Drawing.Color.Gray;
      this.panCommands.Dock = System.Windows.Forms.DockStyle.Top;
      this.panCommands.Location = new System.Drawing.Point(0, 0);
      this.panCommands.Name = "panCommands";
      this.panCommands.Size = new System.Drawing.Size(410, 26);
      this.panCommands.TabIndex = 13;
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(42, 62);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(24, 23);
      this.label1.TabIndex = 14;
      this.label1.Text = "%";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // addButton
      // 
      this.addButton.BackColor = System.Drawing.Color.Transparent;
      this.addButton.Cursor = System.Windows.Forms.Cursors.Hand;
      this.addButton.DialogResult = System.Windows.Forms.DialogResult.None;
      this.addButton.Image = null;
      this.addButton.Location = new System.Drawing.Point(312, 64);
      this.addButton.Name = "addButton";
      this.addButton.Size = new System.Drawing.Size(80, 24);
      this.addButton.TabIndex = 15;
      this.addButton.Text = "Ajouter";
      this.addButton.Click += new System.EventHandler(this.addButton_Click);
      // 
      // containerBox
      // 
      this.containerBox.Controls.Add(this.containerPanel);
      this.containerBox.Location = new System.Drawing.Point(16, 96);
      this.containerBox.Name = "containerBox";
      this.containerBox.Size = new System.Drawing.Size(384, 160);
      this.containerBox.TabIndex = 16;
      this.containerBox.TabStop = false;
      this.containerBox.Text = "Liste des assemblages";
      // 
      // containerPanel
      // 
      this.containerPanel.AutoScroll = true;
      this.containerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.containerPanel.Location = new System.Drawing.Point(3, 17);
      this.containerPanel.Name = "containerPanel";
      this.containerPanel.Size = new System.Drawing.Size(378, 140);
      this.containerPanel.TabIndex = 0;
      // 
      // headerLabel
      // 
      this.headerLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.headerLabel.ForeColor = System.Drawing.Color.Gray;
      this.headerLabel.Location = new System.Drawing.Point(16, 32);
      this.headerLabel.Name = "headerLabel";
      this.headerLabel.Size = new System.Drawing.Size(280, 23);
      this.headerLabel.TabIndex = 50;
      this.headerLabel.Text = "Ajouter un assemblage";
      this.headerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // WineAssemblies
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
      this.BackColor = System.Drawing.Color.WhiteSmoke;
      this.ClientSize = new System.Drawing.Size(410, 296);
      this.Controls.Add(this.typeOfWineList);
      this.Controls.Add(this.headerLabel);
      this.Controls.Add(this.containerBox);
      this.Controls.Add(this.addButton);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.panCommands);
      this.Controls.Add(this.newPercentText);
      this.Controls.Add(this.btnSave);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "WineAssemblies";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      this.Text = "Gestion des assemblages";
      this.containerBox.ResumeLayout(false);
      this.ResumeLayout(false);
    }
		#endregion

    private void addButton_Click(object sender, System.EventArgs e)
    {
      this.AddNewLine();
    }

    /// <summary>
    /// Does nothing unless a cepage is selected and the percent is between 1 and 100. Because 0 is
    /// the fallback passed to TryParse, any text that yields it is rejected; "150" parses but fails
    /// the &lt; 101 check. The new assembly is created through the wine's cellar and queued as New
    /// before its values are filled in.
    /// </summary>
    private void AddNewLine()
    {
      if (this.typeOfWineList.SelectedIndex > -1)
      {
        byte percent = Utility.TryParse(this.newPercentText.Text, (byte)0);

        if ((percent > 0) && (percent < 101))
        {
          Assembly asm = (Assembly)this.m_wine.Cellar.CreateItem(ObjectType.Assembly);
          this.m_wine.AssemblyWorkqueue.Set(WorkqueueItemType.New, asm);

          asm.Percent = percent;
          asm.Cepage = (TypeOfWine)this.typeOfWineList.Items[this.typeOfWineList.SelectedIndex];
          this.CreateLine(asm);
        }
      }
    }

    #region Handler de controls

    /// <summary>
    /// Checking the box queues a Delete entry, and unchecking it queues the assembly as New again.
    /// </summary>
    private void DeleteCheckBox_CheckedChanged(object sender, System.EventArgs e)
    {
      CheckBox oSender = (CheckBox)sender;
      Assembly oAssembly = (Assembly)oSender.Tag;

      if (oSender.Checked)
      {
        this.m_wine.AssemblyWorkqueue.Set(WorkqueueItemType.Delete, oAssembly);
      }
      else
      {
        this.m_wine.AssemblyWorkqueue.Set(WorkqueueItemType.New, oAssembly);
      }
    }

    /// <summary>
    /// Stores the chosen cepage on the assembly and makes sure the assembly has a workqueue entry.
    /// </summary>
    private void Combo_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      OCComboBox oSender = (OCComboBox)sender;
      Assembly oAsm = (Assembly)oSender.Tag;

      if (oSender.SelectedIndex > -1)
      {
        oAsm.Cepage = (TypeOfWine)oSender.Items[oSender.SelectedIndex];
        this.UpdateQueue(oAsm);
      }
    }

    /// <summary>
    /// A valid value from 1 to 100 is applied and queued. Any other value restores the text to the
    /// current percent, so typing "0" over 40 shows "40" again.
    /// </summary>
    private void PercentTxt_Leave(object sender, System.EventArgs e)
    {
      OCTextBox oSender = (OCTextBox)sender;
      byte percent = Utility.TryParse(oSender.Text, (byte)0);
      Assembly asm = (Assembly)oSender.Tag;

      if ((percent > 0) && (percent < 101))
      {
        asm.Percent = percent;
        this.UpdateQueue(asm);
      }
      else
      {
        oSender.Text = asm.Percent.ToString();
      }
    }

    /// <summary>
    /// Adds a New entry only when the assembly has none. An existing New or Delete entry is kept,
    /// so editing a row that is checked for deletion leaves it queued for Delete.
    /// </summary>
    private void UpdateQueue(Assembly asm)
    {
      WorkqueueItemType itemType = m_wine.AssemblyWorkqueue.GetType(asm);

      if (itemType == WorkqueueItemType.None)
      {
        m_wine.AssemblyWorkqueue.Set(WorkqueueItemType.New, asm);
      }
    }

    private bool EnsureValideQueue()
    {
      return true;
    }

    /// <summary>
    /// Closes started outside the apply button run the validation check and cancel the close when
    /// it fails.
    /// </summary>
    private void WineAssemblies_Closing(object sender, CancelEventArgs e)
    {
      if (!controlByUi)
      {
        if (!EnsureValideQueue())
        {
          e.Cancel = true;
        }
      }
    }
    #endregion

    #region "Cepage"
    /// <summary>
    /// The add button stays disabled until the top combo holds a real cepage. Empty text selects
    /// the first item if the list has one; if the list is empty, the button stays disabled. Text
    /// that matches no item offers to create a cepage with that name. On success the combo is
    /// refilled with the new item selected; otherwise focus returns to the combo.
    /// </summary>
    private void typeOfWineList_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      addButton.Enabled = false;

      if (typeOfWineList.SelectedIndex == -1)
      {
        if (typeOfWineList.Text.Trim() == string.Empty)
        {
          if (typeOfWineList.Items.Count > 0)
          {
            this.typeOfWineList.SelectedIndex = 0;
            addButton.Enabled = true;
            return;
          }
        }
        else
        {
          BaseItem i = ShowCreateDialogItem(ObjectType.Cepage, this.typeOfWineList);
          if (i != null)
          {
            Utility.PushBaseItems(m_application.ActiveCellar, typeOfWineList, ObjectType.Cepage, i, false, false);
            addButton.Enabled = true;
          }
          else
          {
            typeOfWineList.Focus();
          }
          return;
        }
      }
      else
      {
        addButton.Enabled = true;
      }
    }

    /// <summary>
    /// Creates the item only when the confirm dialog reports Yes; any other answer returns null.
    /// </summary>
    private BaseItem ShowCreateDialogItem(ObjectType type, ComboBox target)
    {
      IConfirmDialogWindow win = (IConfirmDialogWindow)m_application.GetWindow(WindowType.ConfirmDialog);
      win.Name = "CreateItem";
      win.Text = m_application.GetResourceString("MSG_CREATE_ITEM");
      win.ShowDialog();
      if (win.AlwaysActionType == AlwaysActionType.Yes)
      {
        return this.CreateBaseItemElement(type, target);
      }
      return null;
    }

    /// <summary>
    /// The new item takes its name from the combo's typed text and is saved at once. DoEvents lets
    /// the wait cursor paint before the save and after it.
    /// </summary>
    private BaseItem CreateBaseItemElement(ObjectType type, ComboBox target)
    {
      this.Cursor = Cursors.WaitCursor;
      System.Windows.Forms.Application.DoEvents();

      BaseItem item = (BaseItem)m_application.ActiveCellar.CreateItem(type);
      item.Name = target.Text;
      item.Save();

      System.Windows.Forms.Application.DoEvents();
      this.Cursor = Cursors.Default;

      return item;
    }

    /// <summary>
    /// Narrows the combo by 16 pixels and places a 16x16 button 2 pixels to its right at the same
    /// height. For example, a combo at x = 64 with width 232 shrinks to 216, which puts the button
    /// at x = 282. The button is added to the combo's parent.
    /// </summary>
    private void CreateAdminButton(ComboBox source, ObjectType type)
    {
      adminButtonTip = new OCToolTip(m_application.GetResourceString("WIN_TIP_LIST_CAPTION"), m_application.GetResourceString("WIN_TIP_LIST_TEXT"), null);
      AdminButton but = new AdminButton(source, RessourceHelper.GetImage("MibeTo.Application.Resources.showadmlist.gif"), type);
      source.Width -= 16;
      but.Size = new System.Drawing.Size(16, 16);
      but.Location = new System.Drawing.Point(source.Location.X + source.Width + 2, source.Location.Y);
      but.Click += new EventHandler(ShowAdminListWindowClick);
      source.Parent.Controls.Add(but);

      if (adminButtonTip != null)
      {
        ToolTipHelper.Set(but, adminButtonTip);
      }

      but.BringToFront();
    }

    /// <summary>
    /// If the combo's selected item is a BaseObject, the list window focuses that item; otherwise
    /// the window is set to show the given object type.
    /// </summary>
    private void ShowAdminListWindow(ComboBox source, ObjectType ot)
    {
      m_application.SetCursor(true);
      IListWindow win = (IListWindow)m_application.GetWindow(WindowType.List);
      if (source.SelectedIndex > -1)
      {
        Object o = source.Items[source.SelectedIndex];
        if ((o != null) && (o is MibeTo.Framework.Core.BaseObject))
        {
          win.FocusObject((MibeTo.Framework.Core.BaseObject)o);
        }
        else
        {
          win.ObjectType = ot;
        }
      }
      else
      {
        win.ObjectType = ot;
      }

      m_application.SetCursor(false);
      win.ShowDialog();
      win = null;
    }
		#endregion

    /// <summary>
    /// The AdminButton carries both the combo it belongs to and the object type to list.
    /// </summary>
    private void ShowAdminListWindowClick(object sender, EventArgs e)
    {
      AdminButton b = (AdminButton)sender;
      this.ShowAdminListWindow(b.Source, b.ObjectType);
      b = null;
    }

	}
}
