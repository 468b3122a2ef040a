/*
 * Runs a wine-stock search window: the user enters a name, an optional year and a currency, and
 * the results appear as a three-column grid of wine controls with a context menu on each. Search
 * puts a query on the shared wrapper and runs it asynchronously. The wrapper's begin and end
 * events switch the busy state and hand the result to CreateQueryControls on the form's thread,
 * which lays out the controls and starts a background image downloader. The detail and import menu
 * actions run a second, synchronous query by wine id on the same wrapper, which replaces its
 * Query. Closing the form cancels the latest downloader, saves the chosen currency and
 * unsubscribes from the wrapper.
 */
using System;
using System.IO;
using System.Drawing;
using Image = System.Drawing.Image;
using System.Collections;
using System.Windows.Forms;
using MibeTo.Framework.Core;
using MibeTo.Application.UI;
using MibeTo.Application.Component;
using MibeTo.Controls;
using MibeTo.Controls.Helper;

namespace MibeTo.Application 
{
	public class GWSResult : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set to a new instance for each non-empty result set in CreateQueryControls and null
		/// until the first one, so OnClosed cancels only the most recent downloader.
		/// </summary>
		private GWSDownloader downloader;
		/// <summary>
		/// Busy animation added to the form in the constructor at a fixed position and run while a
		/// search is pending.
		/// </summary>
		private Flash animator = new Flash();
		private System.Windows.Forms.Label lblTitle;
		private MibeTo.Controls.OCTextBox ocName;
		private System.Windows.Forms.Panel panelTop;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private MibeTo.Controls.OCTextBox ocYear;
		private MibeTo.Controls.OCButton search;
		private System.Windows.Forms.CheckBox showImagesOnly;
		private MibeTo.Controls.OCButton ocClose;
		private System.Windows.Forms.Label yearLabel;
		private System.Windows.Forms.Label nameLabel;
		/// <summary>
		/// Holds the current query; searches and menu actions both overwrite its Query, so
		/// wrapper.Query.Wines always reflects the last query built.
		/// </summary>
		private GWSWrapper wrapper;
		private IApplication application;
		private System.Windows.Forms.Label currencyLbl;
		private MibeTo.Controls.OCComboBox ocCurrency;
		private System.Windows.Forms.ContextMenu wineMenu;
		private System.Windows.Forms.Label resultsLbl;
		private System.Windows.Forms.Panel panel;
		private System.Windows.Forms.Label paramsLbl;
		private System.Windows.Forms.MenuItem wineInfoMenu;
		private System.Windows.Forms.MenuItem importWineMenu;
		private System.Windows.Forms.MenuItem copyMenu;
		private System.Windows.Forms.MenuItem saveToFileMenu;
		private System.Windows.Forms.MenuItem sendToMenu;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Initializes a new instance of GWSResult.
		/// </summary>
		public GWSResult(IApplication application, GWSWrapper wrapper)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Both arguments are required; a null throws after the designer controls already
			// exist.
			if (application == null)
			{
				throw new ArgumentNullException("application");
			}
			if (wrapper == null)
			{
				throw new ArgumentNullException("wrapper");
			}
			this.wrapper = wrapper;
			this.application = application;

			// These subscriptions are removed in OnClosed; while subscribed, the wrapper's
			// delegates keep a reference to this form.
			this.wrapper.BeginExecuteQuery += new System.EventHandler(this.OnBeginExecuteQuery);
			this.wrapper.EndExecuteQuery += new GWSAsyncEventHandler(this.OnEndExecuteQuery);

			// Each SetInfoButton call shifts the label 8 pixels right to make room for the icon,
			// so it must run only once per label.
			SetInfoButton(nameLabel, application.GetResourceString("GWS_WINE_TOOLTIP_TITLE"), application.GetResourceString("GWS_WINE_TOOLTIP"));
			SetInfoButton(yearLabel, application.GetResourceString("GWS_WINE_TOOLTIP_TITLE"), application.GetResourceString("GWS_YEAR_TOOLTIP"));

