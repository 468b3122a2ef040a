/*
 * Wizard page that holds connection settings: a checkbox for allowing remote connection and text
 * boxes for a proxy and a navigator path. These are exposed directly as AllowRemoteConnection,
 * Proxy and Navigator. The constructor lays out the controls and then replaces their designer
 * captions with resource strings from the application.
 */
namespace MibeTo.Application.Wizard
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using MibeTo.Controls;
	using MibeTo.Controls.Helper;

	internal class ConfigMibeToWizardControl : System.Windows.Forms.UserControl
	{
		#region Static

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox chkAllowRemote;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private MibeTo.Controls.OCButton btnChooseFile;
		private MibeTo.Controls.OCTextBox txtProxy;
		private MibeTo.Controls.OCTextBox txtNavigator;
		/// <summary> 
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion

		#region Ctor & Init

		public ConfigMibeToWizardControl(IApplication application)
		{
			//
			// Requis pour la prise en charge du Concepteur Windows.Forms
			//
			InitializeComponent();

			// This must follow InitializeComponent, which sets the button's Image to null.
			this.btnChooseFile.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.open.gif");
			
			// Load settings
			this.chkAllowRemote.Text	= application.GetResourceString("WZD_CFG_STEP2_REMOTE");
			this.groupBox1.Text			= application.GetResourceString("WZD_CFG_STEP2_GROUP");

			this.label1.Text			= application.GetResourceString("WZD_CFG_STEP2_PROXY");
			this.label2.Text			= application.GetResourceString("WZD_CFG_STEP2_NAVIGATOR");
		}

		#endregion

		#region Method & Properties

		public bool AllowRemoteConnection
		{
			get	{ return chkAllowRemote.Checked;	}
			set {  chkAllowRemote.Checked = value;	}
		}

		/// <summary>
		/// These properties read and write the controls directly, so the values are as current as
		/// the user's last edit and no validation is applied.
		/// </summary>
		public string Navigator
		{
			get { return txtNavigator.Text;	}
			set { txtNavigator.Text = value; }
		}

		public string Proxy
		{
			get { return txtProxy.Text; }
			set { txtProxy.Text = value; }
		}

		#endregion

		#region Dispose

		/// <summary> 
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Only container-held components are disposed here; the child controls are
				// released by base.Dispose.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Windows.Cellar.Form Designer generated code

		private void btnChooseFile_Click(object sender, System.EventArgs e)
		{
			// The dialog is disposed when the using block ends. Only an OK result overwrites the
			// navigator path, so cancelling leaves the text as it was.
			using (OpenFileDialog dlgOpenWave = new OpenFileDialog())
			{
				dlgOpenWave.DefaultExt	= "exe";
				dlgOpenWave.Filter = "Fichiers Executables (*.exe)|*.exe";
				if(dlgOpenWave.ShowDialog() == DialogResult.OK)
				{
					txtNavigator.Text =dlgOpenWave.FileName;
				}
			}
		}

		#region InitializeComponent

		/// <summary> 
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.txtNavigator = new MibeTo.Controls.OCTextBox();
			this.txtProxy = new MibeTo.Controls.OCTextBox();
			this.btnChooseFile = new MibeTo.Controls.OCButton();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.chkAllowRemote = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.txtNavigator);
			this.groupBox1.Controls.Add(this.txtProxy);
			this.groupBox1.Controls.Add(this.btnChooseFile);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.chkAllowRemote);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(424, 216);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Paramètres de connexion";
			// 
			// txtNavigator
			// 
			this.txtNavigator.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtNavigator.Location = new System.Drawing.Point(16, 176);
			this.txtNavigator.Name = "txtNavigator";
			this.txtNavigator.Size = new System.Drawing.Size(344, 20);
			this.txtNavigator.TabIndex = 10;
			this.txtNavigator.Text = "";
			// 
			// txtProxy
			// 
			this.txtProxy.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtProxy.Location = new System.Drawing.Point(16, 112);
			this.txtProxy.Name = "txtProxy";
			this.txtProxy.Size = new System.Drawing.Size(344, 20);
			this.txtProxy.TabIndex = 9;
			this.txtProxy.Text = "";
			// 
			// btnChooseFile
			// 
			this.btnChooseFile.BackColor = System.Drawing.Color.Transparent;
			this.btnChooseFile.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnChooseFile.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnChooseFile.Image = null;
			this.btnChooseFile.Location = new System.Drawing.Point(375, 173);
			this.btnChooseFile.Name = "btnChooseFile";
			this.btnChooseFile.Size = new System.Drawing.Size(32, 24);
			this.btnChooseFile.TabIndex = 5;
			this.btnChooseFile.Click += new System.EventHandler(this.btnChooseFile_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 144);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(360, 23);
			this.label2.TabIndex = 3;
			this.label2.Text = "Emplacement de mon navigateur internet";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 80);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(368, 23);
			this.label1.TabIndex = 1;
			this.label1.Text = "Adresse de mon proxy - http://monproxy:80/";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chkAllowRemote
			// 
			this.chkAllowRemote.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.chkAllowRemote.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkAllowRemote.Location = new System.Drawing.Point(16, 24);
			this.chkAllowRemote.Name = "chkAllowRemote";
			this.chkAllowRemote.Size = new System.Drawing.Size(400, 48);
			this.chkAllowRemote.TabIndex = 0;
			this.chkAllowRemote.Text = "Autoriser MibeTo à se connecter au site ";
			// 
			// ConfigMibeToWizardControl
			// 
			this.Controls.Add(this.groupBox1);
			this.Name = "ConfigMibeToWizardControl";
			this.Size = new System.Drawing.Size(440, 232);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
	}
}
