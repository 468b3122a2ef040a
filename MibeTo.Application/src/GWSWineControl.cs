/*
 * Shows one service wine as a 200 by 200 tile, with the bottle label in the upper part and a
 * centred caption of year and name below. The rounded gray border gets an orange gradient fill
 * while the mouse is over the tile. The tile starts with a waiting picture or a no-image picture
 * from resources, chosen by HasImage. When the wine raises DownloadComplete, the handler moves to
 * the UI thread, loads the file at LocalPath, shrinks it to the label slot and repaints. Call
 * Clear before dropping the tile: the wine's event holds a reference to it, and Clear also
 * disposes the current image.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using MibeTo.Controls;
using MibeTo.Controls.Helper;
using System.Text;
using MibeTo.Live.Framework;
using MibeTo.Messaging;

namespace MibeTo.Application 
{
	/// <summary>
	/// Present the behaviour of a Wine from global wine stocks
	/// </summary>
	public class GWSWineControl : Control
	{
		/// <summary>
		/// Shared by all tiles and set up once in the static constructor.
		/// </summary>
		private static StringFormat Center;
		private GWSWine wine;
		private Image image;
		/// <summary>
		/// The label's slot: 150 wide at x=25 of the 200x200 tile (25 pixels each side), 140 high
		/// from y=4, above the caption at y=150; the layout and scaling below depend on it.
		/// </summary>
		private static Size ImageSize = new Size(150, 140);

		static GWSWineControl()
		{
			// The caption is centred in its area both ways.
			Center = new StringFormat();
			Center.Alignment = StringAlignment.Center;
			Center.LineAlignment = StringAlignment.Center;
		}

		
		
	    private Color gradientTop = Color.White;

        private Color gradientBottom = Color.FromArgb(153,198,241);
        /// <summary>
        /// Set by mouse enter and cleared by mouse leave; while it is true, OnPaint draws the
        /// highlighted tile.
        /// </summary>
        private bool m_isMouseOver = false;

		public GWSWineControl(GWSWine wine)
		{
			if (wine == null)
				throw new ArgumentNullException("wine");

			this.wine = wine;
            this.wine.DownloadComplete += new EventHandler(this.OnDownloadComplete);
			// Control Style
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			// All painting happens in OnPaint with double buffering, which, together with the
			// empty OnPaintBackground, avoids flicker.
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			UpdateStyles();
			
			this.Size = new Size(200,200);

			if (this.Wine.HasImage)
				this.image = RessourceHelper.GetImage("MibeTo.Application.Resources.gws.gwswait.gif");
			else
				this.image = RessourceHelper.GetImage("MibeTo.Application.Resources.gws.gwsnone.gif");
		}

		public void Clear()
        {
            // A new delegate for the same method and target equals the one added, so this removes
            // the subscription.
            this.wine.DownloadComplete -= new EventHandler(this.OnDownloadComplete);
			if (this.image != null)
			{
				this.image.Dispose();
				this.image = null;
			}
		}
		public GWSWine Wine
		{
			get
			{
				return this.wine;
			}
		}
		public Image Image
		{
			get 
			{
				return this.image;
			}
			set
			{
				this.image = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Empty so the background is not erased in a separate step; OnPaint clears the whole
		/// surface itself.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			e.Graphics.Clear(this.BackColor);
			// Inner rectangle
			Rectangle innerRect = this.ClientRectangle;
			// Insets one pixel on every side, so a 200 by 200 tile draws its border in
			// (1,1,198,198) and the pen stroke stays inside the control.
			innerRect.Width -= 2;
			innerRect.Height -= 2;
			innerRect.X += 1;
			innerRect.Y += 1;

			// Draw item
			if (this.m_isMouseOver)
				this.DrawSelectedItem (e.Graphics, innerRect);
			else
				this.DrawItem (e.Graphics, innerRect);

			// Wine image
			if (image != null)
			{
				Rectangle imageRect = new Rectangle(25,4,ImageSize.Width,ImageSize.Height);
				e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
				// Test image size
				if (image.Width == ImageSize.Width && image.Height < ImageSize.Height)
				{
					// Full-width images shorter than the slot are centred vertically; a 150 by 100
					// image is drawn at y = 4 + (140 - 100) / 2 = 24.
					e.Graphics.DrawImage(image,imageRect.X,imageRect.Y + (imageRect.Height - image.Height)/2 );
				}
				else if (image.Width == ImageSize.Width && image.Height == ImageSize.Height)
				{
					e.Graphics.DrawImage(image,imageRect.X,imageRect.Y);
				}
				else if (image.Width < ImageSize.Width && image.Height == ImageSize.Height)
				{
					// Full-height, narrower images are centred horizontally; a 100 by 140 image is
					// drawn at x = 25 + (150 - 100) / 2 = 50.
					e.Graphics.DrawImage(image,imageRect.X + (imageRect.Width - image.Width)/2, imageRect.Y);
				}
				else if (image.Width == image.Height && image.Width < ImageSize.Width && image.Height < ImageSize.Height)
				{
					// Square images smaller than the slot are centred both ways, so a 100 by 100
					// image lands at (50, 24).
					e.Graphics.DrawImage(image,imageRect.X + (imageRect.Width - image.Width)/2, imageRect.Y + (imageRect.Height - image.Height)/2 );
				}
				else
				{
					// Any other size is drawn at its own size at (slot width / 2 - width / 2, slot
					// height / 2 - height / 2); a 120 by 80 image lands at (15, 30).
					e.Graphics.DrawImage(image,(imageRect.Width/2)-(image.Width/2), (imageRect.Height/2) - (image.Height/2), image.Width, image.Height);
				}
			}
			
			// The caption fills the band from y = 150 to the bottom, which is 50 pixels high on a
			// 200-high tile, and uses the control's font.
			Rectangle textRect = new Rectangle(0,150,this.Width,this.Height - 150);
			using(SolidBrush brush = new SolidBrush (Color.Black))
				e.Graphics.DrawString(GetWineText(),this.Font, brush,textRect,Center);

		}

		private string GetWineText()
		{
			ushort year = this.wine.Year;
			StringBuilder sb = new StringBuilder();

			// The year is shown only when it is set and is not 9999; a year of 0 shows the name
			// alone.
			if (year > 0 && year != 9999)
				sb.Append(year.ToString() + " - ");
			
			sb.Append(this.wine.Name);

			return sb.ToString();
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter (e);
			this.m_isMouseOver = true;
			this.Invalidate();
			
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);
			this.m_isMouseOver = false;
			this.Invalidate();
		}

		private void DrawSelectedItem (Graphics g, Rectangle outerRect)
        {
            // The smoothing mode is restored so antialiasing does not carry over to the image and
            // caption drawn after this.
            SmoothingMode old = g.SmoothingMode;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // Fill rectangle
            this.FillRoundRectangle(g, outerRect, Color.FromArgb(254, 145, 78), Color.FromArgb(255, 211, 142));
            // Border
            this.DrawRoundRectangle(g, outerRect, Color.Gray);
            
            
            g.SmoothingMode = old;
        }

        private void DrawItem(Graphics g, Rectangle outerRect)
        {
            SmoothingMode old = g.SmoothingMode;
            g.SmoothingMode = SmoothingMode.AntiAlias;

           DrawRoundRectangle(g, outerRect, Color.Gray);
            
            g.SmoothingMode = old;
        }

        private void FillRoundRectangle(Graphics g, Rectangle bounds, Color startColor, Color endColor)
        {
            
            // An angle of 90 degrees runs the gradient top to bottom, from the darker orange at
            // the top to the lighter one at the bottom.
            using (LinearGradientBrush backBrush = new LinearGradientBrush(bounds,startColor, endColor, 90, false))
                FillRoundRect(g, backBrush, bounds.X, bounds.Y, bounds.Width, bounds.Height, 5);

        }

        
        private void DrawRoundRectangle(Graphics g, Rectangle bounds, Color borderColor)
        {
            using (Pen borderPen = new Pen(borderColor))
                DrawRoundRect(g, borderPen, bounds.X, bounds.Y, bounds.Width, bounds.Height, 5);
        }

        private void FillRoundRect(Graphics g, Brush b, float x, float y, float width, float height, float radius)
        {
            // Traces a rounded rectangle clockwise from the top edge. Straight edges are joined by
            // 90-degree arcs whose bounding box is twice the radius, so with radius 5 each corner
            // is a quarter of a 10 by 10 ellipse.
            GraphicsPath gp = new GraphicsPath();
            gp.AddLine(x + radius, y, x + width - (radius * 2), y);
            gp.AddArc(x + width - (radius * 2), y, radius * 2, radius * 2, 270, 90);
            gp.AddLine(x + width, y + radius, x + width, y + height - (radius * 2));
            gp.AddArc(x + width - (radius * 2), y + height - (radius * 2), radius * 2, radius * 2, 0, 90);
            gp.AddLine(x + width - (radius * 2), y + height, x + radius, y + height);
            gp.AddArc(x, y + height - (radius * 2), radius * 2, radius * 2, 90, 90);
            gp.AddLine(x, y + height - (radius * 2), x, y + radius);
            gp.AddArc(x, y, radius * 2, radius * 2, 180, 90);
            gp.CloseFigure();
            g.FillPath(b, gp);
            gp.Dispose();
        }

        private void DrawRoundRect(Graphics g, Pen p, float x, float y, float width, float height, float radius)
        {
            // Builds the same path as FillRoundRect, but strokes it with the pen instead of
            // filling it.
            GraphicsPath gp = new GraphicsPath();

            gp.AddLine(x + radius, y, x + width - (radius * 2), y);
            gp.AddArc(x + width - (radius * 2), y, radius * 2, radius * 2, 270, 90);
            gp.AddLine(x + width, y + radius, x + width, y + height - (radius * 2));
            gp.AddArc(x + width - (radius * 2), y + height - (radius * 2), radius * 2, radius * 2, 0, 90);
            gp.AddLine(x + width - (radius * 2), y + height, x + radius, y + height);
            gp.AddArc(x, y + height - (radius * 2), radius * 2, radius * 2, 90, 90);
            gp.AddLine(x, y + height - (radius * 2), x, y + radius);
            gp.AddArc(x, y, radius * 2, radius * 2, 180, 90);
            gp.CloseFigure();
            g.DrawPath(p, gp);
            gp.Dispose();
        }

        private void OnDownloadComplete(object sender, EventArgs e)
		{
			// The event may be raised off the UI thread. BeginInvoke posts this handler back to
			// the control's thread without waiting, and WinForms supplies the sender and empty
			// arguments for an EventHandler.
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new EventHandler(this.OnDownloadComplete));
				return;
			}

			if (this.wine.LocalPath != null)
			{
				// Image.FromFile keeps the file open until the image is disposed.
				this.image = Image.FromFile(this.wine.LocalPath);
				this.ResizeImage();
				this.Invalidate();
			}
		}

		private void ResizeImage()
		{
			// Any failure while scaling is ignored, and the loaded image is kept as it is.
			try
			{
				// Only images larger than the 150 by 140 slot in either direction are scaled;
				// smaller ones keep their size, and OnPaint places them.
				if (this.image.Width > ImageSize.Width | this.image.Height > ImageSize.Height)
				{
					if (this.image.Width > this.image.Height)
					{
						// Wider than tall: the width becomes 150 and the height 140 * h / w, so
						// 300 by 200 becomes 150 by 93.
						Bitmap newImg = new Bitmap(this.image, ImageSize.Width, (int)(((float)ImageSize.Height * (float)this.image.Height) / ((float)this.image.Width)));
						this.image = newImg;
					}
					else if(this.image.Width < this.image.Height)
					{
						// Taller than wide: the height becomes 140 and the width 150 * w / h, so
						// 200 by 400 becomes 75 by 140.
						Bitmap newImg = new Bitmap(this.image, (int)(((float)ImageSize.Width * (float)this.image.Width) / ((float)this.image.Height)),ImageSize.Height);
						this.image = newImg;
					}
					else
					{
						// A square image becomes exactly 150 by 140.
						Bitmap newImg = new Bitmap(this.image, ImageSize.Width,ImageSize.Height);
						this.image = newImg;
					}
				}
			}
			catch
			{
			}
		}
    }
}