			ocClose.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.close.gif");
			search.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.Wine.viewrack.gif");
			search.Text = application.GetResourceString("BTN_SEARCH");
			ocClose.Text = application.GetResourceString("BTN_CLOSE");
			nameLabel.Text = application.GetResourceString("GWS_WINE");
			yearLabel.Text = application.GetResourceString("GWS_YEAR");
			showImagesOnly.Text = application.GetResourceString("GWS_FILTER");
			lblTitle.Text = application.GetResourceString("GWS_MAIN_DESC");
			this.Text = application.GetResourceString("GWS_MAIN_TITLE");
			resultsLbl.Text = application.GetResourceString("GWS_DEFAULT_RESULT");
			paramsLbl.Text = application.GetResourceString("GWS_SEARCH_PARAMS");
			currencyLbl.Text = application.GetResourceString("GWSCurrency");
			// Items are added in EUR, USD, CAD order, and indexes 0, 1 and 2 must match both the
			// saved-setting mapping below and the Currency property.
			ocCurrency.Items.Add(application.GetResourceString("GWSCurrencyEUR"));
			ocCurrency.Items.Add(application.GetResourceString("GWSCurrencyUSD"));
			ocCurrency.Items.Add(application.GetResourceString("GWSCurrencyCAD"));
			// Only "USD" and "CAD" are recognised; any other or missing value selects EUR.
			// OnClosed writes back Currency.ToString(), which gives the enum member name, so the
			// text matches these comparisons.
			string currency = application.AppSettings["gws"]["currency"];
			if (currency == "USD") {
				ocCurrency.SelectedIndex = 1;
			} else if (currency == "CAD") {
				ocCurrency.SelectedIndex = 2;
			} else {
				ocCurrency.SelectedIndex = 0;
			}			
			// Copied after this.Text has been localized, so the header shows the translated title.
			this.label1.Text = this.Text;
			ApplicationHelper.SetIcon(this);
			animator.Location = new Point(250, 280);
			animator.Visible = false;
			this.Controls.Add(animator);
			animator.BringToFront();
			System.Drawing.Image finalImage;
			// The resource name contains the integer value of AnimationType.Search, not its name;
			// if no image is found, the animator is left without one.
			finalImage = GetImage("MibeTo.Application.Resources.Animation." + Convert.ToInt32(AnimationType.Search).ToString() + ".gif");
			if (finalImage != null)
			{
				animator.SetImage(finalImage, null);
			}

			// Adds three one-pixel lines across the full form width: at the results label, just
			// below the results panel and at the parameters label. Each is brought to front so it
			// draws over the other controls.
			OCLine line = new OCLine();
			line.Location = new Point(0, resultsLbl.Top);
			line.Size = new Size(this.Width, 1);
			line.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left |  AnchorStyles.Right;
			this.Controls.Add(line);
			line.BringToFront();
			line = new OCLine();
			line.Location = new Point(0, panel.Bottom + 4);
			line.Size = new Size(this.Width, 1);
			line.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left |  AnchorStyles.Right;
			this.Controls.Add(line);
			line.BringToFront();
			line = new OCLine();
			line.Location = new Point(0, paramsLbl.Top);
			line.Size = new Size(this.Width, 1);
			line.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left |  AnchorStyles.Right;
			this.Controls.Add(line);
			line.BringToFront();

