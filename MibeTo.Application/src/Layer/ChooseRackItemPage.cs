/*
 * A dialog that lets the user pick one rack of the active cellar and place a wine's rack items in
 * it through a rack selector component. The constructor builds the designer controls, then
 * CreateControls adds the selector, the apply button and the rack combo. LoadRacks fills the
 * combo, and each change of its selection hands the chosen rack and the wine to the selector. Each
 * Changed event from the selector refreshes the totals label from the wine's RackItemWorkqueue,
 * and the apply button only sets DialogResult to OK for the caller to read.
 */
namespace MibeTo.Application.Layer
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;
  using MibeTo.Framework.Core;
  using MibeTo.Application.Component;
  using MibeTo.Messaging;
  using MibeTo.Controls;
  using MibeTo.Controls.Helper;

  public sealed class ChooseRackItemPage : Form
  {
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    static extern int LockWindowUpdate(int hwndLock);

    private System.Windows.Forms.Panel panel1;
    private MibeTo.Application.Component.RackSelectorComponent2 rackComponent = null;
    private MibeTo.Controls.OCButton btnSave = null;
    private MibeTo.Controls.OCComboBox cmbRackList;
    private IApplication m_application;
    private Wine m_wine = null;
    private Rack m_selectedRack = null;
    private DefaultCommandBarManager m_manager = null;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.Label lblChoose;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Panel panCommands;
    private System.Windows.Forms.PictureBox pictureBox1;
    private System.Windows.Forms.Label bottles;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    internal ChooseRackItemPage(IApplication application, Wine wine, Rack rack)
    {
      ///
      /// Required for Windows Form Designer support
      ///
      InitializeComponent();

      // construct
      m_manager = new DefaultCommandBarManager(application, panCommands);
      // These fields must be set before CreateControls runs: it casts m_application to
      // IApplication2, and LoadRacks reads m_selectedRack to choose the first combo entry; a null
      // rack makes it pick the first rack in the list.
      m_wine = wine;
      m_selectedRack = rack;
      m_application = application;

      // create controls
      CreateControls();

      // set icons
      ApplicationHelper.SetIcon(this);
      m_manager.Perform();
      m_manager.SetValues(false, false);

      this.pictureBox1.Image = MibeTo.Controls.Helper.RessourceHelper.GetImage("MibeTo.Application.Resources.selectlegend.gif");

      this.Text = application.GetResourceString("WIN_RCK_CHOOSE_ITEMS_TITLE");
    }

    /// <summary>
    /// Passes the refresh on to the selector, which exists only once the constructor has run
    /// CreateControls.
    /// </summary>
    internal void ForceToRefresh()
    {
      this.rackComponent.ForceToRefresh();
    }

    /// <summary>
    /// Create all controls and bind them
    /// </summary>
    private void CreateControls()
    {
      // create
      this.rackComponent = new MibeTo.Application.Component.RackSelectorComponent2(
        ((IApplication2)m_application).CreateCellarRenderer());

      // default configuration
      this.rackComponent.Location = new Point(0, 0);
      // Taking panel2's size and anchoring on all four sides makes the selector fill panel2 and
      // follow it when the form is resized.
      this.rackComponent.Size = this.panel2.Size;
      this.rackComponent.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;

      // bind
      this.rackComponent.Changed += new System.EventHandler(this.OnRackComponentChanged);
      this.panel2.Controls.Add(this.rackComponent);

      this.label2.Text = this.m_application.GetResourceString("RACK_TITLE");

      // default configuration
      this.btnSave = new MibeTo.Controls.OCButton();

      // The position is worked out once from the form width and from panel1's bottom edge, which
      // is 32 + 368 = 400 with the designer sizes, so y is 436. After that the Bottom and Right
      // anchor keeps the button near the lower right corner.
      this.btnSave.Location = new System.Drawing.Point(this.Width - 110, this.panel1.Top + this.panel1.Height + 36);
      this.btnSave.Name = "btnSave";
      this.btnSave.Size = new System.Drawing.Size(90, 24);
      this.btnSave.TabIndex = 18;
      this.btnSave.Text = m_application.GetResourceString("BTN_APPLY");
      this.btnSave.Image = MibeTo.Controls.Helper.RessourceHelper.GetImage("MibeTo.Application.Resources.update.gif");
      this.btnSave.Enabled = true;
      this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
      this.btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.Controls.Add(this.btnSave);
      // The button is added straight to the form, so it is brought to the front to sit above the
      // other controls.
      this.btnSave.BringToFront();

      // The combo goes at x = label2.Width + label2.Top + 8, which is 72 + 8 + 8 = 88 with the
      // designer sizes, just right of the label inside panel1.
      this.cmbRackList = new OCComboBox();

      // default configuration
      this.cmbRackList.Location = new System.Drawing.Point(this.label2.Width + this.label2.Top + 8, 4);
      this.cmbRackList.Name = "cmbRackList";
      this.cmbRackList.Size = new System.Drawing.Size(230, 21);
      this.cmbRackList.TabIndex = 0;
      this.cmbRackList.DropDownStyle = ComboBoxStyle.DropDownList;
      this.panel1.Controls.Add(cmbRackList);
      
      // bind
      this.cmbRackList.SelectedIndexChanged += new System.EventHandler(this.cmbRackList_SelectedIndexChanged);

      // LoadRacks must run after btnSave exists, since it may disable it, and after the
      // SelectedIndexChanged handler is bound, so that setting the first selection already gives
      // the selector its data source.
      LoadRacks();
    }

    /// <summary>
    /// Calculate total & selected racks
    /// </summary>
    private void CalculateRackItems()
    {
      // With a rack selected, the two placeholders of RI_PAGE_TOTAL get the work queue count for a
      // null rack and for the selected rack, in that order; with no selection both show "0".
      if (this.cmbRackList.SelectedIndex > -1)
      {
        this.bottles.Text =
          Utility.Format(this.m_application.GetResourceString("RI_PAGE_TOTAL"),
          new String[] { m_wine.RackItemWorkqueue.GetCount(null).ToString(), m_wine.RackItemWorkqueue.GetCount((Rack)this.cmbRackList.SelectedItem).ToString() });
      }
      else
      {
        this.bottles.Text =
          Utility.Format(this.m_application.GetResourceString("RI_PAGE_TOTAL"),
          new String[] { "0", "0" });
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if(components != null)
        {
          components.Dispose();
        }
      }

      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() 
    {
      this.panel1 = new System.Windows.Forms.Panel();
      this.label2 = new System.Windows.Forms.Label();
      this.panel2 = new System.Windows.Forms.Panel();
      this.lblChoose = new System.Windows.Forms.Label();
      this.panCommands = new System.Windows.Forms.Panel();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.bottles = new System.Windows.Forms.Label();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
      this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panel1.Controls.Add(this.label2);
      this.panel1.Controls.Add(this.panel2);
      this.panel1.Location = new System.Drawing.Point(8, 32);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(448, 368);
      this.panel1.TabIndex = 3;
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(8, 8);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(72, 16);
      this.label2.TabIndex = 12;
      this.label2.Text = "Emplacement";
      // 
      // panel2
      // 
      this.panel2.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
      this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panel2.Location = new System.Drawing.Point(8, 32);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(432, 330);
      this.panel2.TabIndex = 11;
      // 
      // lblChoose
      // 
      this.lblChoose.Location = new System.Drawing.Point(0, 0);
      this.lblChoose.Name = "lblChoose";
      this.lblChoose.TabIndex = 0;
      // 
      // panCommands
      // 
      this.panCommands.BackColor = System.Drawing.Color.Gray;
      this.panCommands.Dock = System.Windows.Forms.DockStyle.Top;
      this.panCommands.Location = new System.Drawing.Point(0, 0);
      this.panCommands.Name = "panCommands";
      this.panCommands.Size = new System.Drawing.Size(464, 26);
      this.panCommands.TabIndex = 4;
      // 
      // pictureBox1
      // 
      this.pictureBox1.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
      this.pictureBox1.Location = new System.Drawing.Point(8, 408);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(220, 40);
      this.pictureBox1.TabIndex = 5;
      this.pictureBox1.TabStop = false;
      // 
      // bottles
      // 
      this.bottles.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
      this.bottles.Location = new System.Drawing.Point(240, 408);
      this.bottles.Name = "bottles";
      this.bottles.Size = new System.Drawing.Size(216, 32);
      this.bottles.TabIndex = 14;
      // 
      // ChooseRackItemPage
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
      this.BackColor = System.Drawing.Color.WhiteSmoke;
      this.ClientSize = new System.Drawing.Size(464, 469);
      this.Controls.Add(this.bottles);
      this.Controls.Add(this.pictureBox1);
      this.Controls.Add(this.panCommands);
      this.Controls.Add(this.panel1);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(408, 480);
      this.Name = "ChooseRackItemPage";
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      this.Text = "Selection des emplacements";
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Load racks
    /// </summary>
    private void LoadRacks()
    {
      // set value
      this.cmbRackList.BeginUpdate();
      // A null collection leaves the combo empty, which takes the no-racks branch below.
      ObjectCollection cellarRacks = this.m_application.ActiveCellar.GetCollection(ObjectType.Rack);
      
      if (cellarRacks != null)
      {
        for (int i = 0; i < cellarRacks.Count; i++)
        {
          this.cmbRackList.Items.Add(cellarRacks[i]);
        }
      }

      // The combo holds the Rack objects themselves and shows each one's Name, so SelectedItem can
      // be cast back to Rack.
      this.cmbRackList.DisplayMember = "Name";
      this.cmbRackList.ValueMember = "SystemUID";
      this.cmbRackList.EndUpdate();

      // With no racks, the apply button is disabled and the whole selection panel is hidden, so
      // the selector never gets a data source.
      if (this.cmbRackList.Items.Count > 0)
      {
        if (this.m_selectedRack == null)
          this.cmbRackList.SelectedIndex = 0;
        else
          this.cmbRackList.SelectedItem = this.m_selectedRack;
      }
      else
      {
        this.btnSave.Enabled = false;
        this.panel1.Visible = false;
      }
    }
    
    /// <summary>
    /// On selected rack changed
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void cmbRackList_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // The selector is rebuilt for the newly chosen rack together with the same wine.
      this.rackComponent.SetDataSource((Rack)this.cmbRackList.SelectedItem, m_wine);
    }

    private void btnSave_Click(object sender, System.EventArgs e)
    {
      // On a form shown with ShowDialog, setting DialogResult closes it and returns OK to the
      // caller.
      this.DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// On component changed
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnRackComponentChanged(object sender, System.EventArgs e)
    {
      // Totals are recounted after each selector change, so the label follows the user's
      // placements.
      this.CalculateRackItems();
    }
  }
}
