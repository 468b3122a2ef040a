/*
 * Modal dialog for editing one annotation. The Reason property maps straight to a single-line text
 * box capped at 40 characters. The two buttons close the form with OK or Cancel, and AcceptButton
 * and CancelButton also bind them to Enter and Escape.
 */
namespace MibeTo.AddIn.EvsaRex
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class MainForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox reason;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button validate;
		private System.Windows.Forms.Button cancel;
		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public MainForm()
		{
			//
			// Requis pour la prise en charge du concepteur Windows Forms
			//
			InitializeComponent();
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Lets the caller preload and read back the annotation without reaching the private text
		/// box.
		/// </summary>
		public string Reason
		{
			get{
				return this.reason.Text;
			}
			set{
				this.reason.Text = value;
			}
		}
		

		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>		
		private void InitializeComponent()
		{
			this.reason = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.validate = new System.Windows.Forms.Button();
			this.cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// reason
			// 
			this.reason.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.reason.Location = new System.Drawing.Point(72, 8);
			this.reason.MaxLength = 40;
			this.reason.Name = "reason";
			this.reason.Size = new System.Drawing.Size(304, 21);
			this.reason.TabIndex = 0;
			this.reason.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "Raison";
			// 
			// validate
			// 
			this.validate.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.validate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.validate.Location = new System.Drawing.Point(200, 40);
			this.validate.Name = "validate";
			this.validate.TabIndex = 2;
			this.validate.Text = "Valider";
			// 
			// cancel
			// 
			this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.cancel.Location = new System.Drawing.Point(296, 40);
			this.cancel.Name = "cancel";
			this.cancel.TabIndex = 4;
			this.cancel.Text = "Annuler";
			// 
			// MainForm
			// 
			this.AcceptButton = this.validate;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.cancel;
			this.ClientSize = new System.Drawing.Size(384, 78);
			this.Controls.Add(this.cancel);
			this.Controls.Add(this.validate);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.reason);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Suivi des anomalies";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
