namespace MibeTo.Application.Layer
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.IO;
	using System.Text;
	using System.Windows.Forms;

	using MibeTo.Controls;
	using MibeTo.Controls.Helper;
	using MibeTo.Framework.Core;
	using MibeTo.Application.Component;

	/// <summary>
	/// The wine form hosted by WineWindow: tabs General (WGeneral), Rack (the wine's slots),
	/// Sales (purchases and consumptions), Notes (WWNote) and Picture, and the dialogs opened
	/// over them. Fields are written to the wine as they are edited and its notes, purchases,
	/// blends and slots wait in the wine's work queues; SaveWine stores the wine then applies the
	/// queues, CancelChanges puts back the values of the last save and empties the queues.
	/// </summary>
	public class WineWindow1 : System.Windows.Forms.Form
	{
		#region Form variables

		internal System.Windows.Forms.Panel panCommandBars;
		private System.Windows.Forms.TabControl tabWine;
		private System.Windows.Forms.TabPage tabGeneral;
		private System.Windows.Forms.TabPage tabRack;
		private System.Windows.Forms.TabPage tabSales;
		private System.Windows.Forms.TabPage tabNotes;
		private System.Windows.Forms.TabPage tabPicture;
		private System.Windows.Forms.Panel panRack;
		private System.Windows.Forms.CheckBox chkManual;
		private System.Windows.Forms.Label lblBottles;
		private MibeTo.Controls.OCTextBox txtBottles;
		private System.Windows.Forms.Label lblNewSale;
		private System.Windows.Forms.Panel panSales;
		private System.Windows.Forms.Label lblStatsTitle;
		private System.Windows.Forms.Label lblStats;
		private System.Windows.Forms.PictureBox picWine;
		private System.Windows.Forms.LinkLabel lnkImage;
		private System.ComponentModel.Container components = null;

		#endregion

		#region Private Members

		private IApplication m_application = null;
		private Wine m_wine = null;

		private WGeneral m_general = null;
		private WWNote m_notes = null;
		private TextRackViewer m_rackViewer = null;
		private PurchaseSalesViewer m_salesViewer = null;

		private ContextMenu m_salesMenu = new ContextMenu();
		private MenuItem m_salesOpen = new MenuItem();
		private MenuItem m_salesDelete = new MenuItem();

		/// <summary>
		/// Picture chosen and not saved yet (SetWineImage), or null.
		/// </summary>
		private string m_imagePath = null;

		/// <summary>
		/// Set once the changes are dropped on purpose, so closing does not offer to save them.
		/// </summary>
		private bool m_discard = false;

		private bool m_detached = false;

		#endregion

		#region Constructor

		internal WineWindow1(IApplication application, Wine wine)
		{
			InitializeComponent();
			ApplicationHelper.SetIcon(this);

			m_application = application;
			m_wine = wine;

			// The values at opening are what CancelChanges puts back.
			m_wine.CreateBackupPoint();

			CreateTabs();
			SetStringResources();

			m_wine.PropertyChanged += new PropertyChangedEventHandler(m_wine_PropertyChanged);

			SetCaption();
			ShowManualManagement();
			ShowStatistics();
			ShowPicture();
		}

		/// <summary>
		/// Puts the tab parts in their pages; each reads the wine it is given.
		/// </summary>
		private void CreateTabs()
		{
			// General
			m_general = new WGeneral(m_application, m_wine);
			m_general.Location = new Point(0, 0);
			m_general.RequestFinder += new EventHandler(m_general_RequestFinder);
			m_general.ShowAssemblies += new EventHandler(m_general_ShowAssemblies);
			m_general.RequestPrice += new EventHandler(m_general_RequestPrice);
			tabGeneral.Controls.Add(m_general);

			// Notes
			m_notes = new WWNote(m_application, m_wine);
			m_notes.Location = new Point(0, 0);
			m_notes.CreateNote += new EventHandler(m_notes_CreateNote);
			m_notes.SelectNote += new EventHandler(m_notes_SelectNote);
			m_notes.DeleteNote += new EventHandler(m_notes_DeleteNote);
			m_notes.CancelNote += new EventHandler(m_notes_CancelNote);
			m_notes.Print += new EventHandler(m_notes_Print);
			tabNotes.Controls.Add(m_notes);

			// Rack: the title line opens the slot chooser on the first rack, a rack line on that
			// rack.
			m_rackViewer = new TextRackViewer();
			m_rackViewer.Location = new Point(0, 0);
			m_rackViewer.Width = panRack.Width - 20;
			m_rackViewer.SetStringResource(m_application.GetResourceString("WIN_RCK_SHOW_CHOOSE_ITEMS"));
			m_rackViewer.SetDatasource(m_wine);
			m_rackViewer.SelectedRackChange += new EventHandler(m_rackViewer_SelectedRackChange);
			panRack.Controls.Add(m_rackViewer);

			// Sales
			m_salesViewer = new PurchaseSalesViewer(m_application);
			m_salesViewer.Location = new Point(0, 0);
			m_salesViewer.Width = panSales.Width - 20;
			m_salesViewer.SetWine(m_wine);
			m_salesViewer.DetermineControlSize();
			m_salesViewer.Selected += new EventHandler(m_salesViewer_Selected);
			m_salesViewer.RightClick += new EventHandler(m_salesViewer_RightClick);
			panSales.Controls.Add(m_salesViewer);

			m_salesMenu.MenuItems.Add(m_salesOpen);
			m_salesMenu.MenuItems.Add(new MenuItem("-"));
			m_salesMenu.MenuItems.Add(m_salesDelete);
			m_salesOpen.Click += new EventHandler(m_salesOpen_Click);
			m_salesDelete.Click += new EventHandler(m_salesDelete_Click);

			OCLine line = new OCLine();
			line.Size = new Size(tabSales.Width, 1);
			line.Location = new Point(0, lblNewSale.Bottom + 3);
			tabSales.Controls.Add(line);

			lblNewSale.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.close.gif");
		}

		private void SetStringResources()
		{
			tabGeneral.Text = m_application.GetResourceString("WIN_TAB_INFO");
			tabRack.Text = m_application.GetResourceString("WIN_TAB_RACK");
			tabSales.Text = m_application.GetResourceString("WIN_TAB_SALES");
			tabNotes.Text = m_application.GetResourceString("WIN_TAB_NOTES");
			tabPicture.Text = m_application.GetResourceString("WIN_TAB_IMAGE");

			chkManual.Text = m_application.GetResourceString("WIN_MANUAL_CAPTION");
			lblBottles.Text = m_application.GetResourceString("WIN_BOTTLES");
			// The leading spaces keep the text clear of the image, which is drawn at MiddleLeft.
			lblNewSale.Text = "      " + m_application.GetResourceString("SALES_NEW");
			lblStatsTitle.Text = m_application.GetResourceString("SALES_STATS");
			m_salesOpen.Text = m_application.GetResourceString("SALES_MNU_OPEN");

			// Tooltips are off only when the setting is exactly "0", as on the general tab.
			if (m_application.AppSettings["WineWindow"]["ShowToolTip"] != "0")
			{
				ToolTipHelper.Set(chkManual, new OCToolTip(m_application.GetResourceString("WIN_MANUAL_CAPTION"), m_application.GetResourceString("WIN_MANUAL_TEXT"), null));
				ToolTipHelper.Set(lblStatsTitle, new OCToolTip(m_application.GetResourceString("WIN_STATS_CAPTION"), m_application.GetResourceString("WIN_STATS_TEXT"), null));
			}
		}

		#endregion

		#region Caption and tabs

		/// <summary>
		/// The wine's name and year, or the new wine caption while it has no name.
		/// </summary>
		private void SetCaption()
		{
			string name = m_wine.Name.Trim();
			if (name.Length == 0)
			{
				this.Text = m_application.GetResourceString("WIN_NEW");
			}
			else if (m_wine.Year > 0)
			{
				this.Text = name + " (" + m_wine.Year.ToString() + ")";
			}
			else
			{
				this.Text = name;
			}
		}

		/// <summary>
		/// Default keeps the tab shown, so a tab chosen before the window is shown stays.
		/// </summary>
		internal void SetTabPage(TabPageType type)
		{
			switch (type)
			{
				case TabPageType.General:
					tabWine.SelectedTab = tabGeneral;
					break;
				case TabPageType.Rack:
					tabWine.SelectedTab = tabRack;
					break;
				case TabPageType.Sales:
					tabWine.SelectedTab = tabSales;
					break;
				case TabPageType.Notes:
					tabWine.SelectedTab = tabNotes;
					break;
				case TabPageType.Picture:
					tabWine.SelectedTab = tabPicture;
					break;
			}
		}

		internal TabPageType GetTabPageType()
		{
			if (tabWine.SelectedTab == tabRack)
				return TabPageType.Rack;
			if (tabWine.SelectedTab == tabSales)
				return TabPageType.Sales;
			if (tabWine.SelectedTab == tabNotes)
				return TabPageType.Notes;
			if (tabWine.SelectedTab == tabPicture)
				return TabPageType.Picture;
			return TabPageType.General;
		}

		#endregion

		#region Save, apply, cancel

		/// <summary>
		/// A field being edited writes itself to the wine when it loses the focus.
		/// </summary>
		private void FlushEdits()
		{
			if (this.ContainsFocus)
			{
				tabWine.Focus();
			}
		}

		/// <summary>
		/// True when the wine or its queues hold something not saved.
		/// </summary>
		internal bool HasChanges()
		{
			if (m_wine.State == ObjectState.Delete)
				return false;

			return m_wine.State != ObjectState.None
				|| m_imagePath != null
				|| m_wine.NoteWorkqueue.Count > 0
				|| m_wine.PurchaseWorkqueue.Count > 0
				|| m_wine.AssemblyWorkqueue.Count > 0
				|| m_wine.RackItemWorkqueue.Count > 0;
		}

		/// <summary>
		/// Stores the wine, its picture and the queued notes, purchases, blends and slots; a wine
		/// with no name is refused. With close, the window closes once saved.
		/// </summary>
		internal bool SaveWine(bool close)
		{
			FlushEdits();

			if (m_wine.Name.Trim().Length == 0)
			{
				m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"),
					m_application.GetResourceString("WIN_NAME_REQUIRED"), MessageBoxIcon.Warning);
				tabWine.SelectedTab = tabGeneral;
				return false;
			}

			m_application.SetCursor(true);
			try
			{
				// The picture record is written first: the wine keeps its uid.
				if (m_imagePath != null)
				{
					MibeTo.Framework.Core.Image image = (MibeTo.Framework.Core.Image)m_wine.Cellar.CreateItem(ObjectType.Image);
					image.SetPath(m_imagePath);
					image.Save();
					m_wine.Image = image;
					m_imagePath = null;
				}

				// A new wine gets its uid when it is written, and the children record that uid,
				// so the wine goes before its queues.
				m_wine.Save();

				if (m_wine.NoteWorkqueue.Count > 0)
					m_wine.NoteWorkqueue.Apply();
				if (m_wine.PurchaseWorkqueue.Count > 0)
					m_wine.PurchaseWorkqueue.Apply();
				if (m_wine.AssemblyWorkqueue.Count > 0)
					m_wine.AssemblyWorkqueue.Apply();
				if (m_wine.RackItemWorkqueue.Count > 0)
					m_wine.RackItemWorkqueue.Apply();

				// A later cancel goes back to what was just saved.
				m_wine.CreateBackupPoint();
			}
			finally
			{
				m_application.SetCursor(false);
			}

			SetCaption();
			RefreshChildren();

			if (close)
			{
				this.Close();
			}
			return true;
		}

		/// <summary>
		/// Saves and keeps the window open.
		/// </summary>
		internal void Apply()
		{
			SaveWine(false);
		}

		/// <summary>
		/// Drops what was changed since the last save and closes the window; a new wine is not
		/// kept.
		/// </summary>
		internal void CancelChanges()
		{
			DropChanges();
			this.Close();
		}

		private void DropChanges()
		{
			m_discard = true;
			m_imagePath = null;
			// Replays the saved values and empties the work queues.
			m_wine.RestoreBackupPoint();
		}

		/// <summary>
		/// Shows the queues and the stored children again after a change.
		/// </summary>
		private void RefreshChildren()
		{
			m_rackViewer.DetermineControlHeight(true);
			m_salesViewer.DetermineControlSize();
			m_notes.RefreshChilds();
			ShowManualManagement();
			ShowStatistics();
			ShowPicture();
		}

		#endregion

		#region Closing

		/// <summary>
		/// The pages wait while the form scales itself to its font, before Load: their anchored
		/// parts would otherwise grow with the page first and be scaled again after.
		/// </summary>
		protected override void OnCreateControl()
		{
			foreach (TabPage page in tabWine.TabPages)
				page.SuspendLayout();
			base.OnCreateControl();
			foreach (TabPage page in tabWine.TabPages)
				page.ResumeLayout(true);
		}

		/// <summary>
		/// Changes not saved are offered for saving; No drops them, Cancel keeps the window.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			FlushEdits();

			if (!m_discard && HasChanges())
			{
				DialogResult answer = m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"),
					m_application.GetResourceString("WIN_SAVE_BEFORE_EXIT"), MessageBoxIcon.Question, MessageBoxButtons.YesNoCancel);
				if (answer == DialogResult.Yes)
				{
					if (!SaveWine(false))
						e.Cancel = true;
				}
				else if (answer == DialogResult.No)
				{
					DropChanges();
				}
				else
				{
					e.Cancel = true;
				}
			}
			base.OnClosing(e);
		}

		protected override void OnClosed(EventArgs e)
		{
			Detach();
			base.OnClosed(e);
		}

		/// <summary>
		/// Leaves the wine as saved (the window may be disposed without closing) and stops
		/// listening to it and to the cellar.
		/// </summary>
		private void Detach()
		{
			if (m_detached)
				return;
			m_detached = true;

			if (!m_discard && HasChanges())
			{
				DropChanges();
			}

			m_wine.PropertyChanged -= new PropertyChangedEventHandler(m_wine_PropertyChanged);
			m_general.Clear();
		}

		#endregion

		#region Child dialogs

		/// <summary>
		/// Chooses the wine's slots, starting on the rack given (a Rack, or null for the first);
		/// the choices made are dropped when the dialog is not applied.
		/// </summary>
		internal void ShowDialogRackItems(object rack)
		{
			if (m_wine.ManualManagement)
			{
				m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"),
					m_application.GetResourceString("WIN_MSG_ALERT_BOTTLES"), MessageBoxIcon.Information);
			}

			// The dialog changes the queue as the slots are clicked.
			ArrayList before = new ArrayList();
			for (int i = 0; i < m_wine.RackItemWorkqueue.Count; i++)
			{
				before.Add(m_wine.RackItemWorkqueue[i]);
			}

			m_application.DisplayingModalDialog = true;
			try
			{
				using (ChooseRackItemPage page = new ChooseRackItemPage(m_application, m_wine, rack as Rack))
				{
					page.StartPosition = FormStartPosition.CenterParent;
					if (page.ShowDialog(this) != DialogResult.OK)
					{
						m_wine.RackItemWorkqueue.Clear();
						for (int i = 0; i < before.Count; i++)
						{
							RackItemWorkqueueItem item = (RackItemWorkqueueItem)before[i];
							m_wine.RackItemWorkqueue.Set(item.ItemType, item.Item);
						}
					}
				}
			}
			finally
			{
				m_application.DisplayingModalDialog = false;
			}

			tabWine.SelectedTab = tabRack;
			m_rackViewer.DetermineControlHeight(true);
			ShowStatistics();
		}

		/// <summary>
		/// Edits a purchase or consumption of the wine; once validated it waits in the purchase
		/// queue until the wine is saved.
		/// </summary>
		internal void ShowPurchaseWindow(PurchaseSales purchase)
		{
			m_application.DisplayingModalDialog = true;
			try
			{
				using (WinePurchase page = new WinePurchase(m_application, purchase, m_wine))
				{
					page.StartPosition = FormStartPosition.CenterParent;
					if (page.ShowDialog(this) == DialogResult.OK)
					{
						m_wine.PurchaseWorkqueue.Set(WorkqueueItemType.Add, purchase);
					}
				}
			}
			finally
			{
				m_application.DisplayingModalDialog = false;
			}

			tabWine.SelectedTab = tabSales;
			m_salesViewer.DetermineControlSize();
			ShowStatistics();
		}

		/// <summary>
		/// Edits a tasting note of the wine; once validated it waits in the note queue until the
		/// wine is saved.
		/// </summary>
		internal void ShowNoteWindow(MibeTo.Framework.Core.Note note)
		{
			m_application.DisplayingModalDialog = true;
			try
			{
				using (NoteWindow page = new NoteWindow(m_application, note, m_wine))
				{
					if (page.ShowDialog(this) == DialogResult.OK)
					{
						page.Bind();
						m_wine.NoteWorkqueue.Set(WorkqueueItemType.Add, note);
					}
				}
			}
			finally
			{
				m_application.DisplayingModalDialog = false;
			}

			tabWine.SelectedTab = tabNotes;
			m_notes.RefreshChilds();
		}

		/// <summary>
		/// Picks a picture file for the wine.
		/// </summary>
		internal void ShowImageDialog()
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Title = m_application.GetResourceString("WIN_SELECT_IMG");
				dialog.Filter = "Images (*.jpg;*.jpeg;*.gif;*.png;*.bmp)|*.jpg;*.jpeg;*.gif;*.png;*.bmp";
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					SetWineImage(dialog.FileName);
				}
			}
			tabWine.SelectedTab = tabPicture;
		}

		/// <summary>
		/// Looks the wine up on line (the sniffer), in a window of its own.
		/// </summary>
		internal void ShowSnifferDialog()
		{
			FlushEdits();

			FinderPage page = new FinderPage(m_application);
			page.SetValues(m_wine.Name.Trim(), m_wine.Year > 0 ? m_wine.Year.ToString() : string.Empty);
			page.Owner = this.MdiParent != null ? this.MdiParent : this;
			page.Location = new Point(this.Left + (this.Width - page.Width) / 2, this.Top + 60);
			page.Show();
		}

		/// <summary>
		/// Edits the wine's blend; the changes wait in the blend queue until the wine is saved.
		/// </summary>
		internal void ShowAssembliesWindow()
		{
			m_application.DisplayingModalDialog = true;
			try
			{
				using (WineAssemblies page = new WineAssemblies(m_application, m_wine))
				{
					page.StartPosition = FormStartPosition.CenterParent;
					page.ShowDialog(this);
				}
			}
			finally
			{
				m_application.DisplayingModalDialog = false;
			}

			m_general.SetCepageTip();
		}

		#endregion

		#region Picture

		/// <summary>
		/// Takes the picture file for the wine; it is stored when the wine is saved. A file that
		/// is missing, is no picture or is larger than a record holds is refused with a message.
		/// </summary>
		internal void SetWineImage(string path)
		{
			string message = null;
			if (path == null || !File.Exists(path))
			{
				message = "WIN_CANNOT_LOAD_IMG";
			}
			else if (new FileInfo(path).Length > MibeTo.Framework.Core.Image.MaxFileLength)
			{
				message = "WIN_IMAGE_TOO_BIG";
			}
			else
			{
				try
				{
					using (System.Drawing.Image image = System.Drawing.Image.FromStream(new MemoryStream(File.ReadAllBytes(path))))
					{
					}
				}
				catch (ArgumentException)
				{
					message = "WIN_IMAGE_BAD_FORMAT";
				}
				catch (IOException)
				{
					message = "WIN_CANNOT_LOAD_IMG";
				}
			}

			if (message != null)
			{
				m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"),
					m_application.GetResourceString(message), MessageBoxIcon.Warning);
				return;
			}

			m_imagePath = path;
			ShowPicture();
		}

		/// <summary>
		/// Shows the picture waiting to be saved, else the wine's own.
		/// </summary>
		private void ShowPicture()
		{
			System.Drawing.Image old = picWine.Image;
			picWine.Image = null;
			if (old != null)
				old.Dispose();

			try
			{
				if (m_imagePath != null)
				{
					picWine.Image = System.Drawing.Image.FromStream(new MemoryStream(File.ReadAllBytes(m_imagePath)));
				}
				else if (m_wine.HasImage())
				{
					MibeTo.Framework.Core.Image record = m_wine.Image;
					if (record != null)
					{
						picWine.Image = record.GetImage();
					}
				}
			}
			catch (ArgumentException)
			{
				// A stored picture that no longer reads shows as none.
				picWine.Image = null;
			}

			lnkImage.Text = m_application.GetResourceString(picWine.Image == null ? "WIN_SELECT_IMG" : "WIN_UPDATE_IMG");
		}

		private void lnkImage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ShowImageDialog();
		}

		#endregion

		#region Rack tab

		private void ShowManualManagement()
		{
			chkManual.Checked = m_wine.ManualManagement;
			txtBottles.Enabled = m_wine.ManualManagement;
			txtBottles.Text = m_wine.Bottles.ToString();
		}

		private void chkManual_Click(object sender, EventArgs e)
		{
			// Click is raised by the user only; the box follows the wine otherwise.
			m_wine.ManualManagement = chkManual.Checked;
			if (m_wine.ManualManagement && m_wine.RackItems.Count > 0 && m_wine.Bottles == 0)
			{
				// Starts the count from the bottles in the racks.
				m_wine.Bottles = (ushort)m_wine.RackItems.Count;
			}
			ShowManualManagement();
			ShowStatistics();
		}

		private void txtBottles_Leave(object sender, EventArgs e)
		{
			m_wine.Bottles = Utility.TryParse(txtBottles.Text, (ushort)0);
			txtBottles.Text = m_wine.Bottles.ToString();
			ShowStatistics();
		}

		private void m_rackViewer_SelectedRackChange(object sender, EventArgs e)
		{
			ShowDialogRackItems(m_rackViewer.SelectedRack);
		}

		#endregion

		#region Sales tab

		/// <summary>
		/// The wine's purchases as they will be once saved: the stored ones not queued for
		/// removal and the new ones queued.
		/// </summary>
		private ArrayList GetPurchases()
		{
			ArrayList list = new ArrayList();
			for (int i = 0; i < m_wine.Purchases.Count; i++)
			{
				PurchaseSales ps = (PurchaseSales)m_wine.Purchases[i];
				if (m_wine.PurchaseWorkqueue.Get(WorkqueueItemType.Remove, ps) == null)
					list.Add(ps);
			}
			for (int i = 0; i < m_wine.PurchaseWorkqueue.Count; i++)
			{
				PurchaseWorkqueueItem item = m_wine.PurchaseWorkqueue[i];
				if (item.ItemType == WorkqueueItemType.Add && !list.Contains(item.Item))
					list.Add(item.Item);
			}
			return list;
		}

		/// <summary>
		/// Bottles bought and drunk, average and total purchase price, bottles in the cellar and
		/// their estimated value.
		/// </summary>
		private void ShowStatistics()
		{
			int bought = 0;
			int drunk = 0;
			float amount = 0;
			ArrayList purchases = GetPurchases();
			for (int i = 0; i < purchases.Count; i++)
			{
				PurchaseSales ps = (PurchaseSales)purchases[i];
				bought += ps.PurchaseBottles;
				drunk += ps.ConsumeBottles;
				amount += ps.Price * ps.PurchaseBottles;
			}

			// Bottles in the cellar: the manual count, else the slots once the queue is applied.
			int bottles = m_wine.ManualManagement ? m_wine.Bottles : m_wine.RackItemWorkqueue.GetCount(null);
			string currency = m_application.GetResourceString("CURRENCY");

			StringBuilder text = new StringBuilder();
			text.Append(Utility.Format(m_application.GetResourceString("SALES_BOTTLES_BUY"), bought.ToString()) + "\n");
			text.Append(Utility.Format(m_application.GetResourceString("SALES_AVG_BUY_PRICE"), (bought > 0 ? amount / bought : 0f).ToString("0.00"), currency) + "\n");
			text.Append(Utility.Format(m_application.GetResourceString("SALES_TOTAL_PRICE"), amount.ToString("0.00"), currency) + "\n");
			text.Append(Utility.Format(m_application.GetResourceString("SALES_BOTTLES_CONSUME"), drunk.ToString()) + "\n");
			text.Append(Utility.Format(m_application.GetResourceString("SALES_TOTAL_BOTTLES"), bottles.ToString()));
			if (m_wine.ManualManagement)
			{
				text.Append(" " + m_application.GetResourceString("SALES_MANUAL"));
			}
			text.Append("\n" + Utility.Format(m_application.GetResourceString("SALES_ESTIMATE_PRICE"), (m_wine.EvaluatePrice * bottles).ToString("0.00"), currency));
			lblStats.Text = text.ToString();
		}

		/// <summary>
		/// A new purchase of the wine, at the wine's purchase price.
		/// </summary>
		private void lblNewSale_Click(object sender, EventArgs e)
		{
			FlushEdits();
			PurchaseSales purchase = (PurchaseSales)m_wine.Cellar.CreateItem(ObjectType.PurchaseSales);
			purchase.Wine = m_wine;
			purchase.Price = m_wine.BuyPrice;
			ShowPurchaseWindow(purchase);
		}

		private void m_salesViewer_Selected(object sender, EventArgs e)
		{
			if (m_salesViewer.SelectedPurchaseSale != null)
				ShowPurchaseWindow(m_salesViewer.SelectedPurchaseSale);
		}

		private void m_salesViewer_RightClick(object sender, EventArgs e)
		{
			// Delete, or put back when the purchase is already queued for removal.
			bool removed = m_wine.PurchaseWorkqueue.Get(WorkqueueItemType.Remove, m_salesViewer.SelectedPurchaseSale) != null;
			m_salesDelete.Text = m_application.GetResourceString(removed ? "SALES_MNU_CANCEL_DELETE" : "SALES_MNU_DELETE");
			m_salesDelete.Tag = removed;

			m_salesMenu.Show(m_salesViewer, m_salesViewer.PointToClient(Control.MousePosition));
		}

		private void m_salesOpen_Click(object sender, EventArgs e)
		{
			m_salesViewer_Selected(sender, e);
		}

		private void m_salesDelete_Click(object sender, EventArgs e)
		{
			PurchaseSales purchase = m_salesViewer.SelectedPurchaseSale;
			if (purchase == null)
				return;

			if ((bool)m_salesDelete.Tag)
			{
				m_wine.PurchaseWorkqueue.Remove(WorkqueueItemType.Remove, purchase);
			}
			else if (m_wine.Purchases.Contains(purchase))
			{
				if (m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"),
					m_application.GetResourceString("SALES_DELETE_DIALOG"), MessageBoxIcon.Question, MessageBoxButtons.YesNo) != DialogResult.Yes)
					return;
				m_wine.PurchaseWorkqueue.Set(WorkqueueItemType.Remove, purchase);
			}
			else
			{
				// A purchase not stored yet is only taken out of the queue.
				m_wine.PurchaseWorkqueue.Remove(WorkqueueItemType.Add, purchase);
			}

			m_salesViewer.DetermineControlSize();
			ShowStatistics();
		}

		#endregion

		#region Notes tab

		private void m_notes_CreateNote(object sender, EventArgs e)
		{
			FlushEdits();
			MibeTo.Framework.Core.Note note = (MibeTo.Framework.Core.Note)m_wine.Cellar.CreateItem(ObjectType.Note);
			note.Wine = m_wine;
			note.Notation = Utility.GetNotation(m_application);
			ShowNoteWindow(note);
		}

		private void m_notes_SelectNote(object sender, EventArgs e)
		{
			if (m_notes.Selected != null)
				ShowNoteWindow(m_notes.Selected);
		}

		private void m_notes_DeleteNote(object sender, EventArgs e)
		{
			MibeTo.Framework.Core.Note note = m_notes.Selected;
			if (note == null)
				return;

			if (m_wine.Notes.Contains(note))
				m_wine.NoteWorkqueue.Set(WorkqueueItemType.Remove, note);
			else
				m_wine.NoteWorkqueue.Remove(WorkqueueItemType.Add, note);
			m_notes.RefreshChilds();
		}

		private void m_notes_CancelNote(object sender, EventArgs e)
		{
			if (m_notes.Selected != null)
			{
				m_wine.NoteWorkqueue.Remove(WorkqueueItemType.Remove, m_notes.Selected);
				m_notes.RefreshChilds();
			}
		}

		/// <summary>
		/// Prints the chosen note as the notes table does, into the Cache folder, and offers to
		/// open the file.
		/// </summary>
		private void m_notes_Print(object sender, EventArgs e)
		{
			MibeTo.Framework.Core.Note note = m_notes.Selected;
			IReport report = note != null ? m_application.ReportEngine.GetSystemReport(PredefinedReport.Notes) : null;
			if (report == null)
				return;

			m_application.SetCursor(true);
			string fileName = Utility.GetUniqueFileName(m_application.Path + "Cache\\", "WineNotes", null);
			bool done = false;
			try
			{
				ArrayList list = new ArrayList();
				list.Add(note);
				report.Create(list, fileName);
				done = true;
			}
			catch (Exception ex)
			{
				EventLog.Write(ex);
				m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"),
					m_application.GetResourceString("MSG_REPORT_ERROR"), MessageBoxIcon.Error);
			}
			finally
			{
				m_application.SetCursor(false);
			}

			if (done)
			{
				IShellWindow shell = (IShellWindow)m_application.GetWindow(WindowType.Shell, null);
				if (shell != null)
					shell.Start(fileName);
			}
		}

		#endregion

		#region General tab

		private void m_general_RequestFinder(object sender, EventArgs e)
		{
			ShowSnifferDialog();
		}

		private void m_general_ShowAssemblies(object sender, EventArgs e)
		{
			ShowAssembliesWindow();
		}

		/// <summary>
		/// Prices come from the Global Wine Stocks search, which can send its result to this
		/// window.
		/// </summary>
		private void m_general_RequestPrice(object sender, EventArgs e)
		{
			m_application.Run(CommandConstants.CM_GWS_WINDOW);
		}

		private void m_wine_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Name" || e.PropertyName == "Year")
			{
				SetCaption();
			}
			else if (e.PropertyName == "ManualManagement" || e.PropertyName == "Bottles" || e.PropertyName == "EvaluatePrice")
			{
				ShowManualManagement();
				ShowStatistics();
			}
			else if (e.PropertyName == "RackItems" || e.PropertyName == "RackItemWorkqueue")
			{
				m_rackViewer.DetermineControlHeight(true);
				ShowStatistics();
			}
			else if (e.PropertyName == "PurchaseWorkqueue")
			{
				m_salesViewer.DetermineControlSize();
				ShowStatistics();
			}
			else if (e.PropertyName == "NoteWorkqueue")
			{
				m_notes.RefreshChilds();
			}
			else if (e.PropertyName == "Image")
			{
				ShowPicture();
			}
		}

		#endregion

		#region Windows Form Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Detach();
				if (picWine.Image != null)
				{
					picWine.Image.Dispose();
					picWine.Image = null;
				}
				m_salesMenu.Dispose();
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.panCommandBars = new System.Windows.Forms.Panel();
			this.tabWine = new System.Windows.Forms.TabControl();
			this.tabGeneral = new System.Windows.Forms.TabPage();
			this.tabRack = new System.Windows.Forms.TabPage();
			this.tabSales = new System.Windows.Forms.TabPage();
			this.tabNotes = new System.Windows.Forms.TabPage();
			this.tabPicture = new System.Windows.Forms.TabPage();
			this.panRack = new System.Windows.Forms.Panel();
			this.chkManual = new System.Windows.Forms.CheckBox();
			this.lblBottles = new System.Windows.Forms.Label();
			this.txtBottles = new MibeTo.Controls.OCTextBox();
			this.lblNewSale = new System.Windows.Forms.Label();
			this.panSales = new System.Windows.Forms.Panel();
			this.lblStatsTitle = new System.Windows.Forms.Label();
			this.lblStats = new System.Windows.Forms.Label();
			this.picWine = new System.Windows.Forms.PictureBox();
			this.lnkImage = new System.Windows.Forms.LinkLabel();
			this.tabWine.SuspendLayout();
			this.tabRack.SuspendLayout();
			this.tabSales.SuspendLayout();
			this.tabPicture.SuspendLayout();
			this.SuspendLayout();
			// 
			// panCommandBars
			// 
			this.panCommandBars.BackColor = System.Drawing.Color.Gray;
			this.panCommandBars.Dock = System.Windows.Forms.DockStyle.Top;
			this.panCommandBars.Location = new System.Drawing.Point(0, 0);
			this.panCommandBars.Name = "panCommandBars";
			this.panCommandBars.Size = new System.Drawing.Size(472, 26);
			this.panCommandBars.TabIndex = 0;
			// 
			// tabWine
			// 
			this.tabWine.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tabWine.Controls.Add(this.tabGeneral);
			this.tabWine.Controls.Add(this.tabRack);
			this.tabWine.Controls.Add(this.tabSales);
			this.tabWine.Controls.Add(this.tabNotes);
			this.tabWine.Controls.Add(this.tabPicture);
			this.tabWine.Location = new System.Drawing.Point(4, 30);
			this.tabWine.Name = "tabWine";
			this.tabWine.SelectedIndex = 0;
			this.tabWine.Size = new System.Drawing.Size(464, 494);
			this.tabWine.TabIndex = 1;
			// 
			// tabGeneral
			// 
			this.tabGeneral.BackColor = System.Drawing.Color.WhiteSmoke;
			this.tabGeneral.Location = new System.Drawing.Point(4, 22);
			this.tabGeneral.Name = "tabGeneral";
			this.tabGeneral.Size = new System.Drawing.Size(456, 468);
			this.tabGeneral.TabIndex = 0;
			this.tabGeneral.Text = "Général";
			// 
			// tabRack
			// 
			this.tabRack.BackColor = System.Drawing.Color.WhiteSmoke;
			this.tabRack.Controls.Add(this.panRack);
			this.tabRack.Controls.Add(this.chkManual);
			this.tabRack.Controls.Add(this.lblBottles);
			this.tabRack.Controls.Add(this.txtBottles);
			this.tabRack.Location = new System.Drawing.Point(4, 22);
			this.tabRack.Name = "tabRack";
			this.tabRack.Size = new System.Drawing.Size(456, 468);
			this.tabRack.TabIndex = 1;
			this.tabRack.Text = "Casiers";
			// 
			// panRack
			// 
			this.panRack.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panRack.AutoScroll = true;
			this.panRack.BackColor = System.Drawing.Color.White;
			this.panRack.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panRack.Location = new System.Drawing.Point(8, 8);
			this.panRack.Name = "panRack";
			this.panRack.Size = new System.Drawing.Size(440, 412);
			this.panRack.TabIndex = 0;
			// 
			// chkManual
			// 
			this.chkManual.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.chkManual.Location = new System.Drawing.Point(8, 432);
			this.chkManual.Name = "chkManual";
			this.chkManual.Size = new System.Drawing.Size(232, 24);
			this.chkManual.TabIndex = 1;
			this.chkManual.Text = "Gestion manuelle";
			this.chkManual.Click += new System.EventHandler(this.chkManual_Click);
			// 
			// lblBottles
			// 
			this.lblBottles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.lblBottles.Location = new System.Drawing.Point(256, 432);
			this.lblBottles.Name = "lblBottles";
			this.lblBottles.Size = new System.Drawing.Size(120, 23);
			this.lblBottles.TabIndex = 2;
			this.lblBottles.Text = "Bouteilles";
			this.lblBottles.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtBottles
			// 
			this.txtBottles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.txtBottles.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtBottles.Location = new System.Drawing.Point(384, 433);
			this.txtBottles.MaxLength = 5;
			this.txtBottles.Name = "txtBottles";
			this.txtBottles.Size = new System.Drawing.Size(64, 21);
			this.txtBottles.TabIndex = 3;
			this.txtBottles.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtBottles.Leave += new System.EventHandler(this.txtBottles_Leave);
			// 
			// tabSales
			// 
			this.tabSales.BackColor = System.Drawing.Color.WhiteSmoke;
			this.tabSales.Controls.Add(this.lblNewSale);
			this.tabSales.Controls.Add(this.panSales);
			this.tabSales.Controls.Add(this.lblStatsTitle);
			this.tabSales.Controls.Add(this.lblStats);
			this.tabSales.Location = new System.Drawing.Point(4, 22);
			this.tabSales.Name = "tabSales";
			this.tabSales.Size = new System.Drawing.Size(456, 468);
			this.tabSales.TabIndex = 2;
			this.tabSales.Text = "Achats";
			// 
			// lblNewSale
			// 
			this.lblNewSale.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblNewSale.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblNewSale.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblNewSale.Location = new System.Drawing.Point(4, 4);
			this.lblNewSale.Name = "lblNewSale";
			this.lblNewSale.Size = new System.Drawing.Size(448, 23);
			this.lblNewSale.TabIndex = 0;
			this.lblNewSale.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblNewSale.Click += new System.EventHandler(this.lblNewSale_Click);
			// 
			// panSales
			// 
			this.panSales.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panSales.AutoScroll = true;
			this.panSales.Location = new System.Drawing.Point(8, 36);
			this.panSales.Name = "panSales";
			this.panSales.Size = new System.Drawing.Size(440, 300);
			this.panSales.TabIndex = 1;
			// 
			// lblStatsTitle
			// 
			this.lblStatsTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblStatsTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblStatsTitle.ForeColor = System.Drawing.Color.Gray;
			this.lblStatsTitle.Location = new System.Drawing.Point(8, 344);
			this.lblStatsTitle.Name = "lblStatsTitle";
			this.lblStatsTitle.Size = new System.Drawing.Size(280, 20);
			this.lblStatsTitle.TabIndex = 2;
			this.lblStatsTitle.Text = "Statistiques";
			// 
			// lblStats
			// 
			this.lblStats.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblStats.Location = new System.Drawing.Point(8, 366);
			this.lblStats.Name = "lblStats";
			this.lblStats.Size = new System.Drawing.Size(440, 96);
			this.lblStats.TabIndex = 3;
			// 
			// tabNotes
			// 
			this.tabNotes.BackColor = System.Drawing.Color.WhiteSmoke;
			this.tabNotes.Location = new System.Drawing.Point(4, 22);
			this.tabNotes.Name = "tabNotes";
			this.tabNotes.Size = new System.Drawing.Size(456, 468);
			this.tabNotes.TabIndex = 3;
			this.tabNotes.Text = "Notes";
			// 
			// tabPicture
			// 
			this.tabPicture.BackColor = System.Drawing.Color.WhiteSmoke;
			this.tabPicture.Controls.Add(this.picWine);
			this.tabPicture.Controls.Add(this.lnkImage);
			this.tabPicture.Location = new System.Drawing.Point(4, 22);
			this.tabPicture.Name = "tabPicture";
			this.tabPicture.Size = new System.Drawing.Size(456, 468);
			this.tabPicture.TabIndex = 4;
			this.tabPicture.Text = "Image";
			// 
			// picWine
			// 
			this.picWine.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.picWine.BackColor = System.Drawing.Color.White;
			this.picWine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picWine.Location = new System.Drawing.Point(8, 8);
			this.picWine.Name = "picWine";
			this.picWine.Size = new System.Drawing.Size(440, 420);
			this.picWine.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.picWine.TabIndex = 0;
			this.picWine.TabStop = false;
			// 
			// lnkImage
			// 
			this.lnkImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lnkImage.Location = new System.Drawing.Point(8, 436);
			this.lnkImage.Name = "lnkImage";
			this.lnkImage.Size = new System.Drawing.Size(280, 23);
			this.lnkImage.TabIndex = 1;
			this.lnkImage.TabStop = true;
			this.lnkImage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lnkImage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkImage_LinkClicked);
			// 
			// WineWindow1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(472, 528);
			this.Controls.Add(this.tabWine);
			this.Controls.Add(this.panCommandBars);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.MinimumSize = new System.Drawing.Size(480, 560);
			this.Name = "WineWindow1";
			this.ShowInTaskbar = false;
			this.Text = "Vin";
			this.tabWine.ResumeLayout(false);
			this.tabRack.ResumeLayout(false);
			this.tabSales.ResumeLayout(false);
			this.tabPicture.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