			// Runs last because it needs the designer-created wineMenu and the localized strings.
			BuildContextMenu();
		}

		#region Properties

		/// <summary>
		/// Reverses the index mapping set up in the constructor; every index other than 1 or 2,
		/// including -1 for no selection, gives EUR.
		/// </summary>
		private GWSCurrencyType Currency
		{
			get 
			{
				if (ocCurrency.SelectedIndex == 1) {
					return GWSCurrencyType.USD;
				} else if (ocCurrency.SelectedIndex == 2) {
					return GWSCurrencyType.CAD;
				} else {
					return GWSCurrencyType.EUR;
				}
			}
		}

		#endregion
		#region Methods

		/// <summary>
		/// Used by the constructor for the animation frame; the caller checks the result for null.
		/// </summary>
		internal Image GetImage(string name)
		{
			return RessourceHelper.GetImage(name);
		}

		/// <summary>
		/// Cancels downloads, persists the currency and detaches from the wrapper before the base
		/// class handles the close.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			if (downloader != null)
			{
				downloader.Cancel();
			}
			application.AppSettings["gws"]["currency"] = Currency.ToString();
			
			this.wrapper.BeginExecuteQuery -= new System.EventHandler(this.OnBeginExecuteQuery);
			this.wrapper.EndExecuteQuery -= new GWSAsyncEventHandler(this.OnEndExecuteQuery);

			base.OnClosed (e);
		}

		/// <summary>
		/// Converts the screen mouse position to the control's coordinates so the menu opens at the
		/// cursor. The image actions are enabled only when the wine has an image and a local path,
		/// and the send-to submenu is rebuilt each time so it lists the wine windows open now.
		/// Import needs an active cellar because OnImportWineClick creates its item there.
		/// </summary>
		private void ShowMenu(GWSWineControl ctl)
		{
			Point location;
			GWSWine wine;

			if (ctl == null)
				return;

			wine = ctl.Wine;
			location = new Point(MousePosition.X, MousePosition.Y);
			location = ctl.PointToClient(location);

			if (wine.HasImage && wine.LocalPath != null)
			{
				copyMenu.Enabled = true;
				saveToFileMenu.Enabled = true;
				sendToMenu.Enabled = true;
				BuildWineWindows(sendToMenu);
			}
			else 
			{
				copyMenu.Enabled = false;
				saveToFileMenu.Enabled = false;
				sendToMenu.Enabled = false;
			}

			if (application.ActiveCellar == null) {
				importWineMenu.Enabled = false;
			} else {
				importWineMenu.Enabled = true;
			}

			wineMenu.Show(ctl, location);
		}

		private void BuildWineWindows(System.Windows.Forms.MenuItem parent)
		{
			WindowsCollection wins;
			WindowMenuItem menuItem;
			System.Windows.Forms.MenuItem emptyItem;

			// Old entries are cleared so windows closed since the last menu no longer appear.
			parent.MenuItems.Clear();
			parent.Visible = false;
			parent.Visible = true;
			wins = application.Windows.GetWindows(WindowType.Wine);

			for (int i=0; i < wins.Count ; i++)
			{
				menuItem = new WindowMenuItem((IWineWindow)wins[i]);
				menuItem.Click += new EventHandler(this.OnWineClick);
				parent.MenuItems.Add(menuItem);
			}

			// A disabled placeholder keeps the submenu from opening empty when no wine window is
			// open.
			if (parent.MenuItems.Count == 0)
			{
				emptyItem = new System.Windows.Forms.MenuItem(application.GetResourceString("GWS_MSG_WINE_WIN"));
				emptyItem.Enabled = false;
				parent.MenuItems.Add(emptyItem);
			}
		}

		/// <summary>
		/// The icon goes 3 pixels left of the label's original x and 5 pixels lower; the label then
		/// moves 8 pixels right. Example: a label at (8,136) gives an icon at (5,141) and moves the
		/// label to x=16. The label must already have a parent, because the button is added to it.
		/// </summary>
		private void SetInfoButton(System.Windows.Forms.Control parent, string caption, string text)
		{
			AdminButton button;
			OCToolTip toolTip = null;

			button = new AdminButton(null, RessourceHelper.GetImage("MibeTo.Application.Resources.info.gif"), ObjectType.None);
			button.Size = new Size(11, 11);
			button.Location = new Point(parent.Location.X - 3, parent.Location.Y + 5);
			parent.Left += 8;
			parent.Parent.Controls.Add(button);
			toolTip = new OCToolTip(caption, text, null);
			ToolTipHelper.Set(button, toolTip);
			button.BringToFront();
		}

		/// <summary>
		/// Removes index 0 until the panel is empty, calling Clear on each control first; the cast
		/// expects the panel to hold only wine controls.
		/// </summary>
		private void ClearPanelControls()
		{
			while (panel.Controls.Count > 0)
			{
				((GWSWineControl)panel.Controls[0]).Clear();
				panel.Controls.RemoveAt(0);
			}
		}

		#endregion
		#region GWS Events

		/// <summary>
		/// Runs on the form's thread through BeginInvoke. When Utility.HandleGWSResponse returns
		/// true, no results are built and only the busy state is ended. The label uses the singular
		/// text for 0 or 1 wines and the plural text for 2 or more.
		/// </summary>
		private void CreateQueryControls(object sender, EventArgs args)
		{
			GWSResponseType response;
			ArrayList wines;
			GWSWine wine;
			GWSWineControl ctl;
			int x = 0;
			int y = 0;

			response = wrapper.LastResponse;

			if (Utility.HandleGWSResponse(application, response)) {
				SetSearchStatus(false);
				return;
			}

			wines = wrapper.Query.Wines;
			if (wines.Count < 2)
			{
				resultsLbl.Text = application.GetResourceString("GWS_DEFAULT_RESULT") + " " + Utility.Format(application.GetResourceString("GWS_RESULT"), wines.Count.ToString());
			}
			else 
			{
				resultsLbl.Text = application.GetResourceString("GWS_DEFAULT_RESULT") + " " + Utility.Format(application.GetResourceString("GWS_RESULTS"), wines.Count.ToString());
			}

			// With no wines, no downloader is created, so the field keeps any earlier one.
			if (wines.Count ==0)
			{
				SetSearchStatus(false);
				return;
			}
			// Every wine is queued on this downloader, which writes to the temp folder, before
			// Start is called.
			downloader = new GWSDownloader(Path.GetTempPath());
			x = 0;
			y = 0;
			for (int i=0; i < wines.Count ; i++)
			{
				wine = (GWSWine)wines[i];
				downloader.Add(wine);

				ctl = new GWSWineControl(wine);
				// Places item i at column i%3 and row i/3, assuming every control has the same
				// size. With width w and height h: i=1 gives (w+4,0), i=3 gives (0,h+4) and i=4
				// gives (w+4,h+4).
				if (i > 0) 
				{
					if ((i%3) == 0)
					{
						x = 0;
						y = y + ctl.Size.Height + 4;
					}
					else
					{
						x = x + ctl.Size.Width + 4;
					}
				}
				ctl.Location = new Point(x, y);
				ctl.MouseDown += new MouseEventHandler(this.OnCtlClick2);
				panel.Controls.Add(ctl);
			}

			// Downloading starts only after every control exists; the image filter is applied to
			// the new grid before the busy state ends.
			downloader.Start();
			if (showImagesOnly.Checked) 
			{
				Sort(true);
			}
			SetSearchStatus(false);
		}

		private void OnBeginExecuteQuery(object sender, EventArgs e )
		{
			this.SetSearchStatus(true);
		}

		/// <summary>
		/// BeginInvoke queues CreateQueryControls on the thread that owns the form, so the controls
		/// are created there whatever thread raises this event.
		/// </summary>
		private void OnEndExecuteQuery(object sender, GWSAsyncEventArgs pea)
		{
			BeginInvoke(new EventHandler(this.CreateQueryControls));
		}

		#endregion
		#region Widget's Events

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


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(GWSResult));
			this.lblTitle = new System.Windows.Forms.Label();
			this.ocName = new MibeTo.Controls.OCTextBox();
			this.panelTop = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.ocYear = new MibeTo.Controls.OCTextBox();
			this.search = new MibeTo.Controls.OCButton();
			this.showImagesOnly = new System.Windows.Forms.CheckBox();
			this.ocClose = new MibeTo.Controls.OCButton();
			this.yearLabel = new System.Windows.Forms.Label();
			this.nameLabel = new System.Windows.Forms.Label();
			this.ocCurrency = new MibeTo.Controls.OCComboBox();
			this.currencyLbl = new System.Windows.Forms.Label();
			this.wineMenu = new System.Windows.Forms.ContextMenu();
			this.paramsLbl = new System.Windows.Forms.Label();
			this.resultsLbl = new System.Windows.Forms.Label();
			this.panel = new System.Windows.Forms.Panel();
			this.panelTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.lblTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTitle.Location = new System.Drawing.Point(0, 64);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(648, 48);
			this.lblTitle.TabIndex = 8;
			this.lblTitle.Text = "#Le service de recherche Global Wine Stocks vous permet d\'importer des centraines" +
				" de milliers de fiches et étiquettes de vins. Cliquez sur les résultats pour fai" +
				"re apparaitre les options d\'importations.";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ocName
			// 
			this.ocName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ocName.DetectUrl = false;
			this.ocName.Location = new System.Drawing.Point(120, 136);
			this.ocName.Name = "ocName";
			this.ocName.Size = new System.Drawing.Size(440, 21);
			this.ocName.TabIndex = 5;
			this.ocName.Text = "";
			this.ocName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnPreFilterSearch);
			// 
			// panelTop
			// 
			this.panelTop.BackColor = System.Drawing.Color.Gray;
			this.panelTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelTop.Controls.Add(this.label1);
			this.panelTop.Controls.Add(this.pictureBox1);
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(650, 64);
			this.panelTop.TabIndex = 6;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Trebuchet MS", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(72, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(480, 48);
			this.label1.TabIndex = 1;
			this.label1.Text = "# Service de recherche Global Wine Stocks";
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
			// ocYear
			// 
			this.ocYear.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ocYear.DetectUrl = false;
			this.ocYear.Location = new System.Drawing.Point(120, 168);
			this.ocYear.Name = "ocYear";
			this.ocYear.Size = new System.Drawing.Size(56, 21);
			this.ocYear.TabIndex = 7;
			this.ocYear.Text = "";
			this.ocYear.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnPreFilterSearch);
			// 
			// search
			// 
			this.search.BackColor = System.Drawing.Color.Transparent;
			this.search.Cursor = System.Windows.Forms.Cursors.Hand;
			this.search.DialogResult = System.Windows.Forms.DialogResult.None;
			this.search.Image = null;
			this.search.Location = new System.Drawing.Point(456, 168);
			this.search.Name = "search";
			this.search.Size = new System.Drawing.Size(104, 24);
			this.search.TabIndex = 10;
			this.search.Text = "#rechercher";
			this.search.Click += new System.EventHandler(this.OnSearch);
			// 
			// showImagesOnly
			// 
			this.showImagesOnly.Location = new System.Drawing.Point(8, 504);
			this.showImagesOnly.Name = "showImagesOnly";
			this.showImagesOnly.Size = new System.Drawing.Size(488, 24);
			this.showImagesOnly.TabIndex = 12;
			this.showImagesOnly.Text = "#Afficher seulement les vins ayant une étiquette";
			this.showImagesOnly.CheckedChanged += new System.EventHandler(this.OnPrefClick);
			// 
			// ocClose
			// 
			this.ocClose.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.ocClose.BackColor = System.Drawing.Color.Transparent;
			this.ocClose.Cursor = System.Windows.Forms.Cursors.Hand;
			this.ocClose.DialogResult = System.Windows.Forms.DialogResult.None;
			this.ocClose.Image = null;
			this.ocClose.Location = new System.Drawing.Point(544, 504);
			this.ocClose.Name = "ocClose";
			this.ocClose.Size = new System.Drawing.Size(96, 24);
			this.ocClose.TabIndex = 13;
			this.ocClose.Text = "#fermer";
			this.ocClose.Click += new System.EventHandler(this.OnCloseClick);
			// 
			// yearLabel
			// 
			this.yearLabel.Location = new System.Drawing.Point(8, 168);
			this.yearLabel.Name = "yearLabel";
			this.yearLabel.Size = new System.Drawing.Size(96, 23);
			this.yearLabel.TabIndex = 14;
			this.yearLabel.Text = "#year";
			this.yearLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nameLabel
			// 
			this.nameLabel.Location = new System.Drawing.Point(8, 136);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(96, 23);
			this.nameLabel.TabIndex = 15;
			this.nameLabel.Text = "#name";
			this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ocCurrency
			// 
			this.ocCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ocCurrency.Location = new System.Drawing.Point(264, 168);
			this.ocCurrency.Name = "ocCurrency";
			this.ocCurrency.Size = new System.Drawing.Size(144, 21);
			this.ocCurrency.TabIndex = 8;
			// 
			// currencyLbl
			// 
			this.currencyLbl.Location = new System.Drawing.Point(184, 168);
			this.currencyLbl.Name = "currencyLbl";
			this.currencyLbl.Size = new System.Drawing.Size(80, 23);
			this.currencyLbl.TabIndex = 20;
			this.currencyLbl.Text = "#devise";
			this.currencyLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// paramsLbl
			// 
			this.paramsLbl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.paramsLbl.ForeColor = System.Drawing.Color.Gray;
			this.paramsLbl.Location = new System.Drawing.Point(8, 110);
			this.paramsLbl.Name = "paramsLbl";
			this.paramsLbl.Size = new System.Drawing.Size(528, 23);
			this.paramsLbl.TabIndex = 21;
			this.paramsLbl.Text = "#Paramètres de recherche";
			this.paramsLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// resultsLbl
			// 
			this.resultsLbl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.resultsLbl.ForeColor = System.Drawing.Color.Gray;
			this.resultsLbl.Location = new System.Drawing.Point(8, 200);
			this.resultsLbl.Name = "resultsLbl";
			this.resultsLbl.Size = new System.Drawing.Size(624, 23);
			this.resultsLbl.TabIndex = 22;
			this.resultsLbl.Text = "Résultats de la recherche";
			this.resultsLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panel
			// 
			this.panel.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.panel.AutoScroll = true;
			this.panel.Location = new System.Drawing.Point(8, 224);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(634, 260);
			this.panel.TabIndex = 23;
			// 
			// GWSResult
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(650, 533);
			this.Controls.Add(this.panel);
			this.Controls.Add(this.resultsLbl);
			this.Controls.Add(this.paramsLbl);
			this.Controls.Add(this.ocCurrency);
			this.Controls.Add(this.currencyLbl);
			this.Controls.Add(this.ocYear);
			this.Controls.Add(this.ocName);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.yearLabel);
			this.Controls.Add(this.ocClose);
			this.Controls.Add(this.showImagesOnly);
			this.Controls.Add(this.search);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.panelTop);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "GWSResult";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "$GlobalWineStocks";
			this.panelTop.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void OnSearch(object sender, EventArgs e)
		{
			Search();
		}

		/// <summary>
		/// A blank or whitespace-only name focuses the field and sends no query. The year falls
		/// back to 9999 through Utility.TryParse, the same value the menu actions pass when a
		/// wine's year is 0. The null last argument, unlike the wine id in the menu actions, builds
		/// a search by name.
		/// </summary>
		private void Search()
		{
			ushort year;

			if (ocName.Text.Trim() == String.Empty) {
				ocName.SelectAll();
				ocName.Focus();
				return;
			}

			year = Utility.TryParse(ocYear.Text, (ushort)9999);

			wrapper.Query = GWSSimpleQueryBuilder.Build(wrapper, ocName.Text, year, Currency, null);
			wrapper.ExecuteQueryAsync();
		}

		/// <summary>
		/// Searching clears the previous results and starts the animation. DoEvents lets the form
		/// repaint before the query work continues.
		/// </summary>
		private void SetSearchStatus(bool searching)
		{
			if (searching)
			{
				this.Cursor = Cursors.WaitCursor;
				showImagesOnly.Enabled = false;
				search.Enabled = false;
				ClearPanelControls();
				animator.Visible = true;
				animator.AnimateInfinite();
				System.Windows.Forms.Application.DoEvents();
			}
			else
			{
				showImagesOnly.Enabled = true;
				search.Enabled = true;
				animator.StopAnimate();
				this.Cursor = Cursors.Default;
				System.Windows.Forms.Application.DoEvents();
			}
		}

		private void OnPrefClick(object sender, System.EventArgs e)
		{
			Sort(showImagesOnly.Checked);
		}

		/// <summary>
		/// Scroll is reset to the origin first, because child locations in an auto-scrolling panel
		/// are offset by the current scroll position. The os counter advances only for visible
		/// controls, so hidden ones leave no gap. Example: with the filter on and only items 0 and
		/// 2 having images, item 0 goes to (0,0), item 1 is hidden and item 2 goes to (w+4,0).
		/// </summary>
		private void Sort(bool showOnlyImages)
		{
			int x = 0;
			int y = 0;
			int os = 0;
			GWSWineControl ctl;

			panel.AutoScrollPosition = new Point(0, 0);
			for (int i = 0; i < panel.Controls.Count; i++)
			{
				ctl = panel.Controls[i] as GWSWineControl;
				if (showOnlyImages && ctl.Wine.HasImage)
				{
					ctl.Visible = true;
				}
				else if (false == showOnlyImages)
				{
					ctl.Visible = true;
				}
				else
				{
					ctl.Visible = false;
					continue;
				}
				if (os > 0) 
				{
					if ((os%3) == 0)
					{
						x = 0;
						y = y + ctl.Size.Height + 4;
					}
					else
					{
						x = x + ctl.Size.Width + 4;
					}
				}
				ctl.Location = new Point(x, y);
				os++;
			}
		}

		private void OnCloseClick(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void OnCtlClick2(object sender, MouseEventArgs e)
		{
			ShowMenu((GWSWineControl)sender);
		}

		/// <summary>
		/// Enter in the name or year box runs the search; Handled stops further processing of the
		/// key.
		/// </summary>
		private void OnPreFilterSearch(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				Search();
				e.Handled = true;
			}
		}
		
		#endregion
		#region Context Menu

		/// <summary>
		/// A "-" caption makes a separator. sendToMenu gets no click handler of its own, because
		/// its child items are wired in BuildWineWindows.
		/// </summary>
		private void BuildContextMenu()
		{
			wineInfoMenu = new System.Windows.Forms.MenuItem(application.GetResourceString("GWS_MENU_DETAIL"));
			importWineMenu = new System.Windows.Forms.MenuItem(application.GetResourceString("GWS_MENU_IMPORT"));
			copyMenu = new System.Windows.Forms.MenuItem(application.GetResourceString("GWS_MENU_COPY"));
			saveToFileMenu = new System.Windows.Forms.MenuItem(application.GetResourceString("GWS_MENU_SAVE"));
			sendToMenu = new System.Windows.Forms.MenuItem(application.GetResourceString("GWS_MENU_SEND_TO"));
			wineMenu.MenuItems.Add(wineInfoMenu);
			wineMenu.MenuItems.Add(new System.Windows.Forms.MenuItem("-"));
			wineMenu.MenuItems.Add(importWineMenu);
			wineMenu.MenuItems.Add(new System.Windows.Forms.MenuItem("-"));
			wineMenu.MenuItems.Add(copyMenu);
			wineMenu.MenuItems.Add(saveToFileMenu);
			wineMenu.MenuItems.Add(sendToMenu);

			wineInfoMenu.Click += new EventHandler(this.OnWineShowDetailClick);
			importWineMenu.Click += new EventHandler(this.OnImportWineClick);
			copyMenu.Click += new EventHandler(this.OnCopyImageClick);
			saveToFileMenu.Click += new EventHandler(this.OnSaveToFileMenuClick);
		}

		/// <summary>
		/// Runs a synchronous query by the wine's id, mapping year 0 to 9999, and uses the first
		/// wine returned. It creates a new wine in the active cellar, opens its window, fills it
		/// with ToMibeTo and sets the image from LocalPathEx when there is one. Any response other
		/// than AvailableWineResult, or an empty list, shows the import error. The grid keeps its
		/// own wine objects even though wrapper.Query is replaced.
		/// </summary>
		private void OnImportWineClick(object sender, System.EventArgs e)
		{
			GWSWineControl ctl;
			GWSResponseType response;
			ArrayList wines;
			GWSWine wine;
			Wine cellarWine;
			IWineWindow win;
			ushort year;

			this.Cursor = Cursors.WaitCursor;
			System.Windows.Forms.Application.DoEvents();
			// SourceControl is the wine control the menu was last shown on by ShowMenu.
			ctl = (GWSWineControl)wineMenu.SourceControl;
			year = ctl.Wine.Year;
			if (year == 0) year = 9999;
			wrapper.Query = GWSSimpleQueryBuilder.Build(wrapper, ctl.Wine.Name, year, Currency, ctl.Wine.Id);

			response = wrapper.ExecuteQuery();
			if (response == GWSResponseType.AvailableWineResult)
			{
				wines = wrapper.Query.Wines;
				if (wines.Count > 0)
				{
					wine = (GWSWine)wines[0];
					cellarWine = (Wine)application.ActiveCellar.CreateItem(ObjectType.Wine);
					cellarWine.Notation = Utility.GetWineNotation(application);
					win = (IWineWindow)application.GetWindow(WindowType.Wine, cellarWine);
					win.Show();
					wine.ToMibeTo(cellarWine);
					if (wine.HasImage && wine.LocalPathEx != null)
					{
						win.SetWineImage(wine.LocalPathEx);
					}
				}
				else
				{
					ShowImportError();
				}
			}
			else
			{
				ShowImportError();
			}
			this.Cursor = Cursors.Default;
			System.Windows.Forms.Application.DoEvents();
		}
		
		/// <summary>
		/// Loads the downloaded image file and places it on the clipboard; with no local path, a
		/// warning is shown instead.
		/// </summary>
		private void OnCopyImageClick(object sender, System.EventArgs e)
		{
			GWSWineControl ctl;

			ctl = (GWSWineControl)wineMenu.SourceControl;
			if (ctl.Wine.LocalPath == null)
			{
				application.ShowMessage("MibeTo", application.GetResourceString("GWS_MSG_FILE_NOT_FOUND"), MessageBoxIcon.Warning, MessageBoxButtons.OK);
				return;
			}
			System.Windows.Forms.Clipboard.SetDataObject(Image.FromFile(ctl.Wine.LocalPath));
		}
		
		/// <summary>
		/// Copies the downloaded file to the chosen path and overwrites any existing file; the
		/// dialog offers only the .jpg filter.
		/// </summary>
		private void OnSaveToFileMenuClick(object sender, System.EventArgs e)
		{
			GWSWineControl ctl;

			ctl = (GWSWineControl)wineMenu.SourceControl;
			if (ctl.Wine.LocalPath == null)
			{
				application.ShowMessage("MibeTo", application.GetResourceString("GWS_MSG_FILE_NOT_FOUND"), MessageBoxIcon.Warning, MessageBoxButtons.OK);
				return;
			}
			using(SaveFileDialog saveFileDialog = new SaveFileDialog()) 
			{
				saveFileDialog.Filter = "Fichier JPG (*.jpg)|*.jpg";
				if (saveFileDialog.ShowDialog() == DialogResult.OK) 
				{
					File.Copy(ctl.Wine.LocalPath, saveFileDialog.FileName, true);
				}
			}
		}

		/// <summary>
		/// Each item built by BuildWineWindows carries its target window. The downloaded image is
		/// set there and that window switches to its picture tab.
		/// </summary>
		private void OnWineClick(object sender, EventArgs e)
		{
			GWSWineControl ctl;
			WindowMenuItem item;
			IWineWindow win;

			ctl = (GWSWineControl)wineMenu.SourceControl;
			item = ((WindowMenuItem)sender);
			win = (IWineWindow)item.Window;
			win.SetWineImage(ctl.Wine.LocalPath);
			win.TabPage = TabPageType.Picture;
		}

		/// <summary>
		/// Uses the same id-based query and failure handling as import, then shows the wine in a
		/// modal info dialog that is disposed when it closes.
		/// </summary>
		private void OnWineShowDetailClick(object sender, EventArgs e)
		{
			GWSWineControl ctl;
			GWSResponseType response;
			ArrayList wines;
			GWSWine wine;
			ushort year;

			this.Cursor = Cursors.WaitCursor;
			System.Windows.Forms.Application.DoEvents();
			ctl = (GWSWineControl)wineMenu.SourceControl;
			year = ctl.Wine.Year;
			if (year == 0) year = 9999;
			wrapper.Query = GWSSimpleQueryBuilder.Build(wrapper, ctl.Wine.Name, year, Currency, ctl.Wine.Id);

			response = wrapper.ExecuteQuery();
			if (response == GWSResponseType.AvailableWineResult)
			{
				wines = wrapper.Query.Wines;
				if (wines.Count > 0)
				{
					wine = (GWSWine)wines[0];
					using (GWSWineInfo winfo = new GWSWineInfo(application, wine))
					{
						winfo.ShowDialog();
					}
				}
				else
				{
					ShowImportError();
				}
			}
			else
			{
				ShowImportError();
			}
			this.Cursor = Cursors.Default;
			System.Windows.Forms.Application.DoEvents();
		}


		/// <summary>
		/// Shared failure message for both the detail and the import actions.
		/// </summary>
		private void ShowImportError()
		{
			application.ShowMessage("MibeTo", application.GetResourceString("GWS_MSG_WINE_IMPORT_ERR"), MessageBoxIcon.Warning, MessageBoxButtons.OK);
		}
		#endregion
	}
}
