/*
 * Shows a tree of wine templates grouped by their Filter1 value. From it the user can open a new
 * wine built from a template, drag out a newly built wine, delete a template, or make templates
 * from chosen wines. The tree is first filled on the form's first activation. It is rebuilt
 * whenever the application's template collection raises Change, and the names of expanded
 * top-level groups are saved beforehand so those groups reopen. The Change subscription is added
 * in the constructor and removed in OnClosing.
 */
namespace MibeTo.Application.Layer {
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using MibeTo.Framework.Core;
	using MibeTo.Controls;

	public class WineTemplatePage : System.Windows.Forms.Form {
		private System.Windows.Forms.Panel panelTop;
		private MibeTo.Controls.OCButton btnClose;
		private IApplication m_application;
		private DefaultCommandBarManager m_default;
		private System.Windows.Forms.TreeView trvTemplate;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem mnuOpen;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem mnuDelete;
		private System.Windows.Forms.LinkLabel newTemplate;
		[System.Runtime.InteropServices.DllImport("user32.dll")]private static extern int LockWindowUpdate(int hwndLock);

		/// <summary>
		/// Set on the first activation so that only that activation fills the tree; later refills
		/// come from Templates_Change.
		/// </summary>
		private bool m_isActivate = false;
		/// <summary>
		/// Holds the Text of each top-level group that was expanded when SaveNodePosition last ran;
		/// RestoreNode matches nodes against these strings.
		/// </summary>
		private ArrayList m_history = new ArrayList();
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		internal WineTemplatePage(IApplication application) {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			m_application = application;

			// Must follow InitializeComponent and the m_application assignment, because
			// CreateControls reads trvTemplate.Bottom and calls GetResourceString.
			CreateControls();

			m_default = new DefaultCommandBarManager(application, panelTop);
			m_default.Perform();
			m_default.SetValues(false, false);

			ApplicationHelper.SetIcon(this);

			// Mapping Event
			m_default.RequestHelp += new System.EventHandler(m_default_RequestHelp);
			trvTemplate.MouseDown += new MouseEventHandler(trvTemplate_MouseDown);
			// OnClosing removes this handler, so a closed form no longer rebuilds its tree on
			// collection changes.
			m_application.WineTemplates.Change += new System.EventHandler(this.Templates_Change);

			// Calibrate language
			this.Text = m_application.GetResourceString("MOD_TITLE");
			mnuDelete.Text = m_application.GetResourceString("MOD_DELETE_ITEM");
			mnuOpen.Text = m_application.GetResourceString("MOD_CREATE_ITEM");
			newTemplate.Text = m_application.GetResourceString("NEW_TEMPLATE_EX");
		}

		private void CreateControls() {
			this.btnClose = new MibeTo.Controls.OCButton();

			// btnClose
			this.btnClose.Location = new System.Drawing.Point(this.Width - 100, this.trvTemplate.Bottom + 8);
			this.btnClose.Size = new System.Drawing.Size(80, 24);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 4;
			this.btnClose.Image = MibeTo.Controls.Helper.RessourceHelper.GetImage("MibeTo.Application.Resources.close.gif");
			this.btnClose.Text = m_application.GetResourceString("BTN_CLOSE");
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.Controls.Add(this.btnClose);
		}

		protected override void OnClosing(CancelEventArgs e) {
			m_application.WineTemplates.Change -= new System.EventHandler(this.Templates_Change);
			base.OnClosing (e);
		}

		protected override void OnActivated(EventArgs e) {
			base.OnActivated (e);

			if (!m_isActivate) {
				m_isActivate = true;
				this.BindToUI();
			}
		}

		private void btnClose_Click(object sender, EventArgs e) {
			this.Close();
		}

