using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MibeTo.Controls;

namespace MibeTo.Application.Layer
{
	/// <summary>
	/// Description résumée de ReportProgressPage.
	/// </summary>
	public class ReportProgressPage : System.Windows.Forms.Form
	{
		/// <summary> 
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.ComponentModel.Container components = null;

		internal ReportProgressPage(IApplication application)
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();

			// The range is 0 to 100, so SetProgressPercent takes a plain percentage.
			this.progressBar1.Minimum = 0;
			this.progressBar1.Maximum = 100;

			this.Text = application.GetResourceString("RPT_PROGRESS_TITLE");
			this.label1.Text = application.GetResourceString("RPT_PROGRESS_TEXT");
		}

		/// <summary>
		/// Value must lie within 0 to 100 or the ProgressBar throws ArgumentOutOfRangeException.
		/// DoEvents lets the bar repaint while the caller keeps the UI thread busy.
		/// </summary>
		internal void SetProgressPercent(int value)
		{
			this.progressBar1.Value = value;
			System.Windows.Forms.Application.DoEvents();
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


		#region Code généré par le Concepteur Windows Form
		/// <summary> 
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(312, 48);
			this.label1.TabIndex = 0;
			this.label1.Text = "label1";
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(16, 56);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(312, 23);
			this.progressBar1.TabIndex = 1;
			// 
			// ReportProgressPage
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(346, 120);
			this.ControlBox = false;
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.label1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "ReportProgressPage";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "ReportProgressPage";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
