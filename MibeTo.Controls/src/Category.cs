/*
 * Draws a clickable tile with an optional image at the top-left and a bold title and smaller
 * description beside it, all painted by the control itself. Entering or leaving with the pointer
 * flips a flag and repaints. While the pointer is over the tile, a rounded rectangle with a
 * white-to-blue vertical gradient and a gray border is drawn behind the content. Setting Title,
 * Description or Image invalidates the control, so the next paint shows the new value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace MibeTo.Controls
{
	public class Category :  System.Windows.Forms.Control
	{
		private string m_title  = string.Empty;
		private string m_description = string.Empty;
		private bool m_isMouseOver = false;
		private Image m_image = null;
		private System.Drawing.Font  m_fontTitle = new Font ("Tahoma", 10.0f, FontStyle.Bold , GraphicsUnit.Point, 0);
		private System.Drawing.Font  m_fontDescription = new Font ("Tahoma", 8.25f, FontStyle.Regular , GraphicsUnit.Point, 0);
		private System.Drawing.Color gradientTop		= Color.White;
		private System.Drawing.Color gradientBottom		= Color.FromArgb(153, 198, 241);

		public Category()
		{
			// Double buffering, painting only in WM_PAINT and the empty OnPaintBackground together
			// stop flicker, since the background is never erased separately. OnPaint clears to
			// BackColor itself.
			this.SetStyle(	ControlStyles.UserPaint
							| ControlStyles.DoubleBuffer
							| ControlStyles.AllPaintingInWmPaint, true);
			this.Cursor = Cursors.Hand;
		}
			
		public string Title
		{
			get{return m_title;}
			set
			{
				m_title = value;
				this.Invalidate();
			}
		}
		
		public string Description
		{
			get{return m_description;}
			set
			{
				m_description = value;
				this.Invalidate();
			}
		}

		public Image Image
		{
			get{return m_image;}
			set
			{
				m_image = value;
				this.Invalidate();
			}
		}


		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			//	Do nothing.. The OnPaint will do everything!
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			e.Graphics.Clear(BackColor);

			if (m_isMouseOver)
			{
				// Insetting by one pixel on each side keeps the 1-pixel border inside the client
				// area. A 200x48 tile gets a 198x46 highlight at (1,1).
				Rectangle r = ClientRectangle;
				r.Width -= 2;
				r.Height -= 2;
				r.X += 1;
				r.Y += 1;
				DrawSelectedItem(e.Graphics, r);
			}
            
			//	Draws the image if any..
			if (m_image != null)
				e.Graphics.DrawImage(m_image, 4, 4);
			
			//	Draw the rest of the control
			using (SolidBrush sb = new SolidBrush(Color.Black))
			{
				// Text starts at x=56 to leave room for an image drawn at (4,4). The description
				// sits 18 pixels below the title.
				e.Graphics.DrawString(Title, m_fontTitle, sb, 56, 4);
				e.Graphics.DrawString(Description, m_fontDescription, sb, 56, 22);
			}
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter (e);
			m_isMouseOver = true;
			Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);
			m_isMouseOver = false;
			Invalidate();
		}

		private void DrawSelectedItem(Graphics g, Rectangle outerRect)
		{
			// Antialiasing is switched on only for the rounded highlight and then restored, so the
			// image and text drawn afterward use the previous mode.
			SmoothingMode mode = g.SmoothingMode;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			FillRoundRectangle(g, outerRect, gradientTop, gradientBottom);
			DrawRoundRectangle(g, outerRect, Color.Gray);
			g.SmoothingMode = mode;
		}

		private void FillRoundRectangle(Graphics g, Rectangle bounds, Color startColor, Color endColor)
		{
			// The 90-degree angle makes the gradient run from top to bottom across the bounds.
			using (LinearGradientBrush brush = new LinearGradientBrush(bounds, startColor, endColor, 90, false))
			{
				FillRoundRect(g, brush, bounds.X, bounds.Y, bounds.Width, bounds.Height, 5);
			}
		}

		private void DrawRoundRectangle(Graphics g, Rectangle bounds, Color borderColor)
		{
			using (Pen p = new Pen(borderColor))
			{
				DrawRoundRect(g, p, bounds.X, bounds.Y, bounds.Width, bounds.Height, 5);
			}
		}


		/// <summary>
		/// Builds a closed path clockwise from the top-left: top edge, top-right arc starting at
		/// 270 degrees, right edge, bottom-right arc from 0, bottom edge, bottom-left arc from 90,
		/// left edge, top-left arc from 180. Each arc spans a box of side 2*radius, and
		/// GraphicsPath joins each segment to the next, so the outline stays continuous.
		/// </summary>
		private void FillRoundRect(Graphics g, Brush b, float x, float y, float width, float height, float radius)
		{
			GraphicsPath gp = new GraphicsPath();
			gp.AddLine(x + radius, y, x + width - (radius * 2), y);
			gp.AddArc(x + width - (radius * 2), y, (radius * 2), (radius * 2), 270, 90);
			gp.AddLine(x + width, y + radius, x + width, y + height - (radius * 2));
			gp.AddArc(x + width - (radius * 2), y + height - (radius * 2), (radius * 2), (radius * 2), 0, 90);
			gp.AddLine(x + width - (radius * 2), y + height, x + radius, y + height);
			gp.AddArc(x, y + height - (radius * 2), (radius * 2), (radius * 2), 90, 90);
			gp.AddLine(x, y + height - (radius * 2), x, y + radius);
			gp.AddArc(x, y, (radius * 2), (radius * 2), 180, 90);
			gp.CloseFigure();
			g.FillPath(b, gp);
			gp.Dispose();
		}

		/// <summary>
		/// Traces the same outline as FillRoundRect but strokes it with the pen, so the border
		/// lines up with the fill.
		/// </summary>
		private void DrawRoundRect(Graphics g, Pen p, float x, float y, float width, float height, float radius)
		{
			GraphicsPath gp = new GraphicsPath();
			gp.AddLine(x + radius, y, x + width - (radius * 2), y);
			gp.AddArc(x + width - (radius * 2), y, (radius * 2), (radius * 2), 270, 90);
			gp.AddLine(x + width, y + radius, x + width, y + height - (radius * 2));
			gp.AddArc(x + width - (radius * 2), y + height - (radius * 2), (radius * 2), (radius * 2), 0, 90);
			gp.AddLine(x + width - (radius * 2), y + height, x + radius, y + height);
			gp.AddArc(x, y + height - (radius * 2), (radius * 2), (radius * 2), 90, 90);
			gp.AddLine(x, y + height - (radius * 2), x, y + radius);
			gp.AddArc(x, y, (radius * 2), (radius * 2), 180, 90);
			gp.CloseFigure();
			g.DrawPath(p, gp);
			gp.Dispose();
		}
	}
}
