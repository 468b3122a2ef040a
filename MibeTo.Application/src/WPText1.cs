/*
 * Text-only wine preview, 150 by 70 pixels, drawn on an off-screen bitmap and then copied to the
 * target graphics. It shows year and reference, the name, and one star per point of the general
 * note.
 */
using System.Drawing;
using Image = System.Drawing.Image;
using System.Drawing.Drawing2D;
using MibeTo.Framework.Core;
using MibeTo.Controls.Helper;

namespace MibeTo.Application
{
	public class WPText1 : DefaultWinePreview
	{
        private Wine m_wine = null;

		internal WPText1() : base("Standard sans image", 150, 70)
		{
		}

        public override void Draw(Graphics graphics, RackItem item)
        {
            // Draw stores the wine in m_wine for DrawInfos, so DrawInfos depends on Draw having
            // run first.
            m_wine = item.Wine;

            Bitmap bmp = new Bitmap(150, 70);
            Graphics g = Graphics.FromImage(bmp);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.Clear(Color.WhiteSmoke);
            Rectangle bounds = new Rectangle(0, 0, 150, 70);
            // Shrinking by one pixel keeps the right and bottom border lines inside the 150 by 70
            // bitmap.
            bounds.Width -= 1; 
            bounds.Height -= 1;
            using (Pen p = new Pen(Color.Black))
            {
                g.DrawRectangle(p, bounds);
            }

            Rectangle bounds2 = new Rectangle(10, 10, 135, 70);
            DrawInfos(g, bounds2);
            graphics.DrawImageUnscaled(bmp, 0, 0);
            bmp.Dispose();
            g.Dispose();
        }

        private void DrawInfos(Graphics g, Rectangle bounds)
        {
            using (SolidBrush foreBrush = new SolidBrush(Color.Black))
            {
                g.DrawString(m_wine.Year.ToString() + "-" +  m_wine.Reference, Font, foreBrush,bounds.X, bounds.Y,StringFormat.GenericDefault);
                g.DrawString(m_wine.Name, Font, foreBrush,bounds.X,bounds.Y + 16,StringFormat.GenericDefault);
                Image img = RessourceHelper.GetImage("MibeTo.Application.Resources.smallstar.gif");
               
                // Stars step 15 pixels right from the text origin. For example, a note of 3 draws
                // them at x 10, 25 and 40, and a note of zero or less draws none.
                for (int i = 0; i < m_wine.GeneralNote; i++)
                {
                    g.DrawImageUnscaled(img, bounds.X + ( i *15), bounds.Y + 32);
                }
                img.Dispose();
            }
        }
	}
}