		private void BindToUI() {
			// DoEvents lets the wait cursor appear before the rebuild blocks the UI thread.
			this.Cursor = Cursors.WaitCursor;
			System.Windows.Forms.Application.DoEvents();

			trvTemplate.BeginUpdate();
			trvTemplate.Nodes.Clear();

			string categorie = String.Empty;
			TreeNode node1 = null;
			// A new group node starts whenever Filter1 differs from the previous template's, so
			// templates must arrive ordered by Filter1. For example, values A, B, A give three
			// top-level nodes: A, B, A. The node1 null test makes the first template open a group
			// even when its Filter1 is empty.
			for (int wt=0; wt <m_application.WineTemplates.Count; wt++) {
				if (node1 == null || categorie!=m_application.WineTemplates[wt].Filter1) {
					node1 = new TreeNode(m_application.WineTemplates[wt].Filter1);
					trvTemplate.Nodes.Add(node1);
				}

				TreeNode node2 = new TreeNode(m_application.WineTemplates[wt].Name);
				// The template in Tag is what the mouse and menu handlers test for, which tells
				// template nodes from group nodes.
				node2.Tag = m_application.WineTemplates[wt];
				node1.Nodes.Add(node2);

				categorie = m_application.WineTemplates[wt].Filter1;
			}

			// Groups are matched by text, so two groups with the same name both reopen if that
			// name was saved.
			for (int n=0; n < trvTemplate.Nodes.Count; n++) {
				RestoreNode(trvTemplate.Nodes[n]);
			}


			trvTemplate.EndUpdate();

			this.Cursor = Cursors.Default;
			System.Windows.Forms.Application.DoEvents();
		}

		/// <summary>
		/// Only top-level groups are recorded; template nodes have no children to expand.
		/// </summary>
		private void SaveNodePosition() {
			m_history.Clear();
			for (int n=0; n < trvTemplate.Nodes.Count; n++) {
				if (trvTemplate.Nodes[n].IsExpanded) {
					m_history.Add(trvTemplate.Nodes[n].Text);
				}
			}
		}

		private void RestoreNode(TreeNode node) {
			for (int h=0; h< m_history.Count; h++) {
				if (m_history[h].ToString() == node.Text) {
					node.Expand();
					return;
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.panelTop = new System.Windows.Forms.Panel();
			this.trvTemplate = new System.Windows.Forms.TreeView();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.mnuOpen = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.mnuDelete = new System.Windows.Forms.MenuItem();
			this.newTemplate = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// panelTop
			// 
			this.panelTop.BackColor = System.Drawing.Color.Gray;
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(370, 26);
			this.panelTop.TabIndex = 1;
			// 
			// trvTemplate
			// 
			this.trvTemplate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.trvTemplate.ContextMenu = this.contextMenu1;
			this.trvTemplate.ImageIndex = -1;
			this.trvTemplate.Location = new System.Drawing.Point(8, 40);
			this.trvTemplate.Name = "trvTemplate";
			this.trvTemplate.SelectedImageIndex = -1;
			this.trvTemplate.Size = new System.Drawing.Size(352, 344);
			this.trvTemplate.TabIndex = 2;
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																																									this.mnuOpen,
																																									this.menuItem2,
																																									this.mnuDelete});
			// 
			// mnuOpen
			// 
			this.mnuOpen.Index = 0;
			this.mnuOpen.Text = "Créer le vin à partir du modèle";
			this.mnuOpen.Click += new System.EventHandler(this.mnuOpen_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.Text = "-";
			// 
			// mnuDelete
			// 
			this.mnuDelete.Index = 2;
			this.mnuDelete.Text = "Supprimer le modèle";
			this.mnuDelete.Click += new System.EventHandler(this.mnuDelete_Click);
			// 
			// newTemplate
			// 
			this.newTemplate.Location = new System.Drawing.Point(16, 392);
			this.newTemplate.Name = "newTemplate";
			this.newTemplate.Size = new System.Drawing.Size(168, 23);
			this.newTemplate.TabIndex = 3;
			this.newTemplate.TabStop = true;
			this.newTemplate.Text = "#new template";
			this.newTemplate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.newTemplate.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnNewTemplateClick);
			// 
			// WineTemplatePage
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(370, 424);
			this.Controls.Add(this.newTemplate);
			this.Controls.Add(this.trvTemplate);
			this.Controls.Add(this.panelTop);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WineTemplatePage";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Bibliothèque de modèles";
			this.ResumeLayout(false);

		}
		#endregion
	
		private void m_default_RequestHelp(object sender, System.EventArgs e) {
		}

		private void trvTemplate_DoubleClick(object sender, EventArgs e) {
			if (trvTemplate.SelectedNode != null && trvTemplate.SelectedNode.Tag is WineTemplate) {
				this.CreateWine((WineTemplate) trvTemplate.SelectedNode.Tag);
			}
		}

