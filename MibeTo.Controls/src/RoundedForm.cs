/*
 * Clips a borderless form to a rectangle with 12-pixel rounded corners, traces that outline in
 * gray, and paints the form's Text inside a 10-pixel margin. With AutoCenter set, layout centres
 * every child control horizontally and the text is centred both ways. The AutoCenter setter reruns
 * layout and repaints, so a change shows at once.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MibeTo.Controls
{
	/// <summary>
	/// Borderless form with rounded corners that paints its own Text; with AutoCenter the text
	/// and the child controls are centred across the form.
	/// </summary>
	public class RoundedForm : Form
	{
		private const int RADIUS = 12;
		private const int PADDING = 10;

		private bool m_autoCenter = false;

		public RoundedForm()
		{
			this.SetStyle(	ControlStyles.UserPaint
							| ControlStyles.DoubleBuffer
							| ControlStyles.AllPaintingInWmPaint
							| ControlStyles.ResizeRedraw, true);
			this.FormBorderStyle = FormBorderStyle.None;
		}

		public bool AutoCenter
		{
			get{return m_autoCenter;}
			set
			{
				m_autoCenter = value;
				this.PerformLayout();
				this.Invalidate();
			}
		}

		/// <summary>
		/// Builds four quarter arcs, each in a 24x24 box at one corner, taken clockwise from the
		/// top-left, and the path joins them with the straight edges. For a 200x100 form, the
		/// top-right box starts at x 176.
		/// </summary>
		private GraphicsPath GetRoundedPath(int width, int height)
		{
			int d = RADIUS * 2;
			GraphicsPath path = new GraphicsPath();
			path.AddArc(0, 0, d, d, 180, 90);
			path.AddArc(width - d, 0, d, d, 270, 90);
			path.AddArc(width - d, height - d, d, d, 0, 90);
			path.AddArc(0, height - d, d, d, 90, 90);
			path.CloseFigure();
			return path;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// The region is set only once the form is wider and taller than 24 pixels, so the
			// corner boxes do not overlap. A smaller form keeps its last region.
			if (this.Width > RADIUS * 2 && this.Height > RADIUS * 2)
				this.Region = new Region(GetRoundedPath(this.Width, this.Height));
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			if (m_autoCenter)
			{
				foreach (Control control in this.Controls)
				{
					// Only Left changes; for example, a 100-pixel control in a 300-pixel client
					// area goes to x 100.
					control.Left = (this.ClientSize.Width - control.Width) / 2;
				}
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			// The outline uses width-1 and height-1, so its right and bottom edges fall on the
			// last pixel inside the region.
			using (GraphicsPath path = GetRoundedPath(this.Width - 1, this.Height - 1))
			{
				e.Graphics.DrawPath(Pens.Gray, path);
			}
			Rectangle r = new Rectangle(PADDING, PADDING, this.ClientSize.Width - 2 * PADDING, this.ClientSize.Height - 2 * PADDING);
			using (StringFormat format = new StringFormat())
			using (SolidBrush brush = new SolidBrush(this.ForeColor))
			{
				if (m_autoCenter)
				{
					format.Alignment = StringAlignment.Center;
					format.LineAlignment = StringAlignment.Center;
				}
				e.Graphics.DrawString(this.Text, this.Font, brush, r, format);
			}
		}
	}
}
