/*
 * Shows one service entry per 48-pixel row by building on the shared owner-drawn list box. The
 * base class paints either the selection highlight or the plain background, and this class then
 * draws the text on top. Each row has three text areas: the name at the top left, the author at
 * the top right, and the description underneath.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using MibeTo.Application.LiveService;


namespace MibeTo.Application.Component
{
    public class LiveServiceListBox : TodoListBox
    {
        public LiveServiceListBox()
            : base(48)
        {
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);
            if (e.Index < 0)
            {
                return;
            }
            SolidBrush solidBrush = new SolidBrush(Color.Black);
            // Every item must be a ServiceDescription, or this cast throws.
            ServiceDescription descriptor = (ServiceDescription)Items[e.Index];
            // For a 400-pixel-wide row, the name gets x 5 to 205, and the author gets a 190-pixel
            // box from x 205 that is right-aligned with an ellipsis.
            Rectangle rect = new Rectangle(e.Bounds.Location.X + 5, e.Bounds.Location.Y + 4, e.Bounds.Width - 200, 16);
            e.Graphics.DrawString(descriptor.Name, TitleFont, solidBrush, rect, leftStringFormat);

            rect = new Rectangle(e.Bounds.Width - 195, e.Bounds.Location.Y + 4, 190, 16);
            e.Graphics.DrawString(descriptor.Author, TitleFont, solidBrush, rect, stringFormat);

            // The description sits below the 16-pixel title line and has 32 pixels, roughly two
            // lines, before it is trimmed with an ellipsis.
            rect = new Rectangle(e.Bounds.Location.X + 5, e.Bounds.Location.Y + 20, e.Bounds.Width - 5, 32);
            e.Graphics.DrawString(descriptor.Description, this.Font, solidBrush, rect, leftStringFormat);

            solidBrush.Dispose();
        }
    }
}
