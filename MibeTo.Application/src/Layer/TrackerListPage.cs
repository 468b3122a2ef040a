/*
 * Shows the trackers of the application's active cellar in a tree view and lets the user open,
 * enable, disable, delete or create them. The TrackerCollection built in CreateControls is the
 * shared state: its ListChanged, ActivityChange and EnabledChanged events all call BindToUI, which
 * reloads the tree and raises Changed. Edits go through a TrackerBuilder, and saving or deleting
 * one is expected to raise those collection events and so refresh the view. BeginUpdate and
 * EndUpdate bracket batches of saves so the tree is rebuilt only once at the end.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MibeTo.Framework.Core;

namespace MibeTo.Application.Layer
{
	public class TrackerListPage : System.Windows.Forms.Form
	{
		#region Attributs

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern int LockWindowUpdate(int hwndLock);

		#region Privés

		/// <summary>
		/// Set on the first activation so the tree is bound only once, not on every return of
		/// focus.
		/// </summary>
		private bool							m_isActivate		= false;
		private IApplication					m_application;
		private Component.TrackerTreeView		trvTracker;
		private MibeTo.Controls.OCButton	btnClose;
		internal System.Windows.Forms.Panel		panelTop;
		private MibeTo.Framework.Core.TrackerCollection
												m_trackers			= null;

		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem m_openWine			= null;
		private System.Windows.Forms.MenuItem m_delete				= null;

		private System.Windows.Forms.MenuItem m_new					= null;
		private System.Windows.Forms.MenuItem m_open				= null;
		private System.Windows.Forms.MenuItem m_sep1				= null;
		private System.Windows.Forms.MenuItem m_sep2				= null;
		private System.Windows.Forms.MenuItem m_activate			= null;
		private System.Windows.Forms.MenuItem m_deactivate			= null;
		private System.Windows.Forms.ImageList imageList1;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// While true, BindToUI returns at once; only BeginUpdate and EndUpdate change it.
		/// </summary>
		private bool	updating	= false;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.LinkLabel newIndicator;

		#endregion

		#endregion

		#region Initialisation

		/// <summary>
		/// InitializeComponent must run first because it creates imageList1 and contextMenu1, which
		/// CreateControls and CreateMenuItems fill.
		/// </summary>
		internal TrackerListPage(IApplication application)
		{
			m_application = application;

			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();
			CreateControls();
			CreateMenuItems();

#region Icon

			ApplicationHelper.SetIcon(this);

#endregion

			this.Text = m_application.GetResourceString("TRACK_WIN_TITLE");
			newIndicator.Text = m_application.GetResourceString("WIN_CMD_NEW_TRACK");
		}

		/// <summary>
		/// Adds the controls the designer does not create and subscribes to the tracker collection.
		/// The tree sits at (8, 100) with height 326, so its bottom is 426 and the close button
		/// lands at y = 426 + 8 = 434, 100 pixels in from the form's right edge.
		/// </summary>
		private void CreateControls()
		{
			PictureBox	pic			= new PictureBox();

			pic.Size		= new Size(Width, 1);
			
			int hTitle		= 64;
			int vPic		= hTitle - 2;
			int hBtnClose	= 100;
			int hBorder		= 8;

			// With a 64-pixel title band, the one-pixel black line is drawn at y = 62, near the
			// bottom of the gray header.
			pic.Location	= new Point(0, vPic);

			pic.BackColor	= Color.Black;
			Controls.Add(pic);
			pic.BringToFront();

			trvTracker				= new Component.TrackerTreeView(m_application);
			trvTracker.BorderStyle	= BorderStyle.FixedSingle;
			trvTracker.ImageIndex	= -1;
			trvTracker.Location		= new Point(hBorder, 100);
			trvTracker.Name			= "trvTracker";
			trvTracker.SelectedImageIndex = -1;
			trvTracker.Size			= new Size(560, 326);
			trvTracker.TabIndex		= 2;

			Controls.Add(trvTracker);
			trvTracker.SelectTracker	+= new EventHandler(trvTracker_SelectTracker);
			trvTracker.ShowContextMenu	+= new EventHandler(trvTracker_ShowContextMenu);

			// Sprite de l'indicateur
			for(int i = 1; i < 5; i++)
				imageList1.Images.Add(MibeTo.Controls.Helper.RessourceHelper.GetImage("MibeTo.Application.Resources.Indicator." + i.ToString() + ".gif"));
			trvTracker.ImageList	= imageList1;

			btnClose				= new MibeTo.Controls.OCButton();
			btnClose.Location		= new Point(Width - hBtnClose, trvTracker.Bottom + hBorder);
			btnClose.Size			= new Size(80, 24);
			btnClose.Name			= "btnClose";
			btnClose.TabIndex		= 4;
			btnClose.Image			= MibeTo.Controls.Helper.RessourceHelper.GetImage("MibeTo.Application.Resources.close.gif");
			btnClose.Text			= m_application.GetResourceString("BTN_CLOSE");
			btnClose.Click			+= new EventHandler(btnClose_Click);

			Controls.Add(btnClose);

			// The collection is bound to the cellar active at construction; it is disposed in
			// OnClosed.
			m_trackers				= new TrackerCollection(m_application.ActiveCellar);
			m_trackers.ListChanged	+= new EventHandler(m_trackers_ListChanged);
			m_trackers.ActivityChange += new TrackerEventHandler(m_trackers_ActivityChange);
			m_trackers.EnabledChanged += new TrackerEventHandler(m_trackers_EnabledChanged);
		}

		/// <summary>
		/// The items are added in display order: open, open wine, separator, activate, deactivate,
		/// separator, delete.
		/// </summary>
		private void CreateMenuItems()
		{
			m_openWine	= new MenuItem(m_application.GetResourceString("TRACK_MNU_OPEN_WINE"));
			m_delete	= new MenuItem(m_application.GetResourceString("TRACK_MNU_DELETE"));
			m_open		= new MenuItem(m_application.GetResourceString("TRACK_MNU_OPEN"));
			m_new		= new MenuItem(m_application.GetResourceString("TRACK_MNU_NEW"));

			m_sep1		= new MenuItem("-");
			m_sep2		= new MenuItem("-");

			m_activate	= new MenuItem(m_application.GetResourceString("TRACK_MNU_ACTIVATE"));
			m_deactivate= new MenuItem(m_application.GetResourceString("TRACK_MNU_DEACTIVATE"));

			contextMenu1.MenuItems.Add(m_open);
			contextMenu1.MenuItems.Add(m_openWine);
			contextMenu1.MenuItems.Add(m_sep1);
			contextMenu1.MenuItems.Add(m_activate);
			contextMenu1.MenuItems.Add(m_deactivate);
			contextMenu1.MenuItems.Add(m_sep2);
			contextMenu1.MenuItems.Add(m_delete);		
			
			m_activate.Click	+= new EventHandler(activate_Click);
			m_deactivate.Click	+= new EventHandler(deactivate_Click);
			m_delete.Click		+= new EventHandler(m_delete_Click);
			m_openWine.Click	+= new EventHandler(m_openWine_Click);
			m_open.Click		+= new EventHandler(m_open_Click);
		}

		/// <summary>
		/// Retourne un constructeur de méthodes de suveillance.
		/// </summary>
		/// <param name="tracker">méthode de suveillance.</param>
		/// <returns>Objet constructeur.</returns>
		private TrackerBuilder	GetBuilder(Tracker tracker)
		{
				return new TrackerBuilder(tracker);
		}


		#endregion

		#region Propriétés

		#region Exposées

		public TrackerCollection	Trackers
		{
			get
			{
				return m_trackers;
			}
		}

		#endregion

		#endregion


		#region Méthodes

		#region Événements

		/// <summary>
		/// The first binding is done here rather than in the constructor, and it passes false so no
		/// Changed event fires for the initial load.
		/// </summary>
		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated (e);

			if(!m_isActivate)
			{
				m_isActivate		= true;
				BindToUI(false);
			}
		}

		protected override void OnClosed(System.EventArgs e)
		{
			m_trackers.Dispose();
			base.OnClosed (e);
		}
		#endregion

		#region Privées

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}


		/// <summary>
		/// Rebuilds the tree from the whole collection. DoEvents lets the tree repaint and the
		/// cursor reset before Changed listeners run. Calls made while updating is true are
		/// dropped, and EndUpdate makes up for them with one final bind.
		/// </summary>
		private void BindToUI(bool dispatchEvent)
		{			
			if(updating)
				return;

			Cursor = Cursors.WaitCursor;

			trvTracker.SetDataSource(m_trackers);

			Cursor = Cursors.Default;
			System.Windows.Forms.Application.DoEvents();
			if(dispatchEvent)
				OnChanged(this, EventArgs.Empty);
		}

		#endregion

		#region Désactivé

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The header panel is 64 pixels tall, and the gray panelTop starts at y =
		/// 64 and stops at y = 90, above the tree at y = 100.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TrackerListPage));
			this.panelTop = new System.Windows.Forms.Panel();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.panel1 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.newIndicator = new System.Windows.Forms.LinkLabel();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelTop
			// 
			this.panelTop.BackColor = System.Drawing.Color.Gray;
			this.panelTop.Location = new System.Drawing.Point(0, 64);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(584, 26);
			this.panelTop.TabIndex = 1;
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Gray;
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.pictureBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(578, 64);
			this.panel1.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Trebuchet MS", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(68, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(480, 48);
			this.label1.TabIndex = 1;
			this.label1.Text = "Centre de surveillance - MibeTo";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(16, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(48, 48);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// newIndicator
			// 
			this.newIndicator.Location = new System.Drawing.Point(8, 432);
			this.newIndicator.Name = "newIndicator";
			this.newIndicator.Size = new System.Drawing.Size(320, 23);
			this.newIndicator.TabIndex = 3;
			this.newIndicator.TabStop = true;
			this.newIndicator.Text = "$newindicator";
			this.newIndicator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.newIndicator.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnCreateIndicatorClick);
			// 
			// TrackerListPage
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(578, 464);
			this.Controls.Add(this.newIndicator);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panelTop);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TrackerListPage";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Bibliothèque de modèles";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Changed		

		/// <summary>
		/// Holds the subscribers of Changed; add and remove are synchronized so concurrent
		/// subscription does not lose handlers.
		/// </summary>
		private EventHandler eh;

		public event EventHandler Changed
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				eh += value;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				eh -= value;
			}
		}

		/// <summary>
		/// Always passes this form as the sender, whatever sender it is given.
		/// </summary>
		protected void OnChanged(object sender, EventArgs e)
		{
			if(eh != null)
				eh(this, e);
		}

		#endregion

		private void m_trackers_ListChanged(object sender, EventArgs e)
		{
			BindToUI(true);
		}

		private void m_trackers_ActivityChange(object sender, TrackerEventArgs e)
		{
			BindToUI(true);
		}

		private void m_trackers_EnabledChanged(object sender, TrackerEventArgs e)
		{			
			BindToUI(true);
		}

		private void trvTracker_SelectTracker(object sender, EventArgs e)
		{
			ShowTrackerInfo(trvTracker.SelectedTracker);
		}

		#region Menu

		/// <summary>
		/// Menu items are enabled from the current selection before the menu is shown. With no
		/// tracker, everything is disabled. Otherwise exactly one of activate or deactivate is
		/// enabled, the opposite of the tracker's current state.
		/// </summary>
		private void trvTracker_ShowContextMenu(object sender, EventArgs e)
		{
			Tracker tracker = trvTracker.SelectedTracker;

			// Pas de méthode, alors aucun choix.
			if(tracker == null)
			{
				m_open.Enabled		= false;
				m_openWine.Enabled	= false;
				m_delete.Enabled	= false;
				m_activate.Enabled	= false;
				m_deactivate.Enabled= false;
			}

				// Des méthodes, alors les autres choix.
			else
			{
				m_open.Enabled		= true;
				m_openWine.Enabled	= true;
				m_delete.Enabled	= true;

				// En fonction de l'état de la méthode, on affiche
				// Les choix...
				if(tracker.Enabled)
				{
					m_activate.Enabled	= false;
					m_deactivate.Enabled= true;
				}
				else
				{
					m_activate.Enabled	= true;
					m_deactivate.Enabled= false;
				}
			}

			// The menu opens at the cursor, converted from screen to tree client coordinates.
			contextMenu1.Show(trvTracker, 
				trvTracker.PointToClient(new Point(Control.MousePosition.X, Control.MousePosition.Y)));

		}

		/// <summary>
		/// Saving the builder is expected to raise EnabledChanged on the collection, which
		/// refreshes the tree through BindToUI.
		/// </summary>
		private void activate_Click(object sender, EventArgs e)
		{
			TrackerBuilder	builder	= GetBuilder(trvTracker.SelectedTracker);
			
			if(builder != null)
			{
				builder.SetEnabled(true);
				builder.Save();
			}
		}

		private void deactivate_Click(object sender, EventArgs e)
		{
			TrackerBuilder	builder	= GetBuilder(trvTracker.SelectedTracker);
			
			if(builder != null)
			{
				builder.SetEnabled(false);
				builder.Save();
			}
		}

		/// <summary>
		/// Deletion happens only after the user answers Yes to the confirmation box.
		/// </summary>
		private void m_delete_Click(object sender, EventArgs e)
		{
			// On affiche la demande de confirmation
			if(MessageBox.Show(m_application.GetResourceString("TRACK_MSG_DELETE"), "MibeTo",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				TrackerBuilder	builder	= GetBuilder(trvTracker.SelectedTracker);
				builder.Delete();
			}
		}

		#endregion

		/// <summary>
		/// Calls must be paired with EndUpdate, or BindToUI stays disabled.
		/// </summary>
		public void	BeginUpdate()
		{
			updating		= true;
			trvTracker.BeginUpdate();
		}

		/// <summary>
		/// Clears the flag before BindToUI so the final refresh is not skipped, then raises Changed
		/// once for the whole batch.
		/// </summary>
		public void	EndUpdate()
		{
			updating		= false;
			trvTracker.EndUpdate();
			BindToUI(true);
		}

		private void m_openWine_Click(object sender, EventArgs e)
		{
			IWindow wnd		= m_application.GetWindow(
							WindowType.Wine, trvTracker.SelectedTracker.Wine);

			if(wnd != null)
				wnd.Show();
		}

		private void m_open_Click(object sender, EventArgs e)
		{
			ShowTrackerInfo(trvTracker.SelectedTracker);
		}


		/// <summary>
		/// Affiche la méthode de suivi passée en paramètre
		/// dans la boîte d'édition.
		/// </summary>
		/// <param name="tracker">Méthode de suivi.</param>
		private void	ShowTrackerInfo(Tracker tracker)
		{
			TrackerBuilder	builder	= GetBuilder(tracker);

			IWindow wnd		= m_application.GetWindow(
							WindowType.Tracker, new object [] {builder});

			if(wnd != null)
				wnd.Show();
		}

		/// <summary>
		/// Creates one tracker per checked wine. The first wine is edited interactively. If the
		/// dialog returns Yes, each remaining wine gets a saved tracker with the same type and
		/// compare value as the first. Cancelling either dialog, or checking no wine, creates
		/// nothing.
		/// </summary>
		private void OnCreateIndicatorClick(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ICheckedListBoxWindow wnd	= (ICheckedListBoxWindow) m_application.GetWindow(WindowType.CheckedListBox);
			wnd.Items.Clear();
			Utility.FillWineCheckedItems(wnd.Items, m_application);

			if(wnd.ShowDialog() != DialogResult.OK)
				return;

			var items		= wnd.Items.CheckedItems;
			if(items.Count == 0)
				return;

			// On ferme d'office toutes les autres instances
			m_application.Windows.GetWindows(WindowType.Tracker).CloseAll();

			// Les instances on été fermées, le mieux est d'ouvrir la première en édition
			// et d'enregistrer les suivantes avec les mêmes paramètres.
			TrackerBuilder					builder		= new TrackerBuilder(m_application.ActiveCellar);
			builder.SetWine((Wine)items[0].Item);

			ITrackerWindow					frmTracker	= (ITrackerWindow)m_application.GetWindow(
															WindowType.Tracker, builder);
			// Only a Yes result continues. Any other result leaves the other wines without
			// trackers.
			if(frmTracker.ShowDialog() != DialogResult.Yes)
				return;

			// On affiche la page après la barre de progression qui à ouvert le formulaire
			Show();

			m_application.SetCursor(true);
			// With three wines checked, the loop saves trackers for items 1 and 2 inside one
			// update batch, so the tree is rebuilt once at EndUpdate instead of after each save.
			BeginUpdate();
			for(int i = 1; i < items.Count; i++)
			{
				TrackerBuilder				_builder	= new TrackerBuilder(m_application.ActiveCellar);

				_builder.SetWine((Wine)items[i].Item);
				// Type and compare value are read from builder.Tracker after the dialog, so the
				// values the user entered are copied to the other wines.
				_builder.SetType(builder.Tracker.TrackerType);
				_builder.SetCompareValue(builder.Tracker.CompareValue);
				_builder.Save();
			}
			EndUpdate();
			m_application.SetCursor(false);
		}

		#endregion
	}
}
