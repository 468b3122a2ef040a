/*
 * Shows one wine rack of the active cellar in a resizable window and lets the user act on its
 * slots. The rack combo box drives the display: each selection change rebinds the RackViewer,
 * moves the rack Change subscription and retitles the form, while LoadRacks refills the combo when
 * racks are added, deleted or changed. Viewer events feed three paths: hover shows a floating
 * preview, right-click opens a shared context menu, and double-click or drag-and-drop opens or
 * fills a wine window. Menu commands open wine tabs and child dialogs, record a consumed or
 * purchased bottle, print a report or export the wine.
 */
namespace MibeTo.Application.Layer {
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Runtime.InteropServices;

	using MibeTo.Controls;
	using MibeTo.Framework;
	using MibeTo.Framework.Core;
	using MibeTo.Application.Component;
	using MibeTo.Controls.Helper;

	/// <summary>
	/// Subscriptions made in the constructor (legend save, cellar spy) and in
	/// cmbRackList_SelectedIndexChanged (rack Change) are all removed again in OnClosing, so the
	/// form keeps no handlers on the shared application objects after it closes.
	/// </summary>
	public class RackPage: Form {

		[DllImport("user32.dll")]

		private static extern int LockWindowUpdate(int hwndLock);

		private RackViewer				rackComponent		= null;
		private WineLegend				m_legend			= null;
		private ContextMenu				m_context			= new ContextMenu();
		private MenuItem				m_oRack				= null;
		private MenuItem				m_oNote				= null;
		private MenuItem				m_oSales			= null;
		private MenuItem				m_oSniffer			= null;
		private MenuItem				m_mOpenGeneral		= null;
		private MenuItem				m_mOpenRack			= null;
		private MenuItem				m_mOpenNote			= null;
		private MenuItem				m_mOpenSales		= null;
		private MenuItem				m_mOpenImage		= null;
		private MenuItem				m_menuProperty		= null;
		private MenuItem				m_menuSep1			= null;
		private MenuItem				m_menuSep2			= null;
		private MenuItem				m_menuSep3			= null;
		private MenuItem				m_menuSep4			= null;
		private MenuItem				m_open				= null;
		private MenuItem				m_previews			= null;
		private MenuItem				m_new				= null;
		private MenuItem				m_consume			= null; 
		private RackItem				m_selected			= null;
		private MenuItem				m_print				= null;
		private MenuItem				m_export			= null;
		private MenuItem				m_menuSep5			= null;
		/// <summary>
		/// Spy on rack objects of the active cellar; its Change event reports rack additions and
		/// deletions so the combo list can be rebuilt.
		/// </summary>
		private DefaultSpy				m_rackSpy			= new DefaultSpy(ObjectType.MyRack);
		private IWinePreview			m_preview			= null;
		private WinePreviewContainer	m_previewContainer	= null;
		private System.ComponentModel.Container components	= null;

		/// <summary>
		/// Raised by PrepareContext just before the menu is shown, after any entries beyond the
		/// twelve fixed ones have been removed, so handlers can append their own entries through
		/// RackContextMenu.
		/// </summary>
		public event System.EventHandler Context;

		private Panel panel1;
		private MibeTo.Controls.OCButton btnClose;
		private MibeTo.Controls.OCButton btnMyLegend;

		private IApplication			m_application;

		private System.Windows.Forms.Panel panel2;
		private MibeTo.Controls.OCComboBox cmbRackList;
		private System.Windows.Forms.Label lblChoose;
		private System.Windows.Forms.Label label2;
		internal System.Windows.Forms.Panel panCommandBars;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label lblAdminRack;
		/// <summary>
		/// Rack whose Change event is currently hooked to value_Change; only the displayed rack is
		/// watched, and it is unhooked when the selection moves or the form closes.
		/// </summary>
		private Rack m_oldRack;

		/// <summary>
		/// InitializeComponent must run first because CreateControls positions its controls from
		/// panel1, panel2 and label2, and CreateContextMenu must follow CreateControls only in the
		/// sense that both need m_application, which is stored before them.
		/// </summary>
		internal RackPage(IApplication application) {

			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//

			InitializeComponent();
			
			m_application = application;
			application.Legends.Save					+= new System.EventHandler(Legends_Save);
			m_application.ActiveCellar.RegisterSpy(m_rackSpy);
			m_rackSpy.Change							+= new EventHandler(m_rackSpy_Change);

			CreateControls();
			CreateContextMenu();

			ApplicationHelper.SetIcon(this);

			pictureBox1.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.legendhelp.gif");
			lblAdminRack.Text = m_application.GetResourceString("MSG_ADD_RACK");
		}

		/// <summary>
		/// Reverses every subscription made in the constructor and on rack selection, then releases
		/// the viewer's bitmap before the base class raises Closing.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e) {

			if(m_oldRack != null) {
				m_oldRack.Change -= new System.EventHandler(value_Change);
			}
			m_application.Legends.Save	-= new System.EventHandler(Legends_Save);
			m_application.ActiveCellar.UnRegisterSpy(m_rackSpy);

			rackComponent.ClearBitmap();
			base.OnClosing (e);
		}

