using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;

namespace MibeTo.Import.Framework.Layer
{
	/// <summary>
	/// Choix de la base Microsoft Access et de la requête : même surface que OleDBLayer, la
	/// chaine de connexion étant faite à partir du fichier choisi.
	/// </summary>
	public class AccessLayer : System.Windows.Forms.Form
	{
		/// <summary>
		/// Fournisseur OLE DB des fichiers Access (.mdb).
		/// </summary>
		private const string PROVIDER = "Microsoft.Jet.OLEDB.4.0";

		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox sql;
		private System.Windows.Forms.Button test;
		private System.Windows.Forms.TextBox filePath;
		private System.Windows.Forms.Button browseButton;
		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Constructeur
		/// </summary>
		public AccessLayer()
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();

			// Same one-pixel separator above the buttons as OleDBLayer.
			Control control = new Control();
			control.Location=new Point(0,cancelButton.Top-12);
			control.Size = new Size(this.Width,1);
			control.BackColor = Color.Black;
			this.Controls.Add(control);
		}

		/// <summary>
		/// Chaine de connexion OLE DB vers le fichier choisi
		/// </summary>
		public string ConnectionString
		{
			get
			{
				return "Provider=" + PROVIDER + ";Data Source=" + filePath.Text.Trim();
			}
		}

		/// <summary>
		/// Requete sql
		/// </summary>
		public string Sql
		{
			get
			{
				return sql.Text;
			}
		}

		/// <summary>
		/// Valeurs valides : le fichier existe et la requête s'exécute.
		/// </summary>
		private bool IsValid
		{
			get
			{
				if (System.IO.File.Exists(filePath.Text.Trim()) == false)
				{
					return false;
				}
				bool success=false;
				TestConnection(out success,false);
				return success;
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
			this.browseButton = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.sql = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.test = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// cancelButton
			// 
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cancelButton.Location = new System.Drawing.Point(272, 192);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 9;
			this.cancelButton.Text = "Annuler";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// okButton
			// 
			this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.okButton.Location = new System.Drawing.Point(176, 192);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 7;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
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
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(320, 23);
			this.label1.TabIndex = 6;
			this.label1.Text = "Indiquer la base de données Microsoft Access";
			// 
			// sql
			// 
			this.sql.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.sql.Location = new System.Drawing.Point(8, 104);
			this.sql.Multiline = true;
			this.sql.Name = "sql";
			this.sql.Size = new System.Drawing.Size(336, 64);
			this.sql.TabIndex = 4;
			this.sql.Text = "SELECT * FROM <TableName>";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 72);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(320, 23);
			this.label2.TabIndex = 11;
			this.label2.Text = "Indiquer la requete SQL";
			// 
			// test
			// 
			this.test.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.test.Location = new System.Drawing.Point(8, 192);
			this.test.Name = "test";
			this.test.Size = new System.Drawing.Size(88, 23);
			this.test.TabIndex = 5;
			this.test.Text = "Tester";
			this.test.Click += new System.EventHandler(this.test_Click);
			// 
			// AccessLayer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(362, 224);
			this.Controls.Add(this.test);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.sql);
			this.Controls.Add(this.browseButton);
			this.Controls.Add(this.filePath);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "AccessLayer";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Configuration";
			this.ResumeLayout(false);

		}

		private void browseButton_Click(object sender, System.EventArgs e)
		{
			using(OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = "Base de données Microsoft Access (*.mdb)|*.mdb|Tous les fichiers (*.*)|*.*";
				dialog.CheckFileExists = true;
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					this.filePath.Text = dialog.FileName;
				}
			}
		}

		/// <summary>
		/// The dialog only closes with OK after a silent connection and query test succeeds;
		/// otherwise it stays open with a warning.
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			//teste les valeurs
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

		private void test_Click(object sender, System.EventArgs e)
		{
			bool success=false;
			TestConnection(out success,true);
		}

		/// <summary>
		/// On success the file opened and the query could be read. The query is run through a
		/// reader, so the test reads the source without changing it. Messages appear only when
		/// showMessage is true.
		/// </summary>
		private void TestConnection(out bool success, bool showMessage)
		{
			OleDbConnection connection=null;
			OleDbCommand command = null;
			OleDbDataReader reader = null;
			try
			{
				connection = new OleDbConnection(ConnectionString);
				connection.Open();

				command = connection.CreateCommand();
				command.CommandText = this.Sql;
				reader = command.ExecuteReader();

				success=true;
				if (showMessage)
					MessageBox.Show(Res.UI_SUCCESS_TEST,"MibeTo",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
			catch(Exception ex)
			{
				if (showMessage)
					MessageBox.Show(ex.Message,"MibeTo",MessageBoxButtons.OK,MessageBoxIcon.Error);
				success = false;
			}
			finally
			{
				if (reader != null)
					reader.Close();

				if (command != null)
					command.Dispose();

				if (connection != null)
				{
					connection.Close();
					connection.Dispose();
				}
			}
		}
	}
}
