/*
 * Paints a status panel itself: a one-pixel black frame, a vertical gradient between
 * AppConstants.START_COLOR and END_COLOR, and the control's Text in gray. The text is centred, cut
 * off with an ellipsis when too long, and drawn only in whole lines. The string format is built on
 * the first paint and kept for later ones. In the designer the panel is only cleared to BackColor.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MibeTo.Framework.Core;

namespace MibeTo.Application.Component
{
	/// <summary>
	/// Summary description for StatusBarPanel.
	/// </summary>
	public class StatusBarPanel : Panel
	{
		private StringFormat format = null;

		public StatusBarPanel()
		{
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.Opaque, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            UpdateStyles();
		}

        private void Draw(System.Drawing.Graphics g, Rectangle bounds)
        {
            using (System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Color.Black))
            {
                g.DrawRectangle(p, bounds.X, bounds.Y, bounds.Width, bounds.Height);
            }
            // An angle of 90 makes the gradient run from START_COLOR at the top to END_COLOR at
            // the bottom.
            using (System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(bounds, AppConstants.START_COLOR, AppConstants.END_COLOR, 90F, false))
            {
                g.FillRectangle(brush, bounds.X, bounds.Y, bounds.Width, bounds.Height);
            }
        }

		protected override void OnPaint(PaintEventArgs e)
		{
			// Skips the custom drawing in the designer, where the panel is only cleared to
			// BackColor.
			if (DesignMode)
			{
				e.Graphics.Clear(this.BackColor);
				return;
			}
			
            // Built once and reused. LineLimit keeps a partly visible last line from being drawn.
            if (this.format == null)
			{
				this.format = (StringFormat)StringFormat.GenericDefault.Clone();
				this.format.Alignment = StringAlignment.Center;
				this.format.LineAlignment = StringAlignment.Center;
				this.format.Trimming = StringTrimming.EllipsisCharacter;
				this.format.FormatFlags = StringFormatFlags.LineLimit;
				
			}

            //Draw Background
            Rectangle bounds = this.ClientRectangle;
            // Shrinking by one pixel keeps the frame's right and bottom lines inside the client
            // area, since DrawRectangle covers Width + 1 pixels.
            bounds.Width -= 1;
            bounds.Height -= 1;
            this.Draw(e.Graphics, bounds);

            //Draw Text
            using (System.Drawing.SolidBrush textBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Gray))
            {
                e.Graphics.DrawString(this.Text, this.Font, textBrush, bounds, this.format);
            }
		}







        /// <summary>
        /// Empty because the opaque style and OnPaint already cover the whole client area.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            //no need
        }
    }
}
