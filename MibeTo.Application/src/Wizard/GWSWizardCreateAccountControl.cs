/*
 * A wizard page that collects an email address, first name and last name, then asks the assigned
 * GWSWrapper to create an account. The constructor swaps the designer placeholder texts for
 * resource strings. A click on the create button validates the fields and calls TryCreateAccount.
 * On success the page locks its inputs, shows the success label and raises Success. Any other
 * response, including None when no Wrapper was assigned, shows an error box instead.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MibeTo.Controls;
using MibeTo.Live;

namespace MibeTo.Application.Wizard
{
	internal class GWSWizardCreateAccountControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label welcomeLabel;
		private System.Windows.Forms.Label successLbl;
		private System.Windows.Forms.Label firstNameLabel;
		private MibeTo.Controls.OCTextBox ocFirstName;
		private System.Windows.Forms.Label lastnameLbl;
		private System.Windows.Forms.Label emailLbl;
		private MibeTo.Controls.OCTextBox ocEmail;
		private MibeTo.Controls.OCTextBox ocLastname;

		private MibeTo.Controls.OCButton createButton;

		private IApplication application;
		
		/// <summary>
		/// Raised when the account has been created successfully.
		/// </summary>
		public event System.EventHandler Success;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public GWSWizardCreateAccountControl(IApplication application)
		{
			// The child controls exist only after InitializeComponent, so the resource texts below
			// must be set after this call.
			InitializeComponent();
			
			this.application = application;

			// Set control properties from resource string keys.
			welcomeLabel.Text	= application.GetResourceString("WZD_GWS_CR_ACCOUNT");
			emailLbl.Text		= application.GetResourceString("LIV_WND_EMAIL");
			firstNameLabel.Text	= application.GetResourceString("GWS_CR_FIRSTNAME");
			lastnameLbl.Text	= application.GetResourceString("GWS_CR_LASTNAME");
			successLbl.Text		= application.GetResourceString("WZD_GWS_CR_NEXT");
			createButton.Text	= application.GetResourceString("WZD_GWS_CR_BUTTON");
		}
		
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.welcomeLabel = new System.Windows.Forms.Label();
			this.firstNameLabel = new System.Windows.Forms.Label();
			this.ocFirstName = new MibeTo.Controls.OCTextBox();
			this.createButton = new MibeTo.Controls.OCButton();
			this.successLbl = new System.Windows.Forms.Label();
			this.lastnameLbl = new System.Windows.Forms.Label();
			this.ocLastname = new MibeTo.Controls.OCTextBox();
			this.emailLbl = new System.Windows.Forms.Label();
			this.ocEmail = new MibeTo.Controls.OCTextBox();
			this.SuspendLayout();
			// 
			// welcomeLabel
			// 
			this.welcomeLabel.Location = new System.Drawing.Point(8, 8);
			this.welcomeLabel.Name = "welcomeLabel";
			this.welcomeLabel.Size = new System.Drawing.Size(416, 32);
			this.welcomeLabel.TabIndex = 6;
			this.welcomeLabel.Text = "Nom";
			// 
			// firstNameLabel
			// 
			this.firstNameLabel.Location = new System.Drawing.Point(24, 40);
			this.firstNameLabel.Name = "firstNameLabel";
			this.firstNameLabel.Size = new System.Drawing.Size(88, 23);
			this.firstNameLabel.TabIndex = 17;
			this.firstNameLabel.Text = "#firstname";
			this.firstNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ocFirstName
			// 
			this.ocFirstName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ocFirstName.DetectUrl = false;
			this.ocFirstName.Location = new System.Drawing.Point(128, 40);
			this.ocFirstName.Name = "ocFirstName";
			this.ocFirstName.Size = new System.Drawing.Size(192, 20);
			this.ocFirstName.TabIndex = 16;
			this.ocFirstName.Text = "";
			// 
			// createButton
			// 
			this.createButton.BackColor = System.Drawing.Color.Transparent;
			this.createButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.createButton.DialogResult = System.Windows.Forms.DialogResult.None;
			this.createButton.Image = null;
			this.createButton.Location = new System.Drawing.Point(144, 136);
			this.createButton.Name = "createButton";
			this.createButton.Size = new System.Drawing.Size(176, 24);
			this.createButton.TabIndex = 20;
			this.createButton.Text = "#creer mon compte";
			this.createButton.Click += new System.EventHandler(this.OnActivateClick);
			// 
			// successLbl
			// 
			this.successLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.successLbl.Location = new System.Drawing.Point(24, 200);
			this.successLbl.Name = "successLbl";
			this.successLbl.Size = new System.Drawing.Size(392, 23);
			this.successLbl.TabIndex = 21;
			this.successLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.successLbl.Visible = false;
			// 
			// lastnameLbl
			// 
			this.lastnameLbl.Location = new System.Drawing.Point(24, 72);
			this.lastnameLbl.Name = "lastnameLbl";
			this.lastnameLbl.Size = new System.Drawing.Size(88, 23);
			this.lastnameLbl.TabIndex = 23;
			this.lastnameLbl.Text = "#lastname";
			this.lastnameLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ocLastname
			// 
			this.ocLastname.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ocLastname.DetectUrl = false;
			this.ocLastname.Location = new System.Drawing.Point(128, 72);
			this.ocLastname.Name = "ocLastname";
			this.ocLastname.Size = new System.Drawing.Size(192, 20);
			this.ocLastname.TabIndex = 22;
			this.ocLastname.Text = "";
			// 
			// emailLbl
			// 
			this.emailLbl.Location = new System.Drawing.Point(24, 104);
			this.emailLbl.Name = "emailLbl";
			this.emailLbl.Size = new System.Drawing.Size(88, 23);
			this.emailLbl.TabIndex = 25;
			this.emailLbl.Text = "#email";
			this.emailLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ocEmail
			// 
			this.ocEmail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ocEmail.DetectUrl = false;
			this.ocEmail.Location = new System.Drawing.Point(128, 104);
			this.ocEmail.Name = "ocEmail";
			this.ocEmail.Size = new System.Drawing.Size(192, 20);
			this.ocEmail.TabIndex = 24;
			this.ocEmail.Text = "";
			// 
			// GWSWizardCreateAccountControl
			// 
			this.Controls.Add(this.emailLbl);
			this.Controls.Add(this.ocEmail);
			this.Controls.Add(this.lastnameLbl);
			this.Controls.Add(this.ocLastname);
			this.Controls.Add(this.successLbl);
			this.Controls.Add(this.createButton);
			this.Controls.Add(this.firstNameLabel);
			this.Controls.Add(this.ocFirstName);
			this.Controls.Add(this.welcomeLabel);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "GWSWizardCreateAccountControl";
			this.Size = new System.Drawing.Size(440, 232);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The fields are checked in the order email, first name, last name, each after trimming,
		/// so input of only spaces counts as blank; the first blank field gets focus and no request
		/// is sent.
		/// </summary>
		private void OnActivateClick(object sender, System.EventArgs e)
		{
			// Make sure values provided.
			if( ocEmail.Text.Trim() == string.Empty )
			{
				ocEmail.Focus();
				return;
			}
			else if( ocFirstName.Text.Trim() == string.Empty )
			{
				ocFirstName.Focus();
				return;
			}
			else if( ocLastname.Text.Trim() == string.Empty )
			{
				ocLastname.Focus();
				return;
			}

			GWSResponseTypeEx response = this.TryCreateAccount();
			if( response == GWSResponseTypeEx.Success )
			{
				// Display success message.
				successLbl.Visible		= true;
				// TryCreateAccount re-enables the button before returning, so disabling it here
				// keeps a second account from being requested.
				createButton.Enabled	= false;
				ocEmail.Enabled			= false;
				ocFirstName.Enabled		= false;
				ocLastname.Enabled		= false;

				this.OnSuccess();
			}
			else
			{
				string fmt = application.GetResourceString("WZD_GWS_CREATE_ERROR");
				// The response's enum name is itself used as a resource key, and its text is
				// placed into the error format string.
				MessageBox.Show(Utility.Format(fmt, new string[1]{ application.GetResourceString(response.ToString()) }), "MibeTo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);	
			}
		}	
	
		protected virtual void OnSuccess()
		{
			if( Success != null )
			{
				Success(this, EventArgs.Empty);
			}
		}

		private GWSWrapper wrapper;
		public GWSWrapper Wrapper
		{
			get
			{
				return wrapper;
			}
			set
			{
				wrapper = value;
			}
		}
		
		/// <summary>
		/// Try to create a new account from what is entered on the form.
		/// </summary>
		/// <returns>A response giving the outcome of the attempt.</returns>
		private GWSResponseTypeEx TryCreateAccount()
		{
			createButton.Enabled			= false;
			// The button is disabled and the wait cursor set on the hosting form; DoEvents lets
			// these repaint before the blocking call.
			this.FindForm().Cursor			= Cursors.WaitCursor;

			System.Windows.Forms.Application.DoEvents();

			GWSResponseTypeEx response		= GWSResponseTypeEx.None;
			if( wrapper != null )
				response = wrapper.CreateAccount(ocEmail.Text.Trim(), "emptypwd", ocFirstName.Text.Trim(), ocLastname.Text.Trim(), (application.Language == LanguageType.English) ? "en" : "fr");

			this.FindForm().Cursor			= Cursors.Default;
			createButton.Enabled			= true;

			System.Windows.Forms.Application.DoEvents();
			return response;
		}
	}
}
