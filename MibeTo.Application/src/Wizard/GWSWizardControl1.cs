/*
 * First page of the account wizard: a welcome text and two radio buttons, one for using an
 * existing account and one for creating a new one. Its texts come from resource strings. The
 * existing-account option is checked by default, so CreateAccount stays false unless the user
 * picks the other option.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace MibeTo.Application.Wizard
{
	internal class GWSWizardControl1 : System.Windows.Forms.UserControl
	{
		private const string SELECT_FILE = "Vous n'avez pas selectionné de fichier.";
		private System.Windows.Forms.RadioButton rdNewAccount;
		private System.Windows.Forms.RadioButton rdSelectAccount;
		private System.Windows.Forms.Label welcomeLabel;
		private System.ComponentModel.Container components = null;

		public GWSWizardControl1(IApplication application)
		{		
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();
			welcomeLabel.Text = application.GetResourceString("WZD_GWS_WELCOME");
			rdSelectAccount.Text = application.GetResourceString("WZD_GWS_OPTION1");                
			rdNewAccount.Text = application.GetResourceString("WZD_GWS_OPTION2");
		}

		/// <summary>
		/// True only when the new-account option is checked; the owning step reads this when it
		/// closes.
		/// </summary>
		public bool CreateAccount
		{
			get { return rdNewAccount.Checked; }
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
			this.rdNewAccount = new System.Windows.Forms.RadioButton();
			this.rdSelectAccount = new System.Windows.Forms.RadioButton();
			this.welcomeLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// rdNewAccount
			// 
			this.rdNewAccount.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.rdNewAccount.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rdNewAccount.Location = new System.Drawing.Point(16, 192);
			this.rdNewAccount.Name = "rdNewAccount";
			this.rdNewAccount.Size = new System.Drawing.Size(416, 32);
			this.rdNewAccount.TabIndex = 1;
			this.rdNewAccount.Text = "#Je souhaite créer un compte et bénéficier de 30 jours d\'essais";
			// 
			// rdSelectAccount
			// 
			this.rdSelectAccount.Checked = true;
			this.rdSelectAccount.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rdSelectAccount.Location = new System.Drawing.Point(16, 160);
			this.rdSelectAccount.Name = "rdSelectAccount";
			this.rdSelectAccount.Size = new System.Drawing.Size(416, 24);
			this.rdSelectAccount.TabIndex = 2;
			this.rdSelectAccount.TabStop = true;
			this.rdSelectAccount.Text = "#Je possède un compte Global Wine Stock";
			// 
			// welcomeLabel
			// 
			this.welcomeLabel.Location = new System.Drawing.Point(8, 8);
			this.welcomeLabel.Name = "welcomeLabel";
			this.welcomeLabel.Size = new System.Drawing.Size(416, 144);
			this.welcomeLabel.TabIndex = 6;
			this.welcomeLabel.Text = "Nom";
			// 
			// GWSWizardControl1
			// 
			this.Controls.Add(this.welcomeLabel);
			this.Controls.Add(this.rdSelectAccount);
			this.Controls.Add(this.rdNewAccount);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "GWSWizardControl1";
			this.Size = new System.Drawing.Size(440, 232);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
