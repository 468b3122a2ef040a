using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MibeTo.Import.Framework.Layer
{
	/// <summary>
	/// Choix du fichier CSV et de son séparateur.
	/// </summary>
	public class CSVLayer : System.Windows.Forms.Form
	{
		/// <summary>
		/// Entrée de la liste des séparateurs qui désigne le caractère de tabulation.
		/// </summary>
		private const string TAB_SEPARATOR = "Tabulation";

		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox filePath;
		private System.Windows.Forms.Button browseButton;
		private System.Windows.Forms.ComboBox separator;
		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Constructeur
		/// </summary>
		public CSVLayer()
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();

			// Same one-pixel separator above the buttons as the other source dialogs.
			Control control = new Control();
			control.Location=new Point(0,cancelButton.Top-12);
			control.Size = new Size(this.Width,1);
			control.BackColor = Color.Black;
			this.Controls.Add(control);
		}

		/// <summary>
		/// Chemin du fichier CSV
		/// </summary>
		public string CSVFilePath
		{
			get
			{
				return filePath.Text.Trim();
			}
		}

		/// <summary>
		/// Séparateur des colonnes : le premier caractère saisi, ';' par défaut (celui de
		/// CSVDocument).
		/// </summary>
		public char Separator
		{
			get
			{
				if (separator.Text == TAB_SEPARATOR)
				{
					return '\t';
				}
				if (separator.Text.Length == 0)
				{
					return ';';
				}
				return separator.Text[0];
			}
		}

		/// <summary>
		/// The CSVDocument constructor throws when the file is missing and nothing above catches
		/// it, so the file is checked here.
		/// </summary>
		private bool IsValid
		{
			get
			{
				return (this.CSVFilePath.Length > 0) && System.IO.File.Exists(this.CSVFilePath);
			}
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.filePath = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.browseButton = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.separator = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// cancelButton
			// 
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cancelButton.Location = new System.Drawing.Point(272, 144);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 6;
			this.cancelButton.Text = "Annuler";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// okButton
			// 
			this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.okButton.Location = new System.Drawing.Point(176, 144);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 5;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(320, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Indiquer le fichier CSV (la première ligne donne le nom des colonnes)";
			// 
			// filePath
			// 
			this.filePath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.filePath.Location = new System.Drawing.Point(8, 40);
			this.filePath.Name = "filePath";
			this.filePath.Size = new System.Drawing.Size(296, 21);
			this.filePath.TabIndex = 1;
			this.filePath.Text = "";
			// 
			// browseButton
			// 
			this.browseButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.browseButton.Location = new System.Drawing.Point(312, 40);
			this.browseButton.Name = "browseButton";
			this.browseButton.Size = new System.Drawing.Size(32, 21);
			this.browseButton.TabIndex = 2;
			this.browseButton.Text = "...";
			this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 80);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(160, 23);
			this.label2.TabIndex = 3;
			this.label2.Text = "Séparateur des colonnes";
			// 
			// separator
			// 
			this.separator.Items.AddRange(new object[] {
															";",
															",",
															TAB_SEPARATOR});
			this.separator.Location = new System.Drawing.Point(176, 80);
			this.separator.Name = "separator";
			this.separator.Size = new System.Drawing.Size(128, 21);
			this.separator.TabIndex = 4;
			this.separator.Text = ";";
			// 
			// CSVLayer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(362, 176);
			this.Controls.Add(this.separator);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.browseButton);
			this.Controls.Add(this.filePath);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "CSVLayer";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Configuration";
			this.ResumeLayout(false);

		}

		private void browseButton_Click(object sender, System.EventArgs e)
		{
			using(OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = "Fichiers CSV (*.csv;*.txt)|*.csv;*.txt|Tous les fichiers (*.*)|*.*";
				dialog.CheckFileExists = true;
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					this.filePath.Text = dialog.FileName;
				}
			}
		}

		/// <summary>
		/// The dialog closes with OK only on an existing file; otherwise it stays open with a
		/// warning.
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			if (IsValid)
			{
				this.DialogResult = DialogResult.OK;
			}
			else
			{
				MessageBox.Show(Res.UI_INVALID_ARGS,"MibeTo",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}
	}
}