		/// <summary>
		/// The preview is kept in a field and also handed to the hover container, which is what
		/// actually renders it.
		/// </summary>
		internal void SetWinePreview(IWinePreview preview) {

			m_preview						 = preview;
			m_previewContainer.WinePreview	 = preview;
		}

		/// <summary>
		/// Clear runs before SetSelectedWine so the viewer starts from an empty state before
		/// marking the given wine.
		/// </summary>
		internal void SetActiveWine(Wine w) {

			rackComponent.Clear();
			rackComponent.SetSelectedWine(w);
		}

		/// <summary>
		/// Only Add and Delete actions rebuild the list; other actions are ignored. After a rebuild
		/// the first rack is selected when nothing is selected but racks exist, e.g. after the
		/// displayed rack is deleted.
		/// </summary>
		private void m_rackSpy_Change(object sender, EventArgs e) {

			if( (m_rackSpy.Action == MibeTo.Framework.Core.ActionType.Add) | (m_rackSpy.Action == MibeTo.Framework.Core.ActionType.Delete) ) {

				LoadRacks();

				if( (cmbRackList.SelectedIndex < 0) & (cmbRackList.Items.Count > 0) ) {
					cmbRackList.SelectedIndex = 0;
				}
			}
		}

		/// <summary>
		/// The window title follows the selected rack, falling back to a resource text when no rack
		/// is selected.
		/// </summary>
		private void SetTitle() {

			Rack r = Rack;

			if(r != null) {
				Text = r.Name;
			} else {
				Text = m_application.GetResourceString("MSG_MY_CELLAR");
			}
		}

		/// <summary>
		/// Builds the controls that depend on application resources. The legend button sits 4
		/// pixels and the close button 32 pixels below panel1; with the designer values (top 32,
		/// height 342) that puts them at y 378 and 406.
		/// </summary>
		private void CreateControls() {

			rackComponent				 = new RackViewer(new WineRenderer());
			rackComponent.Dock			 = System.Windows.Forms.DockStyle.Fill;
			rackComponent.SetLegends(m_application.Legends.Legends);
			rackComponent.RackItemDoubleClick				+= new System.EventHandler(rackComponent_RackItemDoubleClick);
			rackComponent.RackItemMouseEnter				+= new System.EventHandler(rackComponent_RackItemMouseEnter);
			rackComponent.RackItemMouseLeave				+= new System.EventHandler(rackComponent_RackItemMouseLeave);
			rackComponent.RackItemRightClick				+= new System.EventHandler(rackComponent_RackItemRightClick);
			rackComponent.RackItemDragDrop					+= new RackViewerEventHandler(rackComponent_RackItemDragDrop);
			panel2.Controls.Add(rackComponent);

			// The preview starts hidden at 1x1 and is added after the viewer and brought to front
			// so it is drawn above the rack when shown on hover.
			m_previewContainer					 = new WinePreviewContainer();
			m_previewContainer.Visible			 = false;
			m_previewContainer.Location			 = new Point(0, 0);
			m_previewContainer.Size				 = new Size(1, 1);
			panel2.Controls.Add(m_previewContainer);
			m_previewContainer.BringToFront();

			label2.Text = m_application.GetResourceString("RACK_TITLE");

			btnClose = new MibeTo.Controls.OCButton();
			btnClose.Location				 = new System.Drawing.Point(this.Width - 130, this.panel1.Top + this.panel1.Height + 32);
			btnClose.Size					 = new System.Drawing.Size(110, 24);
			btnClose.Name					 = "btnClose";
			btnClose.TabIndex				 = 4;
			btnClose.Anchor					 = AnchorStyles.Right | AnchorStyles.Bottom;
			btnClose.Image					 = RessourceHelper.GetImage("MibeTo.Application.Resources.close.gif");
			btnClose.Text					 = m_application.GetResourceString("BTN_CLOSE");
			btnClose.Anchor					 = AnchorStyles.Right | AnchorStyles.Bottom;
			btnClose.Click					+= new EventHandler(btnClose_Click);				
			Controls.Add(btnClose);

			btnMyLegend = new MibeTo.Controls.OCButton();
			btnMyLegend.Location			 = new System.Drawing.Point(this.Width - 130, this.panel1.Top + this.panel1.Height + 4);
			btnMyLegend.Size				 = new System.Drawing.Size(110, 24);
			btnMyLegend.Name				 = "btnMyLegend";
			btnMyLegend.TabIndex			 = 4;
			btnMyLegend.Anchor				 = AnchorStyles.Right | AnchorStyles.Bottom;
			btnMyLegend.Image				 = RessourceHelper.GetImage("MibeTo.Application.Resources.close.gif");
			btnMyLegend.Text				 = m_application.GetResourceString("RACK_LEGENDS");
			btnMyLegend.Anchor				 = AnchorStyles.Right | AnchorStyles.Bottom;
			btnMyLegend.Click				+= new EventHandler(btnMyLegend_Click);
			Controls.Add(btnMyLegend);		
			
			cmbRackList						 = new OCComboBox();
			cmbRackList.Anchor				 = AnchorStyles.Top | AnchorStyles.Left;
			// With the designer label (width 88, top 8) the combo starts at x = 88 + 8 + 8 = 104.
			cmbRackList.Location			 = new System.Drawing.Point(this.label2.Width + this.label2.Top + 8, 4);
			cmbRackList.Name				 = "cmbRackList";
			cmbRackList.Size				 = new System.Drawing.Size(230, 21);
			cmbRackList.TabIndex			 = 0;
			cmbRackList.DropDownStyle		 = System.Windows.Forms.ComboBoxStyle.DropDownList;
			panel1.Controls.Add(cmbRackList);
			cmbRackList.SelectedIndexChanged += new System.EventHandler(this.cmbRackList_SelectedIndexChanged);

			OCLine line = new OCLine();
			line.Size							 = new System.Drawing.Size(panel1.Width, 1);
			line.Anchor							 = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
			// Separator line under the title label: 8 + 16 + 8 = y 32 with the designer values.
			line.Location						 = new System.Drawing.Point(0, label2.Top + label2.Height + 8);
			panel1.Controls.Add(line);

			// Fills the combo only after it exists and its SelectedIndexChanged handler is
			// attached.
			LoadRacks();
		}

