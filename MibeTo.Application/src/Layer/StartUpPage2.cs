/*
 * Shows a fixed-size welcome window with a grid of shortcut tiles, a row of language flags and a
 * "show at startup" checkbox. The constructor reads the welcome setting, loads localized texts and
 * builds the flags; the tiles are only built once a collection passed to SetDataSource raises its
 * Changed event. Clicking a tile runs the command named by its item, and clicking a flag stores
 * the new language and runs the restart command. On closing, the checkbox state is written back to
 * the settings as "1" or "0" and the Changed subscription is removed.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;

using MibeTo.Controls;
using MibeTo.Controls.Helper;

namespace MibeTo.Application.Layer {
	/// <summary>
	/// Description résumée de StartUpPage2.
	/// </summary>
	public class StartUpPage2 : Form {
		/// <summary>
		/// Horizontal gap in pixels between two language flags.
		/// </summary>
		private const int PADDING = 2;
		/// <summary>
		/// Vertical offset in pixels of every flag inside the languages panel.
		/// </summary>
		private const int Y = 4;
		private System.Windows.Forms.Panel bigPanel;
		private CheckBox checkAlways;
		private Label subLabel;
		private Panel languages;
		/// <summary>
		/// Tile source set by SetDataSource; stays null until then.
		/// </summary>
		private ShortcutItemCollection items;
		private PictureBox pictureBox1;
		private Label welcomeLabel;
		private IApplication app;
	/// <summary>
	/// Variable nécessaire au concepteur.
	/// </summary>
		private System.ComponentModel.Container components = null;
		public StartUpPage2(IApplication app) {
			//
			// required for support du Concepteur Windows Forms
			//
			InitializeComponent();
			// With UserPaint and AllPaintingInWmPaint, the gradient drawn in OnPaint is the only
			// background, which is why OnPaintBackground is left empty.
			SetStyle(
				ControlStyles.DoubleBuffer |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.UserPaint, 
				true);
			UpdateStyles();

			this.app = app;
			ApplicationHelper.SetIcon(this);
			this.pictureBox1.Image = MibeTo.Controls.Helper.RessourceHelper.GetImage("MibeTo.Application.Resources.ocwelcome.gif");
			// Only the exact value "0" unchecks the box; any other stored value leaves it checked.
			if (this.app.AppSettings["global"]["welcome"] == "0")
			{
				this.checkAlways.Checked = false;
			}
			else
			{
				this.checkAlways.Checked = true;
			}

			this.Text = this.app.GetResourceString("WELCOME_2_Text");
			this.welcomeLabel.Text = this.app.GetResourceString("WELCOME_2_TITLE");
			this.subLabel.Text = this.app.GetResourceString("WELCOME_2_SUB");
			this.checkAlways.Text = this.app.GetResourceString("WEL_PGE_SHOW");
			// Subscribed only after Checked is set above, so the initial state does not pop up the
			// warning message.
			checkAlways.CheckedChanged += new EventHandler(this.OnCheckedChanged);
			BindLanguages();
		}

		
		/// <summary>
		/// Rejects null and subscribes to Changed; no tiles are built here, only when the
		/// collection later raises Changed.
		/// </summary>
		internal void SetDataSource(ShortcutItemCollection items) {
			if (items == null) throw new ArgumentNullException("items");
			this.items = items;
			this.items.Changed += new EventHandler(this.OnItemsChanged);
		}
		
		
		private void CreateChildControls() {
			
			bigPanel.SuspendLayout();
			// Scroll is reset before re-adding controls so the Locations computed below are not
			// shifted by a previous scroll offset.
			bigPanel.AutoScrollPosition = new Point(0, 0);
			bigPanel.Controls.Clear();
			
			int x = 0;
			int y = 0;
			
			
			// Lays tiles out three per row with an 8-pixel gap: for tiles W wide and H high, i=1
			// goes to x=W+8, i=2 to x=2W+16, and i=3 wraps to x=0, y=H+8.
			for (int i = 0; i < items.Count; i++) {
				
				ShortcutItem item = items[i];
				// le controle
				ShortcutItemControl ctl = new ShortcutItemControl(item);
				ctl.FontName = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
				ctl.BackColor = Color.Transparent;
				ctl.TabStop = false;
				// positionnement
				if (i > 0) {
					if (i % 3 == 0) {
						y += ctl.Height + 8;
						x = 0;
					}
					else {
						x += ctl.Width + 8;
					}
				}
				ctl.Location = new Point(x, y);
				ctl.Click += new EventHandler(this.OnCtlClick);
				bigPanel.Controls.Add(ctl);
			}
			
			bigPanel.ResumeLayout();

		}
		
		
		/// <summary>
		/// Left empty on purpose: OnPaint fills the whole form, so erasing first would only cause
		/// flicker.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent) {
		}
		
		
		/// <summary>
		/// Unsubscribes from the collection so it no longer calls back into this closed form, then
		/// saves the checkbox as "1" or "0".
		/// </summary>
		protected override void OnClosing(CancelEventArgs e) {
			if (items != null) 
				items.Changed -= new EventHandler(this.OnItemsChanged);

			app.AppSettings["global"]["welcome"] = checkAlways.Checked?"1":"0";
			base.OnClosing (e);
		}
		
		
		protected override void OnPaint(PaintEventArgs e) {
			
			// In the designer the default painting is kept instead of the gradient.
			if (this.DesignMode) {
				base.OnPaint (e);
				return;
			}
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
			Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);
			// Vertical gradient over the full window, near-white at the top fading to gray at the
			// bottom.
			using (LinearGradientBrush brush = new LinearGradientBrush(rect, 
						Color.FromArgb(249, 249, 249),
						Color.FromArgb(212, 208, 200),
						LinearGradientMode.Vertical)) {
				e.Graphics.FillRectangle(brush, rect);
			}

		}
		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent() {
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.welcomeLabel = new System.Windows.Forms.Label();
			this.bigPanel = new System.Windows.Forms.Panel();
			this.checkAlways = new System.Windows.Forms.CheckBox();
			this.subLabel = new System.Windows.Forms.Label();
			this.languages = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox1.Location = new System.Drawing.Point(24, 16);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(72, 72);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// welcomeLabel
			// 
			this.welcomeLabel.BackColor = System.Drawing.Color.Transparent;
			this.welcomeLabel.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.welcomeLabel.Location = new System.Drawing.Point(136, 24);
			this.welcomeLabel.Name = "welcomeLabel";
			this.welcomeLabel.Size = new System.Drawing.Size(464, 40);
			this.welcomeLabel.TabIndex = 1;
			this.welcomeLabel.Text = "#WELCOME TO MIBETO";
			this.welcomeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// bigPanel
			// 
			this.bigPanel.AutoScroll = true;
			this.bigPanel.BackColor = System.Drawing.Color.Transparent;
			this.bigPanel.Location = new System.Drawing.Point(16, 104);
			this.bigPanel.Name = "bigPanel";
			this.bigPanel.Size = new System.Drawing.Size(608, 328);
			this.bigPanel.TabIndex = 2;
			// 
			// checkAlways
			// 
			this.checkAlways.BackColor = System.Drawing.Color.Transparent;
			this.checkAlways.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.checkAlways.Location = new System.Drawing.Point(8, 432);
			this.checkAlways.Name = "checkAlways";
			this.checkAlways.Size = new System.Drawing.Size(616, 32);
			this.checkAlways.TabIndex = 3;
			this.checkAlways.Text = "#todo";
			// 
			// subLabel
			// 
			this.subLabel.BackColor = System.Drawing.Color.Transparent;
			this.subLabel.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.subLabel.Location = new System.Drawing.Point(160, 56);
			this.subLabel.Name = "subLabel";
			this.subLabel.Size = new System.Drawing.Size(464, 32);
			this.subLabel.TabIndex = 4;
			this.subLabel.Text = "# LA GESTION FACILE DE CAVES A VINS";
			this.subLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// languages
			// 
			this.languages.BackColor = System.Drawing.Color.Transparent;
			this.languages.Location = new System.Drawing.Point(512, 2);
			this.languages.Name = "languages";
			this.languages.Size = new System.Drawing.Size(120, 22);
			this.languages.TabIndex = 5;
			// 
			// StartUpPage2
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(634, 463);
			this.Controls.Add(this.languages);
			this.Controls.Add(this.subLabel);
			this.Controls.Add(this.checkAlways);
			this.Controls.Add(this.bigPanel);
			this.Controls.Add(this.welcomeLabel);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "StartUpPage2";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "StartUpPage2";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Shows an information message only when the box is unchecked, not when it is checked
		/// again.
		/// </summary>
		private void OnCheckedChanged(object sender, System.EventArgs e) {
			
			if (!this.checkAlways.Checked) {
				app.ShowMessage(app.GetResourceString("DEFAULT_MSG_CAPTION"), app.GetResourceString("WIN_START_DONT_SHOW_ALERT"), MessageBoxIcon.Information, MessageBoxButtons.OK);
			}
			
		}


		/// <summary>
		/// French is always shown; each other language gets a flag only if its text file exists.
		/// Each flag moves x on by the flag width plus PADDING, 18+2=20, so flags sit at x=0, 20,
		/// 40 and so on.
		/// </summary>
		private void BindLanguages() {
			
			PictureBox frBtn = CreatePicture(LanguageType.French);
			frBtn.Location = new Point(0, Y);
			languages.Controls.Add(frBtn);
			int x = frBtn.Width + PADDING;
			
			// anglais
			if (IsPresent(LanguageType.English)) {
				PictureBox engBtn = CreatePicture(LanguageType.English);
				engBtn.Location = new Point(x, Y);
				languages.Controls.Add(engBtn);
				x += frBtn.Width + PADDING;
			}

			// allemand
			if (IsPresent(LanguageType.Deutsch)) {
				PictureBox deuBtn = CreatePicture(LanguageType.Deutsch);
				deuBtn.Location = new Point(x, Y);
				languages.Controls.Add(deuBtn);
				x += frBtn.Width + PADDING;
			}

            // espagnol
            if (IsPresent(LanguageType.Spanish))
            {
                PictureBox esBtn = CreatePicture(LanguageType.Spanish);
                esBtn.Location = new Point(x, Y);
                languages.Controls.Add(esBtn);
                x += frBtn.Width + PADDING;
            }

			// personnalise
			if (IsPresent(LanguageType.Custom)) {
				PictureBox cstmBtn = CreatePicture(LanguageType.Custom);
				cstmBtn.Location = new Point(x, Y);
				languages.Controls.Add(cstmBtn);
				x += frBtn.Width + PADDING;
			}
		}
		
		/// <summary>
		/// Builds an 18×12 clickable flag whose Tag carries the language for OnChangeLanguageClick.
		/// Paths are joined directly to app.Path, so app.Path must end with a separator.
		/// </summary>
		private PictureBox CreatePicture(LanguageType lang) {
			PictureBox pbx = new PictureBox();
			pbx.Size = new Size(18, 12);
			pbx.Cursor = Cursors.Hand;
			// A custom language can use its own image from disk; otherwise the embedded resource
			// named after the enum value is used.
			if (lang == LanguageType.Custom && System.IO.File.Exists(app.Path + @"Languages\Custom.gif")) {
				pbx.Image = Image.FromFile(app.Path + @"Languages\Custom.gif");
			}
			else {
				pbx.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.lang." + lang.ToString() + ".gif");
			}
			pbx.Tag = lang;
			pbx.Click += new EventHandler(OnChangeLanguageClick);
			// Si pour choix de la langue actuelle
			if (lang == app.Language) {
				pbx.Enabled = false;
			}
			return pbx;
		}
		
		/// <summary>
		/// A language counts as present when Languages\&lt;name&gt;.txt exists under app.Path.
		/// </summary>
		private bool IsPresent(LanguageType lng) {
			return File.Exists(app.Path + @"Languages\" + lng.ToString() + ".txt");
		}
		
		/// <summary>
		/// Reads the language from the flag's Tag, stores it in app.Language, then restarts the
		/// application through the command table.
		/// </summary>
		private void OnChangeLanguageClick(object sender, EventArgs e) {
			LanguageType language = (LanguageType) ((PictureBox) sender).Tag;
			// on vérifie que ce n'est pas déjà le langage en cours
			if (language == app.Language) {
				return;
			}
			// Chargement du langage choisi
			app.Language = language;
			// On redémarre MibeTo
			app.Commands["RestartCommand"].Execute();
		}

		private void OnItemsChanged(object sender, EventArgs e) {
			this.CreateChildControls();
		}
		
		/// <summary>
		/// Runs the command named by the tile's item, looked up by name in app.Commands.
		/// </summary>
		private void OnCtlClick(object sender, EventArgs e) {
			ShortcutItemControl ctrl = (ShortcutItemControl) sender;
			app.Commands[ctrl.Item.Command].Execute();
		}
	}
}
