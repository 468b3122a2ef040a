/*
 * Draws a one-line section title in the theme's title font, cut with an ellipsis when too wide. It
 * underlines the title with a one-pixel gradient along the bottom row.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MibeTo.Controls
{
	/// <summary>
	/// Section title: the text on one line, vertically centred, over an orange line fading to
	/// the right along the bottom edge.
	/// </summary>
	public class OCTitle : Control
	{
		public OCTitle()
		{
			this.SetStyle(	ControlStyles.UserPaint
							| ControlStyles.DoubleBuffer
							| ControlStyles.AllPaintingInWmPaint
							| ControlStyles.ResizeRedraw
							| ControlStyles.SupportsTransparentBackColor, true);
			// Not selectable, so a title never takes the focus.
			this.SetStyle(ControlStyles.Selectable, false);
			this.Font = MibeTo.Controls.Theme.Default.GetInstance().OCTitleFont;
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			// The text is drawn by OnPaint under UserPaint, so each text change needs a repaint.
			this.Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			using (StringFormat format = new StringFormat())
			using (SolidBrush brush = new SolidBrush(this.ForeColor))
			{
				format.LineAlignment = StringAlignment.Center;
				format.Trimming = StringTrimming.EllipsisCharacter;
				format.FormatFlags = StringFormatFlags.NoWrap;
				e.Graphics.DrawString(this.Text, this.Font, brush, this.ClientRectangle, format);
			}
			// A control with no width draws no line, since the gradient brush needs a non-empty
			// rectangle.
			if (this.Width > 0)
			{
				Rectangle line = new Rectangle(0, this.Height - 1, this.Width, 1);
				// At 0 degrees the gradient runs left to right, from the theme's pressed-button
				// colour to transparent, so the line fades out towards the right edge.
				using (LinearGradientBrush brush = new LinearGradientBrush(line, MibeTo.Controls.Theme.Default.GetInstance().OCButtonSelectedBackColor1, Color.Transparent, 0, false))
				{
					e.Graphics.FillRectangle(brush, line);
				}
			}
		}
	}
}
