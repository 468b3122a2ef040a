/*
 * Draws a small legend entry: a color swatch circle with a black outline, followed by the
 * control's text. The swatch diameter is tied to the control height, and the text starts just past
 * it. Setting LegendColor repaints at once, and painting is done fully in OnPaint.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace MibeTo.Application.Component
{
	public sealed class LegendLabel : Control
	{
		private Color legendColor = Color.Transparent;
		public Color LegendColor
		{
			get
			{
				return this.legendColor;
			}
			set
			{
				// Invalidate queues a repaint so the new swatch color shows without waiting for
				// another redraw.
				this.legendColor = value;
				this.Invalidate();
			}
		}

		public LegendLabel()
		{
            base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            base.SetStyle(ControlStyles.ResizeRedraw, true);
            base.SetStyle(ControlStyles.UserPaint, true);
            base.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // With Opaque set, and OnPaintBackground left empty below, no background is erased
            // before painting, so OnPaint must clear the surface itself.
            base.SetStyle(ControlStyles.Opaque, true);
            base.SetStyle(ControlStyles.DoubleBuffer, true);
            base.SetStyle(ControlStyles.StandardDoubleClick, true);
            this.UpdateStyles();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics graphics = e.Graphics;
			graphics.Clear(base.BackColor);
			graphics.SmoothingMode = SmoothingMode.AntiAlias;
			// Below 10 pixels only the cleared background is drawn, with no swatch and no text.
			if (base.Height < 10)
			{
				return;
			}
			// The circle is square to the height and sits at the top left: a height of 16 gives a
			// 14 by 14 circle, and the text then starts at x = 16, y = 2.
			Rectangle rect = new Rectangle(0, 0, base.Height - 2, base.Height - 2);
			this.DrawCircleItem(e.Graphics, rect);
			using (SolidBrush solidBrush2 = new SolidBrush(base.ForeColor))
			{
				graphics.DrawString(base.Text, base.Font, solidBrush2, (float)base.Height, 2f);
			}
		}

		/// <summary>
		/// Fills first and outlines second, so the black border stays visible over the fill.
		/// </summary>
		private void DrawCircleItem(Graphics g, Rectangle r)
		{
			using (SolidBrush solidBrush = new SolidBrush(this.legendColor))
			{
				g.FillEllipse(solidBrush, r);
			}
			using (Pen pen = new Pen(Color.Black))
			{
				g.DrawEllipse(pen, r);
			}
		}
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}
	}
}
