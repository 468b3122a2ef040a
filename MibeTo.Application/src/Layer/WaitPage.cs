using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace MibeTo.Application.Layer
{
	/// <summary>
	/// Provides a waitpage.
	/// </summary>
	internal class WaitPage : MibeTo.Controls.RoundedForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public WaitPage()
		{
			InitializeComponent();

			//Tells that the controls are centered...
			this.AutoCenter = true;
		}
		

		/// <summary> 
		/// Clean up any resources being used.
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

		/// <summary>
		/// Force the painting and tells that the text has changed.
		/// </summary>
		public override string Text {
			get {
				return base.Text;
			}
			set 
			{
				base.Text = value;
				// Forces a repaint so the new text appears at once. The form has no border, so no
				// title bar shows the text.
				base.Invalidate();
			}
		}

		#region Windows Form Designer generated code

		private void InitializeComponent() 
		{
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(7, 19);
			this.ClientSize = new System.Drawing.Size(328, 136);
			this.ControlBox = false;
			this.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ForeColor = System.Drawing.Color.DimGray;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "WaitPage";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "WaitPage";

		}
		#endregion "Windows Form Designer generated code"
	}
}
