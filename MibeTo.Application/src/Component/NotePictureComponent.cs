/*
 * Paints a background image with a movable marker and an icon in the top-left corner. A left click
 * places the marker or clears it. The marker position is kept in two bytes shared by SetPoint, X,
 * Y and the mouse handler, with (0, 0) meaning no marker is drawn.
 */
using System.Drawing;
using System.Windows.Forms;
using MibeTo.Controls;
using MibeTo.Controls.Helper;

namespace MibeTo.Application.Component
{
	public class NotePictureComponent : Control
	{
		private	Image	m_image		= null;
		private	Image	m_point		= null;
		private	Image	m_deleteImage = null;
		private	byte		m_startX	= 0;
		private	byte		m_startY	= 0;


		internal NotePictureComponent() : base()
		{
			// Together these styles make OnPaint draw everything double-buffered, skip the
			// background erase, and repaint on every resize.
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.Opaque, true);
			this.SetStyle(ControlStyles.StandardDoubleClick, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.UpdateStyles();

			m_point			= RessourceHelper.GetImage("MibeTo.Application.Resources.helppuce.gif");
			m_deleteImage	= RessourceHelper.GetImage("MibeTo.Application.Resources.notedelete.gif");
		}// end constructor

		~NotePictureComponent()
		{
			if(m_image != null)
			{
				m_image.Dispose();
				m_image = null;
			}// end if

			if(m_deleteImage != null)
			{
				m_deleteImage.Dispose();
				m_deleteImage = null;
			}// end if

			if(m_point != null)
			{
				m_point.Dispose();
				m_point = null;
			}
		}// end destructor

		public void	SetPoint(byte x, byte y)
		{
			m_startX = x;
			m_startY = y;
		}// end mehtod

		
		public byte X
		{
			get{ return m_startX; }// end get
			set{ m_startX = value; }// end set
		}// end prop

		public byte Y
		{
			get{ return m_startY; }// end get
			set{ m_startY = value; }// end set
		}// end prop
		
		public void SetImages(Image image)
		{
			this.m_image = image;
		}// end method

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			e.Graphics.DrawImageUnscaled(m_image, 0, 0);

			if(m_startX != 0 || m_startY != 0)
				e.Graphics.DrawImageUnscaled(m_point, m_startX, m_startY);
			
			e.Graphics.DrawImageUnscaled(m_deleteImage, 2, 2);
		}// end method

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if((e.Button & MouseButtons.Left) == MouseButtons.Left && e.Clicks == 1)
			{
				// A click in the 20 by 20 corner over the icon clears the marker. Elsewhere the
				// marker is centred on the click, e.g. a click at (50, 40) with a 10 by 10 marker
				// gives (45, 35), and Max keeps both coordinates from going negative.
				if(e.X < 20 && e.Y < 20)
				{
					m_startX = 0;
					m_startY = 0;
				}// end if
				else
				{
					m_startX = (byte)System.Math.Max(0, e.X - m_point.Width/2);
					m_startY = (byte)System.Math.Max(0, e.Y - m_point.Height/2);
				}// end else

				this.Invalidate();
			}// end if

			base.OnMouseDown (e);
		}// end method
	}// end class
}// end all
