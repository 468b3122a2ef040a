/*
 * Owner-drawn progress bar whose Value is read as a percentage: it paints a vertical blue gradient
 * from the left, then a black border and centred "Value%" text.
 */
namespace MibeTo.Import.Framework
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;

	public class ProgressBar : System.Windows.Forms.Control
	{
		private StringFormat formatString = null;
		private int m_value = 0;

		public ProgressBar()
		{
			// User painting with double buffering and Opaque, together with the empty
			// OnPaintBackground, leaves all drawing to OnPaint and limits flicker.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.Opaque, true);
			this.SetStyle(ControlStyles.StandardDoubleClick, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.UpdateStyles();

			// Formattage du texte !
			this.formatString = new StringFormat();
			this.formatString.Alignment = StringAlignment.Center;
			this.formatString.LineAlignment = StringAlignment.Center;

		}

		public int Value
		{
			get
			{
				return this.m_value;
			}
			set
			{
				// Repaints only when the value actually changes.
				if(this.m_value != value)
				{
					this.m_value = value;
					this.Invalidate();
				}
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if(this.DesignMode)
			{
				e.Graphics.Clear(this.BackColor);
				return;
			}

			// Width-1 and Height-1 keep the border's right and bottom edges inside the control.
			Rectangle rectSeg = new Rectangle(0, 0, this.Width-1, this.Height-1);

			e.Graphics.Clear(this.BackColor);
			// A zero or negative value draws no fill.
			if(this.Value > 0)
			{			
				// The fill width is rounded up: Value 33 on a 150-pixel control gives 49.5, drawn
				// as 50 pixels.
				double larg = Math.Ceiling((this.Value / 100.0) * this.Width);
				int l = Convert.ToInt32(larg);

				using(LinearGradientBrush lbr = new LinearGradientBrush (rectSeg, Color.FromArgb (221, 236, 254), Color.FromArgb (59, 97, 156), 90f, false))
				{
					Rectangle rect = new Rectangle (0, 0, l, this.Height);
					e.Graphics.FillRectangle (lbr, rect);
				}
			}

			// Cadre de la barre
			using(Pen pen = new Pen(Color.Black))
			{
				e.Graphics.DrawRectangle (pen, rectSeg);
			}

			// Ecriture du texte !
			using(SolidBrush brBlack = new SolidBrush(Color.Black))
			{
				e.Graphics.DrawString(this.Value.ToString() + "%", this.Font, brBlack, rectSeg, this.formatString);
			}
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			// Prevents the control from painting its background
		}
	}
}
