/*
 * Shows a modal sign-in box whose Connect button is enabled only while a trimmed email and a
 * password are both present. The constructor restores the two check boxes from the Live settings
 * section, and OnLoad may then refill a stored password for the account the caller set. Paired
 * handlers keep automatic connection from being on without Remember. Only AutoConnect is written
 * back, and only on Connect; the entered values and the Remember choice are exposed through
 * properties.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using MibeTo.Controls;

namespace MibeTo.Application.Layer
{
	/// <summary>
	/// Connexion au service Live : adresse électronique et mot de passe, avec deux cases que la
	/// section « Live » des paramètres retient. « Mémoriser le mot de passe » est cochée quand un
	/// mot de passe est enregistré (Live/Password) et le remet dans la fiche pour le même compte
	/// (Live/Login); « Connexion automatique » (Live/AutoConnect, écrite à la validation) connecte
	/// au démarrage avec le compte enregistré, et demande donc de mémoriser le mot de passe.
	/// </summary>
	public class LoginForm : Form
	{
		#region Variables internes
		private IApplication						m_application = null;
		private System.Windows.Forms.Label			lblText;
		private System.Windows.Forms.Label			lblEmail;
		private MibeTo.Controls.OCTextBox			ocEmail;
		private System.Windows.Forms.Label			lblPassword;
		private MibeTo.Controls.OCTextBox			ocPassword;
		private System.Windows.Forms.CheckBox		chkRemember;
		private System.Windows.Forms.CheckBox		chkAutoConnect;
		private OCButton							btnConnect;
		private OCButton							btnCancel;
		private System.ComponentModel.Container		components = null;
		#endregion

		#region Constructeur
		/// <param name="application">L'instance de l'application.</param>
		public LoginForm(IApplication application)
		{
			if (application == null) throw new ArgumentNullException("application");

			InitializeComponent();
			m_application = application;
			ApplicationHelper.SetIcon(this);

			this.Text				= application.GetResourceString("LIV_WND_TITLE");
			this.lblText.Text		= application.GetResourceString("LIV_WND_LABEL");
			this.lblEmail.Text		= application.GetResourceString("LIV_WND_EMAIL");
			this.lblPassword.Text	= application.GetResourceString("LIV_WND_PWD");
			this.chkRemember.Text	= application.GetResourceString("LIV_WND_REMEMBER");
			this.chkAutoConnect.Text= application.GetResourceString("LIV_WND_AUTOCONNECT");
			this.btnConnect.Text	= application.GetResourceString("LIV_HOME_CONNECT");
			this.btnCancel.Text		= application.GetResourceString("BTN_CANCEL");

			Section live = application.AppSettings["Live"];
			this.chkAutoConnect.Checked	= Utility.GetBool(live["AutoConnect"], false);
			// An automatic connection also forces Remember on. So the rule the handlers keep later
			// already holds here: an empty stored password with AutoConnect "1" gives both boxes
			// checked.
			this.chkRemember.Checked	= live["Password"] != string.Empty || this.chkAutoConnect.Checked;

			// The handlers are attached only after the boxes are set, so restoring them runs
			// neither OnRememberChanged nor OnAutoConnectChanged.
			this.ocEmail.TextChanged			+= new EventHandler(OnTextChanged);
			this.ocPassword.TextChanged			+= new EventHandler(OnTextChanged);
			this.chkRemember.CheckedChanged		+= new EventHandler(OnRememberChanged);
			this.chkAutoConnect.CheckedChanged	+= new EventHandler(OnAutoConnectChanged);
			this.btnConnect.Click				+= new EventHandler(OnConnect);
			this.btnCancel.Click				+= new EventHandler(OnCancel);
			// No TextChanged has fired yet, so the state is computed once here; with the
			// designer's empty fields Connect starts disabled.
			SetButtonState();
		}
		#endregion

		#region Propriétés
		/// <summary>
		/// Adresse électronique du compte Live, sans espaces autour
		/// </summary>
		public string UserName
		{
			get { return ocEmail.Text.Trim(); }
			set { ocEmail.Text = value == null ? string.Empty : value; }
		}

		public string Password
		{
			// Unlike UserName, the password is not trimmed, so leading or trailing spaces are
			// kept.
			get { return ocPassword.Text; }
			set { ocPassword.Text = value == null ? string.Empty : value; }
		}

		/// <summary>
		/// Le mot de passe doit être enregistré dans les paramètres
		/// </summary>
		public bool RememberPassword
		{
			// This only reports the box; this form never writes Live/Password or Live/Login.
			get { return chkRemember.Checked; }
		}
		#endregion

		#region Méthodes
		/// <summary>
		/// Sans mot de passe donné, celui qui est enregistré pour ce compte est repris.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			Section live = m_application.AppSettings["Live"];
			// This runs at load rather than in the constructor, so it sees a UserName set after
			// construction. The match with Live/Login is case-sensitive, a password already given
			// is never replaced, and filling it raises TextChanged, which enables Connect.
			if (ocPassword.Text == string.Empty && UserName != string.Empty && UserName == live["Login"])
			{
				ocPassword.Text = live["Password"];
			}
			if (UserName == string.Empty)
				ocEmail.Select();
			else
				ocPassword.Select();
		}

		private void SetButtonState()
		{
			// An email of only spaces counts as empty because UserName trims it.
			btnConnect.Enabled = UserName != string.Empty && ocPassword.Text != string.Empty;
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Événements
		private void OnTextChanged(object sender, EventArgs e)
		{
			SetButtonState();
		}

		private void OnRememberChanged(object sender, EventArgs e)
		{
			// Pas de connexion automatique sans mot de passe enregistré
			if (!chkRemember.Checked)
				chkAutoConnect.Checked = false;
		}

		/// <summary>
		/// Each handler moves the other box only in the direction that keeps the rule, so the pair
		/// cannot loop. Unchecking Remember clears this box, and this handler then does nothing.
		/// </summary>
		private void OnAutoConnectChanged(object sender, EventArgs e)
		{
			if (chkAutoConnect.Checked)
				chkRemember.Checked = true;
		}

		private void OnConnect(object sender, EventArgs e)
		{
			// Cancel skips this, leaving the stored setting as it was.
			m_application.AppSettings["Live"]["AutoConnect"] = chkAutoConnect.Checked ? "1" : "0";
			// btnConnect's DialogResult is None in the designer, so this assignment is what closes
			// the box with OK.
			this.DialogResult = DialogResult.OK;
		}

		private void OnCancel(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}
		#endregion

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// The "#" texts are placeholders that the constructor replaces with resource strings.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblText = new System.Windows.Forms.Label();
			this.lblEmail = new System.Windows.Forms.Label();
			this.ocEmail = new MibeTo.Controls.OCTextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.ocPassword = new MibeTo.Controls.OCTextBox();
			this.chkRemember = new System.Windows.Forms.CheckBox();
			this.chkAutoConnect = new System.Windows.Forms.CheckBox();
			this.btnConnect = new MibeTo.Controls.OCButton();
			this.btnCancel = new MibeTo.Controls.OCButton();
			this.SuspendLayout();
			// 
			// lblText
			// 
			this.lblText.Location = new System.Drawing.Point(12, 12);
			this.lblText.Name = "lblText";
			this.lblText.Size = new System.Drawing.Size(336, 32);
			this.lblText.TabIndex = 0;
			this.lblText.Text = "#label";
			// 
			// lblEmail
			// 
			this.lblEmail.Location = new System.Drawing.Point(12, 52);
			this.lblEmail.Name = "lblEmail";
			this.lblEmail.Size = new System.Drawing.Size(120, 21);
			this.lblEmail.TabIndex = 1;
			this.lblEmail.Text = "#email";
			this.lblEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ocEmail
			// 
			this.ocEmail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ocEmail.DetectUrl = false;
			this.ocEmail.Location = new System.Drawing.Point(140, 52);
			this.ocEmail.Name = "ocEmail";
			this.ocEmail.Size = new System.Drawing.Size(208, 21);
			this.ocEmail.TabIndex = 2;
			this.ocEmail.Text = "";
			// 
			// lblPassword
			// 
			this.lblPassword.Location = new System.Drawing.Point(12, 82);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(120, 21);
			this.lblPassword.TabIndex = 3;
			this.lblPassword.Text = "#password";
			this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ocPassword
			// 
			this.ocPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ocPassword.DetectUrl = false;
			this.ocPassword.Location = new System.Drawing.Point(140, 82);
			this.ocPassword.Name = "ocPassword";
			this.ocPassword.PasswordChar = '*';
			this.ocPassword.Size = new System.Drawing.Size(208, 21);
			this.ocPassword.TabIndex = 4;
			this.ocPassword.Text = "";
			// 
			// chkRemember
			// 
			this.chkRemember.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkRemember.Location = new System.Drawing.Point(140, 112);
			this.chkRemember.Name = "chkRemember";
			this.chkRemember.Size = new System.Drawing.Size(208, 20);
			this.chkRemember.TabIndex = 5;
			this.chkRemember.Text = "#remember";
			// 
			// chkAutoConnect
			// 
			this.chkAutoConnect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkAutoConnect.Location = new System.Drawing.Point(140, 134);
			this.chkAutoConnect.Name = "chkAutoConnect";
			this.chkAutoConnect.Size = new System.Drawing.Size(208, 20);
			this.chkAutoConnect.TabIndex = 6;
			this.chkAutoConnect.Text = "#autoconnect";
			// 
			// btnConnect
			// 
			this.btnConnect.BackColor = System.Drawing.Color.Transparent;
			this.btnConnect.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnConnect.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnConnect.Image = null;
			this.btnConnect.Location = new System.Drawing.Point(100, 168);
			this.btnConnect.Name = "btnConnect";
			this.btnConnect.Size = new System.Drawing.Size(160, 24);
			this.btnConnect.TabIndex = 7;
			this.btnConnect.Text = "#connect";
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.Color.Transparent;
			this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnCancel.Image = null;
			this.btnCancel.Location = new System.Drawing.Point(268, 168);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 24);
			this.btnCancel.TabIndex = 8;
			this.btnCancel.Text = "#cancel";
			// 
			// LoginForm
			// 
			this.AcceptButton = this.btnConnect;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(360, 204);
			this.Controls.Add(this.lblText);
			this.Controls.Add(this.lblEmail);
			this.Controls.Add(this.ocEmail);
			this.Controls.Add(this.lblPassword);
			this.Controls.Add(this.ocPassword);
			this.Controls.Add(this.chkRemember);
			this.Controls.Add(this.chkAutoConnect);
			this.Controls.Add(this.btnConnect);
			this.Controls.Add(this.btnCancel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LoginForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "#login";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
