/*
 * Shows a warning about a bottle count that does not match and records which of four responses the
 * user picks: ignore, remove bottles, add bottles, or create a purchase or consumption record. The
 * constructor rejects a zero difference, builds the controls, then fills every text and image from
 * the application's resources. It puts the signed count in the message and its magnitude on the
 * add and remove buttons. Before showing the form, callers may hide buttons with SetEnabledButtons
 * or relabel the add and remove pair with SetAdjustButtonVisible. Afterwards they read Action and
 * DontShowAgain. Each button and each Ctrl shortcut stores its action in m_action and then closes
 * the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using MibeTo.Controls;
using MibeTo.Controls.Helper;
using MibeTo.Framework;

namespace MibeTo.Application.Layer { 
	/// <summary>
	/// Dialog shown when a bottle count does not match. Every choice sets DialogResult to None
	/// before closing, so the caller tells the choices apart by Action rather than by DialogResult.
	/// </summary>
	public class CheckBottlesPage : Form {

        private OCButton ignoreButton;
        private CheckBox dontShowAgainCheckBox;
        private OCButton removeBottlesButton;
        private OCButton moreBottlesButton;
        private OCButton createPurchaseSalesButton;
        private Label lblContent;
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Assigned after InitializeComponent and used by every text lookup. The constructor does
        /// not check it for null, so a null application fails with a NullReferenceException in
        /// SetStringResources at the first GetResourceString call.
        /// </summary>
        private IApplication m_application = null;

        private PictureBox warningImage;
        /// <summary>
        /// Holds the signed difference exactly as passed. It is never zero once construction
        /// succeeds, and only the message label shows its sign.
        /// </summary>
        private int m_bottles = 0;
        /// <summary>
        /// Stays Ignore unless a button or shortcut picks another action, so closing the window any
        /// other way reads as Ignore.
        /// </summary>
        private CheckBottlesActionType m_action = CheckBottlesActionType.Ignore;

        /// <summary>
        /// bottles is the signed difference and must not be zero. The message shows it with its
        /// sign, but the buttons show its magnitude, e.g. -3 puts "3" on both the add and remove
        /// buttons.
        /// </summary>
        internal CheckBottlesPage(IApplication application, int bottles) {
            // Checked before InitializeComponent, so a zero count fails without creating any
            // controls.
            if(bottles == 0) throw new ArgumentOutOfRangeException("bottles");

            m_bottles = bottles;

            InitializeComponent();

            m_application = application;
            // Runs after m_application is assigned because every text here is read through it.
            SetStringResources();
        }
        private int Bottles {
            get { return m_bottles; }
        }
        private void SetStringResources() {

            ApplicationHelper.SetIcon(this);
            this.warningImage.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.warning.gif");
            this.ignoreButton.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.wcancel.gif");

            this.Text = m_application.GetResourceString("CHECK_WIN_TITLE");

            // Demander si cela concerne des achats, des consommations ou des transferts
            this.lblContent.Text = Utility.Format(m_application.GetResourceString("CHECK_WIN_TEXT"), Bottles.ToString());

            // Enlever bouteilles (bouton 1)
            this.removeBottlesButton.Text = Utility.Format(m_application.GetResourceString("CHECK_WIN_REMOVE"), (Math.Abs(Bottles)).ToString());

            // Créer achat/consommation/transfert
            this.createPurchaseSalesButton.Text = m_application.GetResourceString("CHECK_WIN_SALES");

            // Ajouter bouteilles (bouton 2)
            this.moreBottlesButton.Text = Utility.Format(m_application.GetResourceString("CHECK_WIN_ADD"), (Math.Abs(Bottles)).ToString());

            // Ne plus vérifier
            this.dontShowAgainCheckBox.Text = m_application.GetResourceString("CHECK_WIN_DONT_SHOW");

            // Ignorer (bouton)
            this.ignoreButton.Text = m_application.GetResourceString("CHECK_WIN_SKIP");

            // Separator 7 pixels above the Ignore row (y 161 for the button at 168) and as wide as
            // the form. BringToFront keeps it drawn over the other controls.
            OCLine line = new OCLine();
            line.BackColor = Color.Orange;
            line.Location = new Point(0, ignoreButton.Top - 7);
            line.Size = new Size(this.Width, 1);
            this.Controls.Add(line);
            line.BringToFront();
        }
        /// <summary>
        /// Hides rather than disables, so a hidden button keeps its text and click handler.
        /// </summary>
        internal void SetEnabledButtons(bool moreBottles, bool removeBottles, bool createPurchaseSales) {
            // The add and remove buttons sit on the same row at y 128 and overlap horizontally, so
            // showing both leaves one covering the other. OnKeyDownEx does not look at Visible, so
            // Ctrl+P, Ctrl+E and Ctrl+K still select the action of a hidden button.
            this.moreBottlesButton.Visible = moreBottles;
            this.removeBottlesButton.Visible = removeBottles;
            this.createPurchaseSalesButton.Visible = createPurchaseSales;
        }
        /// <summary>
        /// Overwrites the counted labels set in the constructor with one shared text, so the count
        /// no longer appears on either button.
        /// </summary>
        internal void SetAdjustButtonVisible() {
            this.moreBottlesButton.Text = m_application.GetResourceString("CHECK_ADJUST");
            this.removeBottlesButton.Text = m_application.GetResourceString("CHECK_ADJUST");
        }

        public IApplication Application {
			get {
				return m_application;
			}
		}

	    /// <summary>
	    /// InitializeComponent never creates components, so it stays null here and base.Dispose
	    /// alone releases the controls.
	    /// </summary>
	    protected override void Dispose( bool disposing ) {
		    if(disposing) {
				if (components != null) {
					components.Dispose();
				}
		    }
		    base.Dispose(disposing);
	    }

        /// <summary>
        /// Every Text value set here is overwritten by SetStringResources. KeyPreview is turned on
        /// so that the form's KeyDown handler sees key presses even while a button or the checkbox
        /// has focus.
        /// </summary>
        private void InitializeComponent() {
            this.ignoreButton = new MibeTo.Controls.OCButton();
            this.warningImage = new System.Windows.Forms.PictureBox();
            this.moreBottlesButton = new MibeTo.Controls.OCButton();
            this.removeBottlesButton = new MibeTo.Controls.OCButton();
            this.createPurchaseSalesButton = new MibeTo.Controls.OCButton();
            this.dontShowAgainCheckBox = new System.Windows.Forms.CheckBox();
            this.lblContent = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ignoreButton
            // 
            this.ignoreButton.BackColor = System.Drawing.Color.Transparent;
            this.ignoreButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ignoreButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.ignoreButton.Image = null;
            this.ignoreButton.Location = new System.Drawing.Point(336, 168);
            this.ignoreButton.Name = "ignoreButton";
            this.ignoreButton.Size = new System.Drawing.Size(80, 24);
            this.ignoreButton.TabIndex = 1;
            this.ignoreButton.Text = "Ignorer";
            this.ignoreButton.Click += new System.EventHandler(this.ignoreButton_Click);
            // 
            // warningImage
            // 
            this.warningImage.Location = new System.Drawing.Point(16, 8);
            this.warningImage.Name = "warningImage";
            this.warningImage.Size = new System.Drawing.Size(64, 64);
            this.warningImage.TabIndex = 2;
            this.warningImage.TabStop = false;
            // 
            // moreBottlesButton
            // 
            this.moreBottlesButton.BackColor = System.Drawing.Color.Transparent;
            this.moreBottlesButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.moreBottlesButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.moreBottlesButton.Image = null;
            this.moreBottlesButton.Location = new System.Drawing.Point(64, 128);
            this.moreBottlesButton.Name = "moreBottlesButton";
            this.moreBottlesButton.Size = new System.Drawing.Size(144, 24);
            this.moreBottlesButton.TabIndex = 4;
            this.moreBottlesButton.Text = "Placer 100 bouteille(s)";
            this.moreBottlesButton.Click += new System.EventHandler(this.moreBottlesButton_Click);
            // 
            // removeBottlesButton
            // 
            this.removeBottlesButton.BackColor = System.Drawing.Color.Transparent;
            this.removeBottlesButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.removeBottlesButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.removeBottlesButton.Image = null;
            this.removeBottlesButton.Location = new System.Drawing.Point(56, 128);
            this.removeBottlesButton.Name = "removeBottlesButton";
            this.removeBottlesButton.Size = new System.Drawing.Size(152, 24);
            this.removeBottlesButton.TabIndex = 5;
            this.removeBottlesButton.Text = "Enlever100 bouteille(s)";
            this.removeBottlesButton.Click += new System.EventHandler(this.removeBottlesButton_Click);
            // 
            // createPurchaseSalesButton
            // 
            this.createPurchaseSalesButton.BackColor = System.Drawing.Color.Transparent;
            this.createPurchaseSalesButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.createPurchaseSalesButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.createPurchaseSalesButton.Image = null;
            this.createPurchaseSalesButton.Location = new System.Drawing.Point(224, 128);
            this.createPurchaseSalesButton.Name = "createPurchaseSalesButton";
            this.createPurchaseSalesButton.Size = new System.Drawing.Size(192, 24);
            this.createPurchaseSalesButton.TabIndex = 6;
            this.createPurchaseSalesButton.Text = "Créer une fiche achats-consos";
            this.createPurchaseSalesButton.Click += new System.EventHandler(this.createPurchaseSalesButton_Click);
            // 
            // dontShowAgainCheckBox
            // 
            this.dontShowAgainCheckBox.Location = new System.Drawing.Point(8, 168);
            this.dontShowAgainCheckBox.Name = "dontShowAgainCheckBox";
            this.dontShowAgainCheckBox.Size = new System.Drawing.Size(296, 24);
            this.dontShowAgainCheckBox.TabIndex = 7;
            this.dontShowAgainCheckBox.Text = "Ne plus procéder à des vérifications";
            // 
            // lblContent
            // 
            this.lblContent.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblContent.Location = new System.Drawing.Point(96, 8);
            this.lblContent.Name = "lblContent";
            this.lblContent.Size = new System.Drawing.Size(320, 104);
            this.lblContent.TabIndex = 8;
            // 
            // CheckBottlesPage
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(426, 200);
            this.Controls.Add(this.lblContent);
            this.Controls.Add(this.dontShowAgainCheckBox);
            this.Controls.Add(this.createPurchaseSalesButton);
            this.Controls.Add(this.warningImage);
            this.Controls.Add(this.ignoreButton);
            this.Controls.Add(this.removeBottlesButton);
            this.Controls.Add(this.moreBottlesButton);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckBottlesPage";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Outil de vérification";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDownEx);
            this.ResumeLayout(false);

        }
        #region ignoreButton_Click
        /// <summary>
        /// Each choice records its action before Close, so Action holds it by the time the dialog
        /// has closed.
        /// </summary>
        private void ignoreButton_Click(object sender, System.EventArgs e) {
            m_action = CheckBottlesActionType.Ignore;
            this.DialogResult = DialogResult.None;
            this.Close();
        }
        #endregion
        #region DontShowAgain
        /// <summary>
        /// Reads the checkbox itself rather than a stored copy, so it returns the tick state at the
        /// moment it is read. Nothing inside the form acts on it.
        /// </summary>
        public bool DontShowAgain {
            get {
                return this.dontShowAgainCheckBox.Checked;
            }
        }
        #endregion
        #region Action
        public CheckBottlesActionType Action {
            get {
                return m_action;
            }
        }
        #endregion
        #region removeBottlesButton_Click
        private void removeBottlesButton_Click(object sender, System.EventArgs e) {
            m_action = CheckBottlesActionType.RemoveBottles;
            this.DialogResult = DialogResult.None;
            this.Close();
        }
        #endregion
        #region createPurchaseSalesButton_Click
        private void createPurchaseSalesButton_Click(object sender, System.EventArgs e) {
            m_action = CheckBottlesActionType.CreatePurchaseSales;
            this.DialogResult = DialogResult.None;
            this.Close();
        }
        #endregion
        #region moreBottlesButton_Click
        private void moreBottlesButton_Click(object sender, System.EventArgs e) {
            m_action = CheckBottlesActionType.AddBottles;
            this.DialogResult = DialogResult.None;
            this.Close();
        }
        #endregion
        #region OnKeyDownEx
        private void OnKeyDownEx(object sender, KeyEventArgs e) { 

            if(e.Control) {
                
                if(e.KeyCode == Keys.I) {
                    m_action = CheckBottlesActionType.Ignore;
                    this.DialogResult = DialogResult.None;
                    this.Close();
                    return;
                }
                if(e.KeyCode == Keys.P) {
                    m_action = CheckBottlesActionType.AddBottles;
                    this.DialogResult = DialogResult.None;
                    this.Close();
                    return;
                }
                if(e.KeyCode == Keys.E) {
                    m_action = CheckBottlesActionType.RemoveBottles;
                    this.DialogResult = DialogResult.None;
                    this.Close();
                    return;
                }
                if(e.KeyCode == Keys.K) {
                    m_action = CheckBottlesActionType.CreatePurchaseSales;
                    this.DialogResult = DialogResult.None;
                    this.Close();
                    return;
                }

            }
        }
        #endregion

    }
}