		/// <summary>
		/// Builds the shared menu in a fixed order of twelve entries: property, separator, open,
		/// new, separator, previews, separator, consume, separator, print, export, separator.
		/// PrepareContext trims the menu back to this count, so adding or removing a fixed entry
		/// here means changing that count too.
		/// </summary>
		private void CreateContextMenu() {

			m_mOpenGeneral		 = null;
			m_mOpenRack			 = null;
			m_mOpenNote			 = null;
			m_mOpenSales		 = null;
			m_mOpenImage		 = null;
			m_menuProperty		 = new MenuItem("Propriétés");

			m_open				 = new MenuItem(	m_application.GetResourceString("RACK_MENU_OPEN"));
			m_new				 = new MenuItem(	m_application.GetResourceString("RACK_MENU_OPTIONS"));
			m_consume			 = new MenuItem(	m_application.GetResourceString("RACK_MENU_DRINK"));
			m_previews			 = new MenuItem(	m_application.GetResourceString("RACK_MENU_PREVIEW"));
			m_oRack				 = new MenuItem(	m_application.GetResourceString("RACK_MENU_OPT1"));
			m_oNote				 = new MenuItem(	m_application.GetResourceString("RACK_MENU_OPT2"));
			m_oSales			 = new MenuItem(	m_application.GetResourceString("RACK_MENU_OPT3"));
			m_oSniffer			 = new MenuItem(	m_application.GetResourceString("RACK_MENU_OPT4"));

			m_new.MenuItems.Add(m_oRack);
			m_new.MenuItems.Add(m_oNote);
			m_new.MenuItems.Add(m_oSales);
			m_new.MenuItems.Add(m_oSniffer);

			m_oRack.Click		+= new EventHandler(m_oRack_Click);
			m_oNote.Click		+= new EventHandler(m_oNote_Click);
			m_oSales.Click		+= new EventHandler(m_oSales_Click);
			m_oSniffer.Click	+= new EventHandler(m_oSniffer_Click);

			m_mOpenGeneral		 = new MenuItem(	m_application.GetResourceString("RACK_MENU_OPEN1"));
			m_mOpenRack			 = new MenuItem(	m_application.GetResourceString("RACK_MENU_OPEN2"));
			m_mOpenNote			 = new MenuItem(	m_application.GetResourceString("RACK_MENU_OPEN3"));
			m_mOpenSales		 = new MenuItem(	m_application.GetResourceString("RACK_MENU_OPEN4"));
			m_mOpenImage		 = new MenuItem(	m_application.GetResourceString("RACK_MENU_OPEN5"));

			m_open.MenuItems.Add(m_mOpenGeneral);
			m_open.MenuItems.Add(m_mOpenRack);
			m_open.MenuItems.Add(m_mOpenNote);
			m_open.MenuItems.Add(m_mOpenSales);
			m_open.MenuItems.Add(m_mOpenImage);

			m_menuProperty.Click							 += new System.EventHandler(m_menuProperty_Click);
			m_mOpenGeneral.Click							 += new System.EventHandler(m_mOpenGeneral_Click);
			m_mOpenImage.Click								 += new System.EventHandler(m_mOpenImage_Click);
			m_mOpenNote.Click								 += new System.EventHandler(m_mOpenNote_Click);
			m_mOpenRack.Click								 += new System.EventHandler(m_mOpenRack_Click);
			m_mOpenSales.Click								 += new System.EventHandler(m_mOpenSales_Click);

			m_menuSep1		 = new MenuItem("-");
			m_menuSep2		 = new MenuItem("-");
			m_menuSep3		 = new MenuItem("-");
			m_menuSep4		 = new MenuItem("-");

			m_context.MenuItems.Add(m_menuProperty);
			m_context.MenuItems.Add(m_menuSep1);
			m_context.MenuItems.Add(m_open);
			m_context.MenuItems.Add(m_new);
			m_context.MenuItems.Add(m_menuSep2);
			m_context.MenuItems.Add(m_previews);
			m_context.MenuItems.Add(m_menuSep3);
			m_context.MenuItems.Add(m_consume);
			m_context.MenuItems.Add(m_menuSep4);

			m_print			 = new MenuItem(	m_application.GetResourceString("RACK_MENU_PRINT"));
			m_export		 = new MenuItem(	m_application.GetResourceString("RACK_MENU_EXPORT"));

			m_print.Click	+= new EventHandler(m_print_Click);
			m_export.Click	+= new EventHandler(m_export_Click);

			m_menuSep5		 = new MenuItem("-");

			m_context.MenuItems.Add(m_print);
			m_context.MenuItems.Add(m_export);
			m_context.MenuItems.Add(m_menuSep5);

			// LoadPreview needs m_previews to exist, so it runs after the menu items are created.
			LoadPreview();

			m_consume.Click			+= new System.EventHandler(this.m_consume_Click);
		}

