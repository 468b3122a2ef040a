/*
 * Holds four preview renderers for a rack item, each deriving from DefaultWinePreview and passing
 * the base constructor a text and a size. The three drawing renderers paint into an offscreen
 * bitmap of their own size, then copy it unscaled onto the caller's Graphics at the origin. Draw
 * first calls SetDataSource to store the wine and, for the two image renderers, a thumbnail that
 * fits within 60 by 60 pixels. It then calls DrawImage and DrawInfos, which read those stored
 * fields, so that order must stay. WPNone only clears the target surface.
 */
using System;
using System.Drawing;
using MibeTo;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
    public class WPDefault : DefaultWinePreview
    {
        /// <summary>
        /// Last wine drawn, compared by reference in SetDataSource so the thumbnail is rebuilt only
        /// when a different Wine instance arrives.
        /// </summary>
        private Wine m_wine = null;
        /// <summary>
        /// Thumbnail no larger than 60 pixels on either side, or null when the wine has no image or
        /// loading failed; disposed here when the wine changes.
        /// </summary>
        private System.Drawing.Image m_wineImage = null;

        internal WPDefault() : base("Standard avec image", 220, 80)
        {}

        public override void Draw(Graphics graphics, RackItem item)
        {
            // Must run before DrawImage and DrawInfos, which read m_wine and m_wineImage.
            this.SetDataSource(item.Wine);

            Bitmap image = new Bitmap(220, 80);
            Graphics g = Graphics.FromImage(image);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.Clear(Color.WhiteSmoke);

            Rectangle bounds = new Rectangle(0, 0, 220, 80);
                // DrawRectangle with a one-pixel pen covers Width + 1 pixels, so a 220-wide
                // rectangle at x 0 would reach x 220, past the last column (219); shrinking by one
                // keeps the border inside the bitmap.
                bounds.Width -= 1; bounds.Height -= 1;
            using (Pen p = new Pen(Color.Black)) g.DrawRectangle(p, bounds);

            // The 60 by 60 box matches the size limit applied to the thumbnail in SetDataSource.
            Rectangle rctImage = new Rectangle(10, 10, 60, 60);
            this.DrawImage(g, rctImage);
            
            // Text area starts right of the image box; 80 + 140 reaches the full 220 width.
            Rectangle rctInfos = new Rectangle(80, 10, 140, 60);
            this.DrawInfos(g, rctInfos);
            
            graphics.DrawImageUnscaled(image, 0, 0);

            image.Dispose();
            g.Dispose();
        }

        /// <summary>
        /// Rebuilds the cached thumbnail only when the wine changes. A new Wine instance drops the
        /// previous thumbnail, stores the wine, and loads its image if it has one.
        /// </summary>
        private void SetDataSource(Wine wine)
        {
            // Same instance means the cached thumbnail is reused as is, even if that wine's image
            // has since changed.
            if (m_wine != wine)
            {
                if (m_wineImage != null) {m_wineImage.Dispose(); m_wineImage = null;}

                m_wine = wine;

                if (m_wine.HasImage())
                {
                    MibeTo.Framework.Core.Image ImageCls = wine.Image;
                    if (ImageCls != null)
                    {
                        // If loading or scaling throws, the catch leaves m_wineImage null so
                        // DrawImage draws only the empty frame. The finally disposes the Image
                        // wrapper in every case.
                        try
                        {
                            m_wineImage = ImageCls.GetImage();

                            // Images already within 60 by 60 keep their native size and are
                            // centred later by DrawImage.
                            if (m_wineImage.Width > 60 || m_wineImage.Height > 60)
                            {
                                if (m_wineImage.Width > m_wineImage.Height)
                                {
                                    // Landscape: width becomes 60 and height keeps the ratio, e.g.
                                    // 120x90 gives 60 by (int)(60 * 90 / 120) = 45.
                                    Bitmap result = new Bitmap(m_wineImage, 60, (int)(60f * m_wineImage.Height / m_wineImage.Width));
                                    m_wineImage = result;
                                }
                                else if (m_wineImage.Width < m_wineImage.Height)
                                {
                                    // Portrait: height becomes 60, e.g. 90x180 gives (int)(60 * 90
                                    // / 180) = 30 by 60.
                                    Bitmap result = new Bitmap(m_wineImage, (int)(60f * m_wineImage.Width / m_wineImage.Height), 60);
                                    m_wineImage = result;
                                }
                                else
                                {
                                    Bitmap result = new Bitmap(m_wineImage, 60, 60);
                                    m_wineImage = result;
                                }
                            }
                        }
                        catch {m_wineImage = null;}
                        finally {if (ImageCls != null) {ImageCls.Dispose(); ImageCls = null;}}
                    }
                }
            }
        }

        /// <summary>
        /// Draws three rows 16 pixels apart: "year-reference", the name, then one star per point of
        /// GeneralNote. For example, Year 2005 and Reference "A12" give "2005-A12".
        /// </summary>
        private void DrawInfos(Graphics g, Rectangle bounds)
        {
            using (SolidBrush b = new SolidBrush(Color.Black))
            {
                g.DrawString(m_wine.Year.ToString() + "-" + m_wine.Reference, this.Font, b, bounds.X, bounds.Y, StringFormat.GenericDefault);
                g.DrawString(m_wine.Name, this.Font, b, bounds.X, bounds.Y + 16, StringFormat.GenericDefault);
                
                // The star bitmap is loaded from resources on every call and disposed after the
                // loop.
                System.Drawing.Image imageNote = MibeTo.Controls.Helper.RessourceHelper.GetImage("MibeTo.Application.Resources.smallstar.gif");
                // Each star sits 15 pixels right of the previous one; a GeneralNote of 3 puts
                // stars at X, X + 15 and X + 30.
                for (byte i=0; i<m_wine.GeneralNote; i++)
                {
                    g.DrawImageUnscaled(imageNote, bounds.X + (i * 15), bounds.Y + 32);
                }
                imageNote.Dispose();
            }
        }

        /// <summary>
        /// Places the thumbnail inside bounds, then draws the frame over it. Full-width images are
        /// centred vertically, full-height ones horizontally, and smaller ones on both axes. For a
        /// 60x45 thumbnail in (10, 10, 60, 60), y is 10 + (60 - 45) / 2 = 17, using integer
        /// division.
        /// </summary>
        private void DrawImage(Graphics g, Rectangle bounds)
        {
            if (m_wineImage != null)
            {
                if (m_wineImage.Width == 60 && m_wineImage.Height < 60)
                    g.DrawImage(m_wineImage, bounds.X, bounds.Y + ((bounds.Height - m_wineImage.Height) / 2));
                else if (m_wineImage.Width == 60 && m_wineImage.Height == 60)
                    g.DrawImage(m_wineImage, bounds.X, bounds.Y);
                else if (m_wineImage.Width < 60 && m_wineImage.Height == 60)
                    g.DrawImage(m_wineImage, bounds.X + ((bounds.Width - m_wineImage.Width) / 2), bounds.Y);
                else
                    g.DrawImage(m_wineImage, bounds.X + ((bounds.Width - m_wineImage.Width) / 2), bounds.Y + ((bounds.Height - m_wineImage.Height) / 2));
            }

            // The frame is drawn even when there is no thumbnail, so an empty box marks the image
            // slot.
            using (Pen p = new Pen(Color.Black)) {g.DrawRectangle(p, bounds);}
        }
    }

    /// <summary>
    /// Uses the same thumbnail and offscreen pipeline as WPDefault on a 250-pixel-wide surface, but
    /// writes four text rows with origin details instead of stars.
    /// </summary>
    public class WPGeographical : DefaultWinePreview
    {
        private Wine m_wine = null;
        private System.Drawing.Image m_wineImage = null;

        internal WPGeographical() : base("Géographique avec image", 250, 80)
        {}

        public override void Draw(Graphics graphics, RackItem item)
        {
            this.SetDataSource(item.Wine);

            Bitmap image = new Bitmap(250, 80);
            Graphics g = Graphics.FromImage(image);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.Clear(Color.WhiteSmoke);

            // Same one-pixel shrink as in WPDefault, here for the 250 by 80 surface.
            Rectangle bounds = new Rectangle(0, 0, 250, 80);
                bounds.Width -= 1; bounds.Height -= 1;
            using (Pen p = new Pen(Color.Black)) g.DrawRectangle(p, bounds);

            Rectangle rctImage = new Rectangle(10, 10, 60, 60);
            this.DrawImage(g, rctImage);
            
            Rectangle rctInfos = new Rectangle(80, 10, 190, 70);
            this.DrawInfos(g, rctInfos);
            
            graphics.DrawImageUnscaled(image, 0, 0);

            image.Dispose();
            g.Dispose();
        }

        private void SetDataSource(Wine wine)
        {
            if (m_wine != wine)
            {
                if (m_wineImage != null) {m_wineImage.Dispose(); m_wineImage = null;}

                m_wine = wine;

                if (m_wine.HasImage())
                {
                    MibeTo.Framework.Core.Image ImageCls = wine.Image;
                    if (ImageCls != null)
                    {
                        try
                        {
                            m_wineImage = ImageCls.GetImage();

                            if (m_wineImage.Width > 60 || m_wineImage.Height > 60)
                            {
                                if (m_wineImage.Width > m_wineImage.Height)
                                {
                                    Bitmap result = new Bitmap(m_wineImage, 60, (int)(60f * m_wineImage.Height / m_wineImage.Width));
                                    m_wineImage = result;
                                }
                                else if (m_wineImage.Width < m_wineImage.Height)
                                {
                                    Bitmap result = new Bitmap(m_wineImage, (int)(60f * m_wineImage.Width / m_wineImage.Height), 60);
                                    m_wineImage = result;
                                }
                                else
                                {
                                    Bitmap result = new Bitmap(m_wineImage, 60, 60);
                                    m_wineImage = result;
                                }
                            }
                        }
                        catch {m_wineImage = null;}
                        finally {if (ImageCls != null) {ImageCls.Dispose(); ImageCls = null;}}
                    }
                }
            }
        }

        /// <summary>
        /// Draws four rows 16 pixels apart: year, reference and BestMin, then the name, the
        /// appellation, and a "country &gt; area &gt; Cepage" path.
        /// </summary>
        private void DrawInfos(Graphics g, Rectangle bounds)
        {
            using (SolidBrush b = new SolidBrush(Color.Black))
            {
                // Each part is appended only when set, e.g. Year 2010, Reference "R1" and BestMin
                // 2015 give "2010 R1 2015". With Year 0 the row starts with a space, as in " R1
                // 2015".
                string line1 = string.Empty;
                if (m_wine.Year != 0) line1 = m_wine.Year.ToString();
                if (m_wine.Reference.Trim() != string.Empty) line1 += " " + m_wine.Reference;
                if (m_wine.BestMin != 0) line1 += " " + m_wine.BestMin.ToString();
                g.DrawString(line1, this.Font, b, bounds.X, bounds.Y, StringFormat.GenericDefault);
                g.DrawString(m_wine.Name, this.Font, b, bounds.X, bounds.Y + 16, StringFormat.GenericDefault);

                // NameWithoutSpace of the appellation; an empty result is replaced by the fixed
                // text "Sans Appellation".
                string line2 = ((BaseItem)m_wine.Appellation).NameWithoutSpace;
                if (line2 == string.Empty) line2 = "Sans Appellation";
                g.DrawString(line2, this.Font, b, bounds.X, bounds.Y + 32, StringFormat.GenericDefault);

                string line3 = string.Empty;
                // Empty names are skipped, e.g. Country "France", an empty Area and Cepage
                // "Merlot" give "France > Merlot". An empty Cepage leaves a trailing " > ".
                string nameTemp = ((BaseItem)m_wine.Country).Name;
                if (nameTemp != string.Empty)
                line3 += nameTemp + " > ";
                nameTemp = ((BaseItem)m_wine.Area).Name;
                if (nameTemp != string.Empty)
                line3 += nameTemp + " > ";
                nameTemp = ((BaseItem)m_wine.Cepage).Name;
                if (nameTemp != string.Empty)
                    line3 += nameTemp;
                g.DrawString(line3, this.Font, b, bounds.X, bounds.Y + 48, StringFormat.GenericDefault);
            }
        }

        private void DrawImage(Graphics g, Rectangle bounds)
        {
            if (m_wineImage != null)
            {
                if (m_wineImage.Width == 60 && m_wineImage.Height < 60)
                    g.DrawImage(m_wineImage, bounds.X, bounds.Y + ((bounds.Height - m_wineImage.Height) / 2));
                else if (m_wineImage.Width == 60 && m_wineImage.Height == 60)
                    g.DrawImage(m_wineImage, bounds.X, bounds.Y);
                else if (m_wineImage.Width < 60 && m_wineImage.Height == 60)
                    g.DrawImage(m_wineImage, bounds.X + ((bounds.Width - m_wineImage.Width) / 2), bounds.Y);
                else
                    g.DrawImage(m_wineImage, bounds.X + ((bounds.Width - m_wineImage.Width) / 2), bounds.Y + ((bounds.Height - m_wineImage.Height) / 2));
            }

            using (Pen p = new Pen(Color.Black)) {g.DrawRectangle(p, bounds);}
        }
    }

    /// <summary>
    /// Text-only renderer on a 190 by 80 surface; it draws the same four rows as WPGeographical,
    /// with no image box.
    /// </summary>
    public class WPGeographicalText : DefaultWinePreview
    {
        private Wine m_wine = null;

        internal WPGeographicalText() : base("Géographique sans image", 190, 80)
        {}

        public override void Draw(Graphics graphics, RackItem item)
        {
            this.SetDataSource(item.Wine);

            Bitmap image = new Bitmap(190, 80);
            Graphics g = Graphics.FromImage(image);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.Clear(Color.WhiteSmoke);

            Rectangle bounds = new Rectangle(0, 0, 190, 80);
                bounds.Width -= 1; bounds.Height -= 1;
            using (Pen p = new Pen(Color.Black)) g.DrawRectangle(p, bounds);

            // With no image box, the text starts at x 10 instead of 80.
            Rectangle rctInfos = new Rectangle(10, 10, 190, 70);
            this.DrawInfos(g, rctInfos);
            
            graphics.DrawImageUnscaled(image, 0, 0);

            image.Dispose();
            g.Dispose();
        }

        /// <summary>
        /// Only stores the wine; there is no thumbnail to cache, so no change check is needed.
        /// </summary>
        private void SetDataSource(Wine wine)
        {
            m_wine = wine;
        }

        private void DrawInfos(Graphics g, Rectangle bounds)
        {
            using (SolidBrush b = new SolidBrush(Color.Black))
            {
                string line1 = string.Empty;
                if (m_wine.Year != 0) line1 = m_wine.Year.ToString();
                if (m_wine.Reference.Trim() != string.Empty) line1 += " " + m_wine.Reference;
                if (m_wine.BestMin != 0) line1 += " " + m_wine.BestMin.ToString();
                g.DrawString(line1, this.Font, b, bounds.X, bounds.Y, StringFormat.GenericDefault);
                g.DrawString(m_wine.Name, this.Font, b, bounds.X, bounds.Y + 16, StringFormat.GenericDefault);

                string line2 = ((BaseItem)m_wine.Appellation).NameWithoutSpace;
                if (line2 == string.Empty) line2 = "Sans Appellation";
                g.DrawString(line2, this.Font, b, bounds.X, bounds.Y + 32, StringFormat.GenericDefault);

                string line3 = string.Empty;
                string nameTemp = ((BaseItem)m_wine.Country).Name;
                if (nameTemp != string.Empty)
                    line3 += nameTemp + " > ";
                nameTemp = ((BaseItem)m_wine.Area).Name;
                if (nameTemp != string.Empty)
                    line3 += nameTemp + " > ";
                nameTemp = ((BaseItem)m_wine.Cepage).Name;
                if (nameTemp != string.Empty)
                    line3 += nameTemp;
                g.DrawString(line3, this.Font, b, bounds.X, bounds.Y + 48, StringFormat.GenericDefault);
            }
        }
    }

    /// <summary>
    /// Clears the caller's Graphics directly, with no offscreen bitmap, frame or text.
    /// </summary>
    public class WPNone : DefaultWinePreview
    {
        internal WPNone() : base("Aucune", 1, 1) {}

        public override void Draw(Graphics graphics, RackItem item)
        {
            graphics.Clear(Color.WhiteSmoke);
        }
    }
}