		private void trvTemplate_MouseDown(object sender, MouseEventArgs e) {
			// A right click first selects the node under the pointer, then enables the menu items
			// only for template nodes; group nodes and empty space disable both.
			if (e.Button == System.Windows.Forms.MouseButtons.Right) {
				trvTemplate.SelectedNode = trvTemplate.GetNodeAt(new Point(e.X, e.Y));
				if (trvTemplate.SelectedNode != null && trvTemplate.SelectedNode.Tag is WineTemplate) {
					this.mnuOpen.Enabled = true;
					this.mnuDelete.Enabled = true;
				} else {
					this.mnuOpen.Enabled = false;
					this.mnuDelete.Enabled = false;
				}
			} else if ((e.Button & System.Windows.Forms.MouseButtons.Left) == System.Windows.Forms.MouseButtons.Left && e.Clicks > 1) {
				trvTemplate.SelectedNode = trvTemplate.GetNodeAt(new Point(e.X, e.Y));
				if (trvTemplate.SelectedNode != null && trvTemplate.SelectedNode.Tag is WineTemplate) {
					this.CreateWine((WineTemplate) trvTemplate.SelectedNode.Tag);
				}
			} else if ((e.Button & System.Windows.Forms.MouseButtons.Left) == System.Windows.Forms.MouseButtons.Left && e.Clicks == 1) {
				trvTemplate.SelectedNode = trvTemplate.GetNodeAt(new Point(e.X, e.Y));
				if (trvTemplate.SelectedNode != null && trvTemplate.SelectedNode.Tag is WineTemplate) {
					Wine wine = (Wine) m_application.ActiveCellar.CreateItem(ObjectType.Wine);
					wine.Notation = Utility.GetWineNotation(m_application);

					((WineTemplate) trvTemplate.SelectedNode.Tag).CreateWine(wine);
					DataObject data = new DataObject(typeof(Wine).ToString() , wine);
					trvTemplate.DoDragDrop(data, 
						DragDropEffects.Scroll | DragDropEffects.Copy | DragDropEffects.Move);
				}
			}
		}

		/// <summary>
		/// Asks the active cellar for a new wine, sets its notation, lets the template fill it,
		/// then opens it in a wine window if GetWindow returns one.
		/// </summary>
		private void CreateWine(WineTemplate template) {
			Cursor.Current = Cursors.WaitCursor;
			System.Windows.Forms.Application.DoEvents();
			
			Wine wine = (Wine) m_application.ActiveCellar.CreateItem(ObjectType.Wine);
			wine.Notation = Utility.GetWineNotation(m_application);

			template.CreateWine(wine);
			if (wine != null) {
				IWineWindow window = (IWineWindow) m_application.GetWindow(WindowType.Wine, new Object[] {wine});
				if (window != null) {
					window.Show();
				}
			}

			System.Windows.Forms.Application.DoEvents();
			Cursor.Current = Cursors.Default;
		}

		private void mnuOpen_Click(object sender, EventArgs e) {
			// The cast relies on MouseDown having enabled this item only when the selected node
			// holds a template.
			this.CreateWine((WineTemplate) trvTemplate.SelectedNode.Tag);
		}

		private void mnuDelete_Click(object sender, EventArgs e) {
			if (MessageBox.Show(m_application.GetResourceString("MOD_DELETE"), "MibeTo", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
				m_application.WineTemplates.Remove((WineTemplate)trvTemplate.SelectedNode.Tag);
		  }
		}

		private void Templates_Change(object sender, EventArgs e) {
			// The expanded state must be saved before BindToUI, because BindToUI clears all nodes.
			this.SaveNodePosition();
			this.BindToUI();
		}

		private void OnNewTemplateClick(object sender, LinkLabelLinkClickedEventArgs e) {
			// The checked list is cleared and refilled with the current wines each time. A dialog
			// result other than OK, or no checked item, ends the method without changes.
			ICheckedListBoxWindow window = (ICheckedListBoxWindow) m_application.GetWindow(WindowType.CheckedListBox);
			window.Items.Clear();
			Utility.FillWineCheckedItems(window.Items, m_application);

			if (window.ShowDialog() != DialogResult.OK) return;

			CheckedItemCollection items = window.Items.CheckedItems;
			if (items.Count == 0) return;

			trvTemplate.BeginUpdate();

			m_application.SetCursor(true);
			// Each checked wine yields one new template through the collection's Create method.
			for (int t=0; t < items.Count; t++) {
				m_application.WineTemplates.Create((Wine) items[t].Item);
			}
			m_application.SetCursor(false);
			trvTemplate.EndUpdate();
		}

	}
}