		/// <summary>
		/// Adds one submenu entry per registered wine preview; with none, the previews entry is
		/// disabled instead. m_application must be an OCApplication for the cast to succeed.
		/// </summary>
		private void LoadPreview() {

			WinePreviewManager		 previewManager		= null;
			WinePreviewMenuItem		 menu				= null;

			previewManager			 = ((OCApplication)m_application).WinePreviewManager;

			if(previewManager.Count > 0) {

				for(int i = 0; i < previewManager.Count; i++) {
				
					menu					 = new WinePreviewMenuItem(previewManager[i]);
					m_previews.MenuItems.Add(menu);
					menu.Click				+= new EventHandler(menu_Click);
				}

			} else {
				m_previews.Enabled = false;
			}
		}
	
		/// <summary>
		/// Picking a preview entry makes its preview the manager's selected one.
		/// </summary>
		private void menu_Click(object sender, EventArgs e) {
			((OCApplication)m_application).WinePreviewManager.Selected	 = ((WinePreviewMenuItem)sender).WinePreview;
		}

		protected override void Dispose( bool disposing ) {
		
			if( disposing ) {

				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur Windows Forms
		/// <summary>
		/// Designer layout: lblAdminRack starts hidden and panel2 visible; LoadRacks swaps the two
		/// according to whether any rack exists.
		/// </summary>
		private void InitializeComponent() {

			this.panel1 = new System.Windows.Forms.Panel();
			this.lblAdminRack = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.lblChoose = new System.Windows.Forms.Label();
			this.panCommandBars = new System.Windows.Forms.Panel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.lblAdminRack);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Location = new System.Drawing.Point(8, 32);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(338, 342);
			this.panel1.TabIndex = 3;
			// 
			// lblAdminRack
			// 
			this.lblAdminRack.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblAdminRack.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblAdminRack.ForeColor = System.Drawing.Color.DarkOrange;
			this.lblAdminRack.Location = new System.Drawing.Point(16, 144);
			this.lblAdminRack.Name = "lblAdminRack";
			this.lblAdminRack.Size = new System.Drawing.Size(304, 40);
			this.lblAdminRack.TabIndex = 13;
			this.lblAdminRack.Text = "Il n\'existe pas d\'emplacement dans votre cave, pour en créer un cliquez-ici";
			this.lblAdminRack.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblAdminRack.Visible = false;
			this.lblAdminRack.Click += new System.EventHandler(this.lblAdminRack_Click);
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(8, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(88, 16);
			this.label2.TabIndex = 12;
			this.label2.Text = "Emplacement";
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.panel2.Location = new System.Drawing.Point(8, 40);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(322, 294);
			this.panel2.TabIndex = 11;
			// 
			// lblChoose
			// 
			this.lblChoose.Location = new System.Drawing.Point(0, 0);
			this.lblChoose.Name = "lblChoose";
			this.lblChoose.TabIndex = 0;
			// 
			// panCommandBars
			// 
			this.panCommandBars.BackColor = System.Drawing.Color.Gray;
			this.panCommandBars.Dock = System.Windows.Forms.DockStyle.Top;
			this.panCommandBars.Location = new System.Drawing.Point(0, 0);
			this.panCommandBars.Name = "panCommandBars";
			this.panCommandBars.Size = new System.Drawing.Size(354, 26);
			this.panCommandBars.TabIndex = 4;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.pictureBox1.Location = new System.Drawing.Point(8, 382);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(216, 48);
			this.pictureBox1.TabIndex = 5;
			this.pictureBox1.TabStop = false;
			// 
			// RackPage
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(354, 436);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.panCommandBars);
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.MaximizeBox = false;
			this.MinimumSize = new System.Drawing.Size(362, 458);
			this.Name = "RackPage";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Ma cave";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnClose_Click(object sender, System.EventArgs e) {
			Close();
		}

		/// <summary>
		/// The current selection is read before the combo is refilled and passed to PushBaseItems,
		/// so the same rack can stay selected after a reload. With no racks the viewer panel is
		/// hidden and the clickable prompt to create one is shown; otherwise the reverse. Each
		/// visibility is set only when it actually changes.
		/// </summary>
		private void LoadRacks() {

			Rack								 r			= Rack;
			ObjectCollection					 col		= m_application.ActiveCellar.GetCollection(ObjectType.MyRack);

			col.Sort(new RackComparer());
			Utility.PushBaseItems(cmbRackList, col, (BaseObject)r, false, false);

			if(cmbRackList.Items.Count == 0) {

				if(lblAdminRack.Visible == false) {
					lblAdminRack.Visible		 = true;
				}

				if(panel2.Visible) {
					panel2.Visible				 = false;
				}

			} else {

				if(lblAdminRack.Visible) {
					lblAdminRack.Visible		 = false;
				}

				if(!panel2.Visible) {
					panel2.Visible				 = true;
				}
			}
		}

		/// <summary>
		/// Null when the combo has no selection; otherwise the selected entry, which must be a
		/// Rack.
		/// </summary>
		public Rack Rack {

			get {
				if(cmbRackList.SelectedIndex > -1) {
					return (Rack)cmbRackList.Items[cmbRackList.SelectedIndex];
				}
				return null;
			}

			// Matches racks by SystemUID rather than by reference, so an equivalent Rack instance
			// still selects its entry. A null or unmatched value leaves the current selection;
			// only when nothing is selected and the list is not empty does it fall back to the
			// first rack.
			set {

				if(value != null) {
	
					for(int i = 0; i < cmbRackList.Items.Count; i++) {

						if( ((Rack)cmbRackList.Items[i]).SystemUID == value.SystemUID ) {
							cmbRackList.SelectedIndex = i;
							break;
						}
					}
				}
				if( (cmbRackList.SelectedIndex == -1) & (cmbRackList.Items.Count > 0) ) {
					cmbRackList.SelectedIndex = 0;
				}
			}
		}

		/// <summary>
		/// Moves the Change subscription from the previous rack to the newly selected one before
		/// rebinding the viewer, so rack edits keep reloading the list. The DoEvents calls let the
		/// wait cursor appear before the rebind and the repaint finish before it is reset.
		/// </summary>
		private void cmbRackList_SelectedIndexChanged(object sender, EventArgs e) {

			if(m_oldRack != null) {
				m_oldRack.Change	-= new System.EventHandler(value_Change);
			}
			m_oldRack				 = Rack;
			if(m_oldRack != null) {
				m_oldRack.Change	+= new System.EventHandler(value_Change);
			}

			Cursor				 = Cursors.WaitCursor;
			System.Windows.Forms.Application.DoEvents();
			rackComponent.SetDataSource(Rack);
			rackComponent.SetScaleSize();
			rackComponent.Invalidate();
			SetTitle();

			System.Windows.Forms.Application.DoEvents();
			Cursor				 = Cursors.Default;
		}
						
		private void btnSave_Click(object sender, System.EventArgs e) {

			DialogResult	 = DialogResult.OK;;
		}

		/// <summary>
		/// An occupied slot opens its wine's window. An empty slot gets a new wine from the cellar
		/// whose rack workqueue holds an insert of that slot; the default name is set only after
		/// the window has been obtained and shown.
		/// </summary>
		private void rackComponent_RackItemDoubleClick (object sender, EventArgs e) {

			RackItem			 selected			 = rackComponent.Selected;

			if(selected != null) {

				IWineWindow		 wineWindow			 = null;

				if(!rackComponent.Selected.IsEmpty) {

					System.Windows.Forms.Cursor.Current		 = Cursors.WaitCursor;
					System.Windows.Forms.Application.DoEvents();
					wineWindow = (IWineWindow)m_application.GetWindow(WindowType.Wine, rackComponent.Selected.Wine );
					if(wineWindow != null) {
						wineWindow.Show();
					}
					System.Windows.Forms.Application.DoEvents();
					System.Windows.Forms.Cursor.Current		 = Cursors.Default;

				} else {

					Wine w							 = (Wine)m_application.ActiveCellar.CreateItem(ObjectType.Wine);
					w.Notation						 = Utility.GetWineNotation(m_application);
					w.RackItemWorkqueue.Set(WorkqueueItemType.Insert, rackComponent.Selected);

					System.Windows.Forms.Cursor.Current		 = Cursors.WaitCursor;
					System.Windows.Forms.Application.DoEvents();
					wineWindow	= (IWineWindow)m_application.GetWindow(WindowType.Wine, w);
					if(wineWindow != null) {
						wineWindow.Show();
						w.Name		 = m_application.GetResourceString("RACK_NEW_WINE_NAME");
					}
					System.Windows.Forms.Application.DoEvents();
					System.Windows.Forms.Cursor.Current		 = Cursors.Default;
				}
			}
		}

		/// <summary>
		/// Returns null when no slot is selected or no window is available, and the callers that
		/// open child dialogs check for that. The tab is set after Show.
		/// </summary>
		private IWineWindow ShowWineWindow(TabPageType type) {

			RackItem			 selected	 = rackComponent.Selected;
			IWineWindow			 win		 = null;

			if(selected != null) {
				m_application.SetCursor(true);
				win			 = (IWineWindow)m_application.GetWindow(WindowType.Wine, selected.Wine);

				if(win != null) {
					win.Show();
					win.TabPage	 = type;
				}
				m_application.SetCursor(false);
			}
			return win;
		}

		/// <summary>
		/// Places the preview 8 pixels below-right of the mouse inside panel2 and flips it to the
		/// other side when it would overflow, then clamps to 0. With panel2 at 322x294, a 120x80
		/// preview and the mouse at (250, 100): p = (258, 108); 258 + 120 &gt; 322 so X = 258 - 128
		/// = 130; 108 + 80 fits so Y stays 108.
		/// </summary>
		private void rackComponent_RackItemMouseEnter(object sender, EventArgs e) {

			if(rackComponent.SelectedRackItem != null) {
				if(!rackComponent.SelectedRackItem.IsEmpty) {

					Point		 p		 = panel2.PointToClient(new Point(Control.MousePosition.X, Control.MousePosition.Y));

					p.X						+= 8;
					p.Y						+= 8;

					if( (p.X + m_previewContainer.Width) > panel2.Width ) {
						p.X					-= m_previewContainer.Width + 8;
					}

					if( (p.Y + m_previewContainer.Height) > panel2.Height ) {
						p.Y					-= m_previewContainer.Height + 8;
					}

					if(p.Y < 0) {
						p.Y = 0;
					}

					if(p.X < 0) {
						p.X = 0;
					}

					m_previewContainer.Location		 = p;

					// The preview's item is reassigned only when the hovered slot differs from the
					// last one, so moving within the same slot just repositions it.
					if(rackComponent.SelectedRackItem != m_selected) {
						m_previewContainer.Item			 = rackComponent.SelectedRackItem;
					}

					if(!m_previewContainer.Visible) {
						m_previewContainer.Visible		 = true;
					}
					m_selected						 = rackComponent.SelectedRackItem;
				}
			}
		}

		/// <summary>
		/// Clearing m_selected makes the next hover reassign the preview's item even if it is the
		/// same slot.
		/// </summary>
		private void rackComponent_RackItemMouseLeave(object sender, EventArgs e) {

			if(m_previewContainer.Visible) {
				m_previewContainer.Visible	 = false;
				m_selected					 = null;
			}
		}

		internal void SetControlSize() {
			rackComponent.SetScaleSize();
		}

		/// <summary>
		/// When legends are saved the viewer is cleared and repainted so slots show the new
		/// legends.
		/// </summary>
		private void Legends_Save(object sender, EventArgs e) {
			rackComponent.Clear();
			rackComponent.Invalidate();
		}

		/// <summary>
		/// Runs the EnsureHasLegends command first and opens the legend popup only if legends then
		/// exist. The popup's bottom edge sits at the mouse: mouse Y 500 and popup height 120 give
		/// a top of 380.
		/// </summary>
		private void btnMyLegend_Click(object sender, System.EventArgs e) {

			m_application.Commands["EnsureHasLegends"].Execute();

			if(m_application.Legends.Legends != null && m_application.Legends.Legends.Count > 0) {

				m_legend				 = new WineLegend(m_application, m_application.Legends.Legends);
				m_legend.Location		 = new Point(Control.MousePosition.X, Control.MousePosition.Y - m_legend.Height);
				m_legend.LostFocus		+= new EventHandler(m_legend_LostFocus);
				m_legend.Show();
			}
		}

		/// <summary>
		/// The popup lives until it loses focus; it is then unhooked, closed, disposed and dropped,
		/// so each click builds a fresh one.
		/// </summary>
		private void m_legend_LostFocus(object sender, EventArgs e) {

			m_legend.LostFocus		-= new EventHandler(m_legend_LostFocus);
			m_legend.Close();
			m_legend.Dispose();
			m_legend					= null;
		}

		private void rackComponent_RackItemRightClick(object sender, System.EventArgs e) {
			PrepareContext();
			ShowContext(rackComponent.PointToClient(new Point(Control.MousePosition.X, Control.MousePosition.Y)));
		}

		/// <summary>
		/// Reads rackComponent.Selected without a null check, so it relies on a right-click having
		/// selected a slot. An occupied slot shows the wine's name, or a fixed label when the name
		/// is blank or whitespace, and enables its commands; an empty slot shows its legend and
		/// disables them. The previews entry keeps the state set by LoadPreview.
		/// </summary>
		private void PrepareContext() {

			if(!rackComponent.Selected.IsEmpty) {

				string		 name		 = rackComponent.Selected.Wine.Name;

				if(name.Trim().Length == 0) {
					name = "Vin sans nom";
				}

				m_menuProperty.Text		 = name;
				m_menuProperty.Enabled	 = true;
				m_new.Enabled			 = true;
				m_open.Enabled			 = true;
				m_consume.Enabled		 = true;
				m_print.Enabled			 = true;
				m_export.Enabled		 = true;

			} else {

				m_menuProperty.Text		 = "Elément : " + rackComponent.Selected.GetLegend();
				m_new.Enabled			 = false;
				m_open.Enabled			 = false;
				m_menuProperty.Enabled	 = false;
				m_consume.Enabled		 = false;
				m_print.Enabled			 = false;
				m_export.Enabled		 = false;
			}

			// Removes entries appended after the twelve fixed ones, so items added by Context
			// handlers on an earlier opening do not pile up.
			while(m_context.MenuItems.Count > 12) {
				m_context.MenuItems.RemoveAt(12);
			}

			if(Context != null) {
				Context(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Exposes the shared menu so handlers of Context can add their own entries.
		/// </summary>
		public ContextMenu RackContextMenu {
			get {return m_context;}
		}

		public RackItem Selected {
			get {
				return rackComponent.Selected;
			}
		}

		private void ShowContext(Point p) {
			m_context.Show(rackComponent, p);
		}

		/// <summary>
		/// A wine dropped on a slot queues an insert of the target slot on that wine and opens its
		/// window. A slot dropped on a slot is moved or copied; only a copy asks about recording a
		/// purchase, and other actions do nothing.
		/// </summary>
		private void rackComponent_RackItemDragDrop(object sender, RackViewerEventArgs e) {

			this.Cursor						 = Cursors.WaitCursor;
			System.Windows.Forms.Application.DoEvents();

			if(e.IsWineDrop) {

				// on a drop vin -> element
				e.Wine.RackItemWorkqueue.Set(WorkqueueItemType.Insert, e.Target);

				IWineWindow		 win		 = null;
				win			 = (IWineWindow)m_application.GetWindow(WindowType.Wine, e.Wine);
				if(win != null) {
					win.Show();
				}

			} else {

				// on a un drop element -> element
				if(e.Action == DragDropType.Move) {
					e.Source.MoveTo(e.Target);
				} else if(e.Action == DragDropType.Copy) {
					e.Source.CopyTo(e.Target);
					ConsumeDialog(false, e.Target);
				}
			}
			System.Windows.Forms.Application.DoEvents();
			this.Cursor						 = Cursors.Default;
		}

		private void value_Change(object sender, EventArgs e) {
			LoadRacks();
		}

		/// <summary>
		/// Only an occupied slot is consumed. The confirmation and optional record run first, while
		/// their comment can still be built from the slot's rack name and legend, and the slot's
		/// own Consume follows.
		/// </summary>
		private void m_consume_Click(object sender, System.EventArgs e) {

			this.Cursor						 = Cursors.WaitCursor;
			System.Windows.Forms.Application.DoEvents();

			if(!rackComponent.Selected.IsEmpty) {

				ConsumeDialog(true, rackComponent.Selected);
				rackComponent.Selected.Consume();
			}

			System.Windows.Forms.Application.DoEvents();
			this.Cursor						 = Cursors.Default;
		}

		/// <summary>
		/// Records something only when the dialog ends with AlwaysActionType.Yes; consume selects a
		/// consumption record, otherwise a purchase record.
		/// </summary>
		private void ConsumeDialog(bool consume, RackItem item) {

			IConfirmDialogWindow		 msg		 = (IConfirmDialogWindow)m_application.GetWindow(WindowType.ConfirmDialog);

			msg.Name		 = "ConsumeDialog";
			msg.Text		 = m_application.GetResourceString("MSG_CREATE_CONSUME_ITEM_TITLE");
			msg.ShowDialog();

			if(msg.AlwaysActionType == AlwaysActionType.Yes) {

				if(consume) {
					CreateConsumeElement(item);
				} else {
					CreatePurchaseElement(item);
				}
			}
		}

		/// <summary>
		/// Creates one consumed bottle dated now, with a comment built from the rack name and slot
		/// legend, and applies the wine's purchase workqueue at once instead of leaving the insert
		/// pending.
		/// </summary>
		private void CreateConsumeElement(RackItem item) {

			this.Cursor				 = Cursors.WaitCursor;
			System.Windows.Forms.Application.DoEvents();

			PurchaseSales		 p			 = (PurchaseSales)m_application.ActiveCellar.CreateItem(ObjectType.PurchaseSales);
			p.ConsumeBottles				 = 1;
			p.Date							 = DateTime.Now;
			p.Comment						 = Utility.Format(
				m_application.GetResourceString("MSG_CREATE_CONSUME_ITEM"), new string[] {item.Parent.Name, item.GetLegend()});

			item.Wine.PurchaseWorkqueue.Set(WorkqueueItemType.Insert, p);
			item.Wine.PurchaseWorkqueue.Apply();

			System.Windows.Forms.Application.DoEvents();
			this.Cursor				 = Cursors.Default;
		}

		/// <summary>
		/// Same as CreateConsumeElement but for one purchased bottle priced at the wine's buy
		/// price.
		/// </summary>
		private void CreatePurchaseElement(RackItem item) {

			this.Cursor				 = Cursors.WaitCursor;
			System.Windows.Forms.Application.DoEvents();

			PurchaseSales		 p			 = (PurchaseSales)m_application.ActiveCellar.CreateItem(ObjectType.PurchaseSales);
			p.PurchaseBottles				 = 1;
			p.Date							 = DateTime.Now;
			p.Price							 = item.Wine.BuyPrice;
			p.Comment						 = Utility.Format(
				m_application.GetResourceString("MSG_CREATE_SALES_ITEM"), new string[] {item.Parent.Name, item.GetLegend()});

			item.Wine.PurchaseWorkqueue.Set(WorkqueueItemType.Insert, p);
			item.Wine.PurchaseWorkqueue.Apply();

			System.Windows.Forms.Application.DoEvents();
			this.Cursor				 = Cursors.Default;
		}

		private void m_mOpenGeneral_Click(object sender, EventArgs e) {
			ShowWineWindow(TabPageType.General);
		}

		private void m_mOpenImage_Click(object sender, System.EventArgs e) {
			ShowWineWindow(TabPageType.Picture);
		}

		private void m_mOpenNote_Click(object sender, System.EventArgs e) {
			ShowWineWindow(TabPageType.Notes);
		}

		private void m_mOpenRack_Click(object sender, System.EventArgs e) {
			ShowWineWindow(TabPageType.Rack);
		}

		private void m_mOpenSales_Click(object sender, System.EventArgs e) {
			ShowWineWindow(TabPageType.Sales);
		}

		private void m_menuProperty_Click(object sender, System.EventArgs e) {
			ShowWineWindow(TabPageType.Default);
		}

		/// <summary>
		/// Runs the rack builder; if it adds a rack to the active cellar, the spy's Add action
		/// reloads the combo.
		/// </summary>
		private void lblAdminRack_Click(object sender, System.EventArgs e) {
			m_application.Macros.RackBuilder.Execute();
		}

		/// <summary>
		/// Each of these handlers opens the wine window on a tab and then the matching child
		/// dialog; when no window is returned nothing more happens.
		/// </summary>
		private void m_oRack_Click(object sender, EventArgs e) {

			IWineWindow			 w			 = ShowWineWindow(TabPageType.Rack);

			if(w != null) {
				w.ShowChildDialog(WineChildWindowType.RackItems);
			}
		}

		private void m_oNote_Click(object sender, System.EventArgs e) {

			IWineWindow			 w			 = ShowWineWindow(TabPageType.Notes);

			if(w != null) {
				w.ShowChildDialog(WineChildWindowType.Notes);
			}
		}

		private void m_oSales_Click(object sender, System.EventArgs e) {

			IWineWindow			 w			 = ShowWineWindow(TabPageType.Sales);

			if(w != null) {
				w.ShowChildDialog(WineChildWindowType.PurchaseSales);
			}
		}

		private void m_oSniffer_Click(object sender, System.EventArgs e) {

			IWineWindow			 w			 = ShowWineWindow(TabPageType.Default);

			if(w != null) {
				w.ShowChildDialog(WineChildWindowType.Sniffer);
			}
		}

		/// <summary>
		/// Builds the predefined wine report for the selected slot's wine into a unique file in the
		/// application's Cache folder named after the wine. Any failure is logged and reported, and
		/// opening is offered only on success. Cursor and animation are restored on every path
		/// since the exception is caught.
		/// </summary>
		private void m_print_Click(object sender, System.EventArgs e) {

			IReport			 cellarReport		 = null;

			m_application.Animate(AnimationType.Work, true);
			m_application.SetCursor(true);

			cellarReport						 = m_application.ReportEngine.GetSystemReport(PredefinedReport.Wine);
			if(cellarReport != null) {

				Wine					 w					 = rackComponent.Selected.Wine;
				ArrayList				 col				 = new ArrayList();

				col.Add(w);

				string					 destFileName		 = Utility.GetUniqueFileName(m_application.Path + "Cache\\", w.Name, null);
				bool					 bSuccess			 = false;

				try {

					cellarReport.Create(col, destFileName);
					bSuccess							 = true;

				} catch(Exception ex) {
					EventLog.Write(ex);
					m_application.ShowMessage(
						m_application.GetResourceString("DEFAULT_MSG_CAPTION"),
						m_application.GetResourceString("MSG_REPORT_ERROR"), MessageBoxIcon.Error, MessageBoxButtons.OK);
				}

				if(bSuccess) {
					ProcessShellWindow(destFileName);
				}
				col						 = null;
			}
			m_application.SetCursor(false);
			m_application.StopAnimate();
		}

		/// <summary>
		/// Asks before opening the report; only AlwaysActionType.Yes launches it through the shell
		/// window.
		/// </summary>
		private void ProcessShellWindow(string fileName) {

			IConfirmDialogWindow		 msg			 = (IConfirmDialogWindow)m_application.GetWindow(WindowType.ConfirmDialog);

			msg.Name					 = "ShellWindow";
			msg.Text					 = m_application.GetResourceString("MSG_SHELL_REPORT");
			msg.ShowDialog();

			if(msg.AlwaysActionType == AlwaysActionType.Yes) {
				ExecuteShellWindow(fileName);
			}
		}

		private void ExecuteShellWindow(string destFileName) {

			IShellWindow			 win			 = (IShellWindow)m_application.GetWindow(WindowType.Shell, null);
			if(win != null) {
				win.Start(destFileName);
			}
		}

		/// <summary>
		/// Proposes the wine's name as the file name and saves that one wine from the slot's cellar
		/// in the small file format, reporting success or logging and reporting the error.
		/// </summary>
		private void m_export_Click(object sender, EventArgs e) {

			using(SaveFileDialog		 dlg		 = new SaveFileDialog()) {

				dlg.Filter				 = "Fichiers vinoXml (*.vinoXml)|*.vinoXml";
				dlg.FileName			 = rackComponent.Selected.Wine.Name + ".vinoXml";

				if(dlg.ShowDialog() == DialogResult.OK) {

					try {

						rackComponent.Selected.Cellar.SaveAs(dlg.FileName, rackComponent.Selected.Wine, FileType.Small);
						m_application.ShowMessage(
							m_application.GetResourceString("DEFAULT_MSG_CAPTION"),
							m_application.GetResourceString("WINE_EXPORT_MSG"), MessageBoxIcon.Information, MessageBoxButtons.OK);

					} catch(Exception ex) {
						EventLog.Write(ex);
						m_application.ShowMessage(
							m_application.GetResourceString("DEFAULT_MSG_CAPTION"),
							m_application.GetResourceString("MSG_EXPORT_ERROR"), MessageBoxIcon.Error, MessageBoxButtons.OK);
					}
				}
			}
		}
	}
}
