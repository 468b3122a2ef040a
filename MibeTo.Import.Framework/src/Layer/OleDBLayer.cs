/*
 * Dialog that collects an OleDB connection string and an SQL statement and checks them by running
 * the statement against the source. The Test and OK buttons share TestConnection: Test reports the
 * outcome in a message box, while OK runs it silently through IsValid and closes with
 * DialogResult.OK only on success. Callers read ConnectionString and Sql once the dialog returns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;

namespace MibeTo.Import.Framework.Layer
{
	/// <summary>
	/// Description résumée de OleDBLayer.
	/// </summary>
	public class OleDBLayer : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox sql;
		private System.Windows.Forms.Button test;
		private System.Windows.Forms.TextBox connectionString;
		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Constructeur
		/// </summary>
		public OleDBLayer()
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();

			// Positions the form at the mouse position converted into this form's client
			// coordinates.
			this.Location = PointToClient(Control.MousePosition);

			// A one-pixel black control as wide as the form draws a separator 12 pixels above the
			// button row; with the cancel button at Y 192, the line sits at Y 180.
			Control control = new Control();
			control.Location=new Point(0,cancelButton.Top-12);
			control.Size = new Size(this.Width,1);
			control.BackColor = Color.Black;
			this.Controls.Add(control);
		}

		/// <summary>
		/// Chaine de connexion
		/// </summary>
		public string ConnectionString
		{
			get
			{
				return connectionString.Text;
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
		/// Valeurs valides
		/// </summary>
		private bool IsValid
		{
			get
			{
				bool success=false;
				// Each read opens a real connection and runs the statement, with no message shown.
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
			this.connectionString = new System.Windows.Forms.TextBox();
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
			// connectionString
			// 
			this.connectionString.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.connectionString.Location = new System.Drawing.Point(8, 40);
			this.connectionString.Name = "connectionString";
			this.connectionString.Size = new System.Drawing.Size(336, 21);
			this.connectionString.TabIndex = 1;
			this.connectionString.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(320, 23);
			this.label1.TabIndex = 6;
			this.label1.Text = "Indiquer la chaine de connexion OleDB";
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
			// OleDBLayer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(362, 224);
			this.Controls.Add(this.test);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.sql);
			this.Controls.Add(this.connectionString);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "OleDBLayer";
			this.Text = "Configuration";
			this.ResumeLayout(false);

		}

		private void okButton_Click(object sender, System.EventArgs e)
		{
			//teste les valeurs
			if (IsValid)
			{
				// Setting DialogResult on a modal form closes it and hands OK back to the caller
				// of ShowDialog.
				this.DialogResult = DialogResult.OK;
			}
			else
			{
				MessageBox.Show("Les valeurs indiquées sont incorrectes.\nReportez-vous à l'aide en ligne pour plus d'informations.","MibeTo",MessageBoxButtons.OK,MessageBoxIcon.Warning);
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

		private void TestConnection(out bool success, bool showMessage)
		{
			OleDbConnection connection=null;
			OleDbCommand command = null;
			try
			{
				connection = new OleDbConnection(ConnectionString);
				connection.Open();

				command = connection.CreateCommand();
				command.CommandText = this.Sql;
				// Success only means the statement ran without throwing, so a SELECT is executed
				// as well.
				command.ExecuteNonQuery();

				success=true;
				if (showMessage)
					MessageBox.Show("Test réussi","MibeTo",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
			catch(Exception ex)
			{
				if (showMessage)
					MessageBox.Show(ex.Message,"MibeTo",MessageBoxButtons.OK,MessageBoxIcon.Error);
				success = false;
			}
			finally
			{
				if (command != null)
					command.Dispose();

				if (connection != null)
				{
					// This runs even when Open or the command failed, and the command is disposed
					// before its connection.
					connection.Close();
					connection.Dispose();
				}
			}
		}
	}
}
