/*
 * Wizard step that collects where to save the new cellar file, its name and description, and
 * whether to start from the template or empty. Each change raises FileSelect so the host can
 * react. This covers choosing a file, toggling either radio button, leaving the name box and
 * leaving the description box. FilePath reports a path only when the label text ends with ".oc",
 * so the initial error text counts as no file.
 */
namespace MibeTo.Application.Wizard
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	using MibeTo.Controls;
	using MibeTo.Controls.Helper;

	using MibeTo.Live.Framework;

	class NewCellarWizardControl : System.Windows.Forms.UserControl
	{
		const string SELECT_FILE = "Vous n'avez pas selectionné de fichier.";

		#region Events
		public event EventHandler FileSelect;
		#endregion

		#region Controls
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton rdAlone;
		private System.Windows.Forms.RadioButton rdTemplate;
		private OCButton btnChooseFile;
		private System.Windows.Forms.Label lblFilePath;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private OCTextBox txtName;
		private OCComment txtDsc;
		#endregion

		#region Private members
		private System.ComponentModel.Container components = null;
		#endregion

		#region Constructor
		public NewCellarWizardControl(IApplication application)
		{
			InitializeComponent();

			// Both buttons share one handler. Switching options changes Checked on both, so
			// FileSelect is raised twice per switch.
			rdAlone.CheckedChanged += new EventHandler(rdAlone_CheckedChanged);
			rdTemplate.CheckedChanged += new EventHandler(rdAlone_CheckedChanged);

			// Replaces the Image that InitializeComponent set to null.
			this.btnChooseFile.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.open.gif");

			this.label1.Text = application.GetResourceString("WZD_NEW_STEP2_FILE"); 
			// The path label starts with this error text, shown in red by the designer settings,
			// until a file is chosen or FilePath is set.
			this.lblFilePath.Text = application.GetResourceString("WZD_NEW_STEP2_ERROR");
			this.label3.Text = application.GetResourceString("WZD_NEW_STEP2_NAME");
			this.label4.Text = application.GetResourceString("WZD_NEW_STEP2_DESCRIPTION");
			this.label2.Text = application.GetResourceString("WZD_NEW_STEP2_OPTIONS");
			this.rdTemplate.Text = application.GetResourceString("WZD_NEW_STEP2_TEMPLATE");
			this.rdAlone.Text = application.GetResourceString("WZD_NEW_STEP2_EMPTY");
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Does nothing when no one has subscribed.
		/// </summary>
		private void FireSelect()
		{
			if (FileSelect != null)
				FileSelect(this, EventArgs.Empty);		
		}
		#endregion

		#region Protected methods
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.rdAlone = new System.Windows.Forms.RadioButton();
			this.rdTemplate = new System.Windows.Forms.RadioButton();
			this.btnChooseFile = new MibeTo.Controls.OCButton();
			this.lblFilePath = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.txtName = new MibeTo.Controls.OCTextBox();
			this.txtDsc = new MibeTo.Controls.OCComment();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(320, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Selectionner l\'emplacement sur le disque de votre cave ";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rdAlone
			// 
			this.rdAlone.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rdAlone.Location = new System.Drawing.Point(16, 200);
			this.rdAlone.Name = "rdAlone";
			this.rdAlone.Size = new System.Drawing.Size(272, 24);
			this.rdAlone.TabIndex = 1;
			this.rdAlone.Text = "Créer une cave vide";
			// 
			// rdTemplate
			// 
			this.rdTemplate.Checked = true;
			this.rdTemplate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rdTemplate.Location = new System.Drawing.Point(16, 168);
			this.rdTemplate.Name = "rdTemplate";
			this.rdTemplate.Size = new System.Drawing.Size(408, 24);
			this.rdTemplate.TabIndex = 2;
			this.rdTemplate.TabStop = true;
			this.rdTemplate.Text = "Créer ma cave à partir du modèle (800 appellations, 400 cépages...)";
			// 
			// btnChooseFile
			// 
			this.btnChooseFile.BackColor = System.Drawing.Color.Transparent;
			this.btnChooseFile.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnChooseFile.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnChooseFile.Image = null;
			this.btnChooseFile.Location = new System.Drawing.Point(328, 6);
			this.btnChooseFile.Name = "btnChooseFile";
			this.btnChooseFile.Size = new System.Drawing.Size(32, 24);
			this.btnChooseFile.TabIndex = 3;
			this.btnChooseFile.Click += new System.EventHandler(this.btnChooseFile_Click);
			// 
			// lblFilePath
			// 
			this.lblFilePath.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblFilePath.ForeColor = System.Drawing.Color.Red;
			this.lblFilePath.Location = new System.Drawing.Point(16, 40);
			this.lblFilePath.Name = "lblFilePath";
			this.lblFilePath.Size = new System.Drawing.Size(400, 23);
			this.lblFilePath.TabIndex = 4;
			this.lblFilePath.Text = "Aucun fichier selectionné.";
			this.lblFilePath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(16, 144);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(400, 23);
			this.label2.TabIndex = 5;
			this.label2.Text = "Options";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 72);
			this.label3.Name = "label3";
			this.label3.TabIndex = 6;
			this.label3.Text = "Nom";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 104);
			this.label4.Name = "label4";
			this.label4.TabIndex = 7;
			this.label4.Text = "Description";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtName
			// 
			this.txtName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtName.Location = new System.Drawing.Point(120, 72);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(296, 20);
			this.txtName.TabIndex = 8;
			this.txtName.Text = "Ma cave";
			this.txtName.Leave += new System.EventHandler(this.txtDsc_Leave);
			// 
			// txtDsc
			// 
			this.txtDsc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtDsc.Location = new System.Drawing.Point(120, 104);
			this.txtDsc.Name = "txtDsc";
			this.txtDsc.Size = new System.Drawing.Size(296, 20);
			this.txtDsc.TabIndex = 9;
			this.txtDsc.Text = "";
			this.txtDsc.Leave += new System.EventHandler(this.txtDsc_Leave);
			// 
			// NewCellarWizardControl
			// 
			this.Controls.Add(this.txtDsc);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lblFilePath);
			this.Controls.Add(this.btnChooseFile);
			this.Controls.Add(this.rdTemplate);
			this.Controls.Add(this.rdAlone);
			this.Controls.Add(this.label1);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "NewCellarWizardControl";
			this.Size = new System.Drawing.Size(440, 232);
			this.ResumeLayout(false);
		}
		#endregion

		#region Event handlers
		/// <summary>
		/// A save dialog is used because the file is to be created. OverwritePrompt makes the user
		/// confirm before picking an existing file. If the dialog is cancelled, the label, its
		/// colour and the event are all left unchanged.
		/// </summary>
		private void btnChooseFile_Click(object sender, EventArgs e)
		{
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				// Adds ".oc" when the user types a name without an extension, so the FilePath
				// getter accepts the result.
				dlg.DefaultExt = "oc";
				dlg.Filter = "Fichiers MibeTo (*.oc)|*.oc";
				dlg.OverwritePrompt = true;
				
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					this.lblFilePath.Text = dlg.FileName;
					this.lblFilePath.ForeColor = Color.Black;				
					this.FireSelect();
				}
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Specifie si l'on copie un fichier template.
		/// </summary>
		public bool CreateFromTemplate
		{
			get {	return rdTemplate.Checked;			}
			set{	rdTemplate.Checked = value;			}
		}

		/// <summary>
		/// Chemin complet du fichier.
		/// </summary>
		public string FilePath
		{
			get 
			{	
				// EndsWith is case-sensitive here, so a name ending in ".OC" yields an empty
				// string.
				if (lblFilePath.Text.EndsWith(".oc"))
					return lblFilePath.Text;
				else
					return string.Empty;
			}
			// Sets the text and black colour whatever the value; the getter still returns empty
			// unless it ends with ".oc". This setter does not raise FileSelect.
			set 
			{	
				lblFilePath.Text = value;
				lblFilePath.ForeColor = Color.Black;
			}
		}

		/// <summary>
		/// Nom choisi pour la cave.
		/// </summary>
		public string CellarName
		{
			get {return this.txtName.Text;}
			set {this.txtName.Text = value;}
		}

		/// <summary>
		/// Description choisie pour la cave.
		/// </summary>
		public string CellarDescription
		{
			get {return this.txtDsc.Text;}
			set {this.txtDsc.Text = value;}
		}
		#endregion

		#region Internal Methods
		/// <summary>
		/// Switches to an empty cellar and stops the user from choosing the template. The Checked
		/// changes go through the radio handler and raise FileSelect.
		/// </summary>
		internal void DisableFromTemplate()
		{
			rdTemplate.Enabled = false;
			rdTemplate.Checked = false;
			rdAlone.Checked = true;		
		}
		#endregion

		private void rdAlone_CheckedChanged(object sender, EventArgs e)
		{
			FireSelect();		
		}
		
		/// <summary>
		/// Shared by the name and description boxes, so leaving either one raises FileSelect.
		/// </summary>
		private void txtDsc_Leave(object sender, EventArgs e)
		{
			FireSelect();				
		}
	}
}
