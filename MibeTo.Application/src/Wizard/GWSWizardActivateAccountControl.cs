/*
 * Form that activates an existing service account from an email address and a password. Clicking
 * Activate checks both fields and calls the wrapper set by the owner. On success it locks the
 * inputs, shows a notice and raises Success; on failure it shows the error text for the returned
 * response. The Email, Password and Key properties let the owner prefill the fields and read the
 * result.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.Drawing.Imaging;

using MibeTo.Controls;

namespace MibeTo.Application.Wizard
{
	internal class GWSWizardActivateAccountControl : System.Windows.Forms.UserControl
	{
		private const string SELECT_FILE = "Vous n'avez pas selectionné de fichier.";
		private System.Windows.Forms.Label welcomeLabel;
		private System.Windows.Forms.Label emailLabel;
		private System.Windows.Forms.Label passwordLbl;
	    private OCTextBox ocPassword;
		private OCButton activateButton;

		private OCTextBox ocEmail;
		private System.Windows.Forms.Label successLbl;

		private IApplication application;
		private EventHandler m_Success;

	    private GWSWrapper wrapper;
		private System.ComponentModel.Container components = null;

		public GWSWizardActivateAccountControl( IApplication application)
		{		
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();

			this.application = application;
			// Resource strings replace the designer texts, so the visible labels follow the
			// application's language.
			welcomeLabel.Text = application.GetResourceString( "WZD_GWS_ACTIVATE_ACCOUNT" );
			emailLabel.Text = application.GetResourceString( "LIV_WND_EMAIL" );
			passwordLbl.Text = application.GetResourceString( "LIV_WND_PWD" );
			activateButton.Text = application.GetResourceString( "WZD_GWS_ACTIVATE_BUTTON" );
			successLbl.Text = application.GetResourceString( "WZD_GWS_ACTIVATE_NEXT" );
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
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

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du Concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.welcomeLabel = new System.Windows.Forms.Label();
			this.emailLabel = new System.Windows.Forms.Label();
			this.ocEmail = new MibeTo.Controls.OCTextBox();
			this.passwordLbl = new System.Windows.Forms.Label();
			this.ocPassword = new MibeTo.Controls.OCTextBox();
			this.activateButton = new MibeTo.Controls.OCButton();
			this.successLbl = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// welcomeLabel
			// 
			this.welcomeLabel.Location = new System.Drawing.Point(8, 8);
			this.welcomeLabel.Name = "welcomeLabel";
			this.welcomeLabel.Size = new System.Drawing.Size(416, 40);
			this.welcomeLabel.TabIndex = 6;
			this.welcomeLabel.Text = "Nom";
			// 
			// emailLabel
			// 
			this.emailLabel.Location = new System.Drawing.Point(24, 64);
			this.emailLabel.Name = "emailLabel";
			this.emailLabel.Size = new System.Drawing.Size(88, 23);
			this.emailLabel.TabIndex = 17;
			this.emailLabel.Text = "#email";
			this.emailLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ocEmail
			// 
			this.ocEmail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ocEmail.DetectUrl = false;
			this.ocEmail.Location = new System.Drawing.Point(128, 64);
			this.ocEmail.Name = "ocEmail";
			this.ocEmail.Size = new System.Drawing.Size(192, 20);
			this.ocEmail.TabIndex = 16;
			this.ocEmail.Text = "";
			// 
			// passwordLbl
			// 
			this.passwordLbl.Location = new System.Drawing.Point(24, 96);
			this.passwordLbl.Name = "passwordLbl";
			this.passwordLbl.Size = new System.Drawing.Size(88, 23);
			this.passwordLbl.TabIndex = 19;
			this.passwordLbl.Text = "#password";
			this.passwordLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ocPassword
			// 
			this.ocPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ocPassword.DetectUrl = false;
			this.ocPassword.Location = new System.Drawing.Point(128, 96);
			this.ocPassword.Name = "ocPassword";
			this.ocPassword.PasswordChar = '*';
			this.ocPassword.Size = new System.Drawing.Size(192, 20);
			this.ocPassword.TabIndex = 18;
			this.ocPassword.Text = "";
			// 
			// activateButton
			// 
			this.activateButton.BackColor = System.Drawing.Color.Transparent;
			this.activateButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.activateButton.DialogResult = System.Windows.Forms.DialogResult.None;
			this.activateButton.Image = null;
			this.activateButton.Location = new System.Drawing.Point(160, 136);
			this.activateButton.Name = "activateButton";
			this.activateButton.Size = new System.Drawing.Size(160, 23);
			this.activateButton.TabIndex = 20;
			this.activateButton.Text = "#activate";
			this.activateButton.Click += new System.EventHandler(this.OnActivateClick);
			// 
			// successLbl
			// 
			this.successLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.successLbl.Location = new System.Drawing.Point(24, 176);
			this.successLbl.Name = "successLbl";
			this.successLbl.Size = new System.Drawing.Size(392, 23);
			this.successLbl.TabIndex = 21;
			this.successLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.successLbl.Visible = false;
			// 
			// GWSWizardActivateAccountControl
			// 
			this.Controls.Add(this.successLbl);
			this.Controls.Add(this.activateButton);
			this.Controls.Add(this.passwordLbl);
			this.Controls.Add(this.ocPassword);
			this.Controls.Add(this.emailLabel);
			this.Controls.Add(this.ocEmail);
			this.Controls.Add(this.welcomeLabel);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "GWSWizardActivateAccountControl";
			this.Size = new System.Drawing.Size(440, 232);
			this.ResumeLayout(false);

		}
		#endregion

		private void OnActivateClick(object sender, EventArgs e)
		{	
			// A blank field stops the call and moves focus to it, with the email field checked
			// first.
			if ( ocEmail.Text.Trim() == string.Empty ) 
			{
				ocEmail.Focus();
				return;
			}

			if ( ocPassword.Text.Trim() == string.Empty ) 
			{
				ocPassword.Focus();
				return;
			}

			GWSResponseType result = TryActivateAccount();

			// Success (0) is the service's answer for an activated account; any other value, None
			// included, is an error whose name is also a resource key.
			if ( result == GWSResponseType.Success ) 
			{
				successLbl.Visible = true;
				// The inputs stay disabled after success, so the same page cannot send a second
				// activation.
				activateButton.Enabled = false;
				ocEmail.Enabled = false;
				ocPassword.Enabled = false;

				OnSuccess();
			}
			else 
			{
				string message = application.GetResourceString("WZD_GWS_ACTIVATE_ERROR");
				// Every %s in the error text is replaced by the looked-up description of the
				// response.
				message = message.Replace("%s", application.GetResourceString( result.ToString() ));

				MessageBox.Show( message, "MibeTo", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		public string Email
		{
			get
			{
				// Trimmed, so spaces typed before or after the address never reach the service.
				return ocEmail.Text.Trim();
			}
			set
			{
				// A null value leaves the field unchanged, so a missing saved setting does not
				// clear what is shown.
				if ( value != null ) 
				{
					ocEmail.Text = value;
				}
			}
		}

		public string Password
		{
			get
			{
				return ocPassword.Text.Trim();
			}
			
			set
			{
				if ( value != null ) 
				{
					ocPassword.Text = value;
				}
			}
		}

		public string Key
		{
			get
			{
				// Empty until a wrapper is set.
				if ( wrapper != null )
					return wrapper.Account.ActivationKey;

				return string.Empty;
			}
		}

		public event EventHandler Success
		{
			// The synchronized accessors lock while adding or removing handlers, so subscribing
			// from several threads does not lose a handler.
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add 
			{
				m_Success += value;
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove 
			{
				m_Success -= value;
			}
		}

		protected virtual void OnSuccess()
		{
			// Attaching handlers is optional; with none attached, nothing is raised.
			if ( m_Success != null ) 
			{
				m_Success( this, EventArgs.Empty );
			}
		}

		/// <summary>
		/// Returns the wrapper
		/// </summary>
		public GWSWrapper Wrapper
		{
			get { return wrapper; }
			set { wrapper = value; }
		}

		private GWSResponseType TryActivateAccount() 
		{	
			// We disable the activate button
			activateButton.Enabled = false;

			// We show to the user that we are looking for
			FindForm().Cursor = Cursors.WaitCursor;

			// Pumping messages lets the disabled button and the wait cursor appear before the
			// blocking service call.
			System.Windows.Forms.Application.DoEvents();

			// With no wrapper the call is skipped and None is returned, which the caller reports as
			// an error.
			GWSResponseType responseType = GWSResponseType.None;

			// We call the treatment
			if ( wrapper != null ) 
			{ 
				responseType = wrapper.ActivateAccount( new GWSAccount( Email, Password ) );
			}

			// We restore the cursor and enable the activate button
			FindForm().Cursor = Cursors.Default;

			// The button is turned back on here even after success; the caller disables it again
			// in that case.
			activateButton.Enabled = true;

			// Processes pending messages so the restored cursor shows before the caller handles
			// the result.
			System.Windows.Forms.Application.DoEvents();

			return responseType;
		}
		
	}
}
