/*
 * Shows one rack of a cellar map as a custom-painted control and keeps that map's position and
 * size in step with the control's own. SetDataSource supplies the map and throws away the cached
 * image. OnPaint then has the ICellarRenderer draw the rack into an off-screen bitmap once and
 * copies that bitmap on every later paint. Resizing or a new data source discards the bitmap,
 * which forces a fresh render. OnResize and OnLocationChanged write the control's size and
 * scroll-adjusted location back into the same map object. RotateImage2 is a standalone helper that
 * takes no part in that flow.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


using MibeTo.Framework.Core;

namespace MibeTo.Application.Component
{
	/// <summary>
	/// Summary description for SimpleRackViewer.
	/// </summary>
	public class SimpleRackViewer : Control
	{
		/// <summary>
		/// Most members use this map without a null check, so SetDataSource has to run before the
		/// control paints, resizes or moves.
		/// </summary>
		private MibeTo.Framework.Core.MapRackInfo m_map = null;
		private LegendCollection m_legends = null;
		/// <summary>
		/// Holds the rendered image. It stays null until the first paint after a clear, and every
		/// paint in between reuses it.
		/// </summary>
		private Bitmap m_offScreen = null;
		private ICellarRenderer m_cellarRenderer = null;

        /// <summary>
        /// Dash-dot pen for the one-pixel frame drawn around the rendered rack.
        /// </summary>
        private Pen grayPen = new Pen(Color.Gray);

        public SimpleRackViewer(ICellarRenderer cellarRenderer)
        {
            // Opaque together with the empty OnPaintBackground means the background is never
            // erased, so OnPaint has to cover every pixel itself.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.Opaque, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.StandardDoubleClick, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            UpdateStyles();

            if (cellarRenderer == null)
            {
                throw new System.ArgumentNullException("cellarRenderer");
            }


            m_cellarRenderer = cellarRenderer;

            grayPen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
        }

        /// <summary>
        /// Passes true so the finalizer only releases the bitmap and never calls Invalidate.
        /// </summary>
        ~SimpleRackViewer()
        {
            ClearBitmap(true);  
        }

        /// <summary>
        /// Disposes the cached bitmap so the next OnPaint renders again. With disposing false it
        /// also invalidates the control, which queues that repaint at once.
        /// </summary>
        public void ClearBitmap(bool disposing)
        {
            if (m_offScreen != null)
            {
                m_offScreen.Dispose();
                m_offScreen = null;
            }
            if (!disposing)
            {
                //Refresh the screen to initiate another call to OnPaint
                Invalidate();
            }
        }

        public void SetDataSource(MibeTo.Framework.Core.MapRackInfo map)
        {
            m_map = map;
            ClearBitmap(false);
        }

        public MibeTo.Framework.Core.MapRackInfo MapRackInfo
        {
            get { return m_map; }
        }

        /// <summary>
        /// Nothing is cleared here, so new legends appear only after the next SetDataSource, resize
        /// or ClearBitmap call.
        /// </summary>
        public void SetLegends(LegendCollection legends)
        {
            m_legends = legends;
        }

        /// <summary>
        /// Draws the cached image, rendering it first when there is none.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (m_map.Rack == null | m_cellarRenderer == null)
            {
                e.Graphics.Clear(this.BackColor);
                return;
            }

            if (m_offScreen != null)
            {
                //Draw the cached image
                e.Graphics.DrawImageUnscaled(m_offScreen, 0, 0);
            }
            else
            {
                // The cache is the size of the control when it is built, which is why OnResize
                // discards it.
                this.m_offScreen = new Bitmap(this.Width, this.Height);

                //create graphics from image
                Graphics g = Graphics.FromImage(this.m_offScreen); 
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;

                //Clear
                g.Clear(this.BackColor);

                m_cellarRenderer.Draw(g, new Rectangle(0, 0, this.Width, this.Height), m_map.Rack, null, this.m_legends, RendererMode.Window);


                // Width - 1 and Height - 1 keep the right and bottom edges of the frame inside the
                // bitmap.
                g.DrawRectangle(this.grayPen, 0, 0, Width - 1, Height - 1);
               

                //rotation icon
                Cursors.SizeAll.Draw(g, new Rectangle(0, 0, 24, 24));

                //Draw the cached image
                e.Graphics.DrawImageUnscaled(m_offScreen, 0, 0);

                //dispose of the graphics
                g.Dispose();

                
            }
        }

        /// <summary>
        /// Rotates a bitmap by angle degrees into a new 32-bit ARGB bitmap just large enough to
        /// hold the rotated image. It turns the four corners about the centre, takes their bounding
        /// box as the new size, and draws the source onto that parallelogram.
        /// </summary>
        public static Bitmap RotateImage2(Bitmap bmp, float angle)
        {
            Bitmap rotatedImage = null;
            Point[] oldCorners = new Point[4]{
			new Point(0,0),
			new Point(bmp.Width,0),
			new Point(bmp.Width,bmp.Height),
			new Point(0,bmp.Height)
			};
            // Both names refer to the same array, so the corners are changed in place.
            Point[] newCorners = oldCorners;
            for (int i = 0; i < 4; i++)
            {
                // Moves the corners so the centre of the image sits at the origin. Integer
                // division drops the half pixel on odd sizes.
                newCorners[i].X -= bmp.Width / 2;
                newCorners[i].Y -= bmp.Height / 2;
            }
            System.Drawing.Drawing2D.Matrix minfo = new System.Drawing.Drawing2D.Matrix();
            minfo.Rotate(angle);
            // Example for 100x50 at 90 degrees: (-50,-25), (50,-25), (50,25) and (-50,25) become
            // (25,-50), (25,50), (-25,50) and (-25,-50).
            minfo.TransformPoints(newCorners);//transform the points
            minfo.Dispose();

            int maxX = int.MinValue, maxY = int.MinValue;
            int minX = int.MaxValue, minY = int.MaxValue;
            for (int i = 0; i < 4; i++)
            {
                if (maxX < newCorners[i].X)
                    maxX = newCorners[i].X;
                if (maxY < newCorners[i].Y)
                    maxY = newCorners[i].Y;
                if (minX > newCorners[i].X)
                    minX = newCorners[i].X;
                if (minY > newCorners[i].Y)
                    minY = newCorners[i].Y;
            }
            // Shifting by the minimum moves the box to the origin. In the 90-degree example the
            // corners become (50,0), (50,100), (0,100) and (0,0), giving a 50x100 bitmap.
            for (int i = 0; i < 4; i++)
            {
                newCorners[i].X -= minX;
                newCorners[i].Y -= minY;
            }
            rotatedImage = new Bitmap(maxX - minX, maxY - minY, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Graphics adjustedGraphics = Graphics.FromImage(rotatedImage);
            // DrawImage with three points maps the source's upper-left, upper-right and lower-left
            // corners there, and infers the fourth corner.
            Point[] destinationPoints = { newCorners[0], newCorners[1], newCorners[3] };
            adjustedGraphics.DrawImage(bmp, destinationPoints);
            adjustedGraphics.Dispose();

            return rotatedImage;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Discards the cache only while visible and showing a rack. Otherwise the next paint
            // either renders fresh or clears.
            if (this.Visible && m_map.Rack != null)
            {
                ClearBitmap(false);
            }

            if (Width > -1 & Height > -1)
            {
                // Convert.ToUInt16 throws OverflowException above 65535.
                m_map.Width = Convert.ToUInt16(Width);
                m_map.Height = Convert.ToUInt16(Height);
            }
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);

            int x = Location.X;
            int y = Location.Y;

            // When the parent is scrolled, AutoScrollPosition is negative. Adding its absolute
            // value stores the position in the content's coordinates: Location.X 10 with 200
            // scrolled gives 210. The cast requires the parent to be a Panel.
            if (this.Parent != null)
            {
                x += Math.Abs(((Panel)this.Parent).AutoScrollPosition.X);
                y += Math.Abs(((Panel)this.Parent).AutoScrollPosition.Y);
            }
            

            if (x > -1 & y > -1)
            {
                // Positions of 65535 or more are left unchanged rather than converted.
                if (x < UInt16.MaxValue)
                {
                    m_map.X = Convert.ToUInt16(x);
                }

                if (y < UInt16.MaxValue)
                {
                    m_map.Y = Convert.ToUInt16(y);
                }
            }
        }

        #region Properties

        public bool CanSelect
        {
            get { return true; }
        }

        #endregion Properties




        /// <summary>
        /// Left empty because OnPaint paints the whole surface.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            //Ignore!
        }
	}
}
