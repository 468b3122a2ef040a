using System;
using System.Drawing;
using System.Windows.Forms;

using MibeTo.Framework.Core;

namespace MibeTo.Application.Component
{
	/// <summary>
	/// One rack of the cellar pane: its name, and below it the thumbnail that ThumbRackWorkqueue
	/// drew in the background (a frame until it comes).
	/// </summary>
	public class ThumbRackViewer : Control
	{
		/// <summary>
		/// Size of the thumbnails the work queue draws; the title takes the band above them.
		/// </summary>
		internal static readonly Size ThumbSize = new Size(200, 190);
		private const int TITLE_HEIGHT = 22;

		private Rack m_rack = null;
		private Bitmap m_thumb = null;

		public ThumbRackViewer()
		{
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			UpdateStyles();
		}

		public Rack Rack
		{
			get { return m_rack; }
			set
			{
				m_rack = value;
				Invalidate();
			}
		}

		/// <summary>
		/// The viewer keeps the bitmap and disposes of the one it replaces.
		/// </summary>
		public void SetRackThumb(Bitmap thumb)
		{
			Bitmap old = m_thumb;
			m_thumb = thumb;
			if(old != null && old != thumb)
			{
				old.Dispose();
			}
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int left = Math.Max(0, (Width - ThumbSize.Width) / 2);
			if(m_rack != null)
			{
				using(Font font = new Font(Font, FontStyle.Bold))
				using(SolidBrush brush = new SolidBrush(ForeColor))
				using(StringFormat format = new StringFormat())
				{
					format.LineAlignment = StringAlignment.Center;
					format.Trimming = StringTrimming.EllipsisCharacter;
					format.FormatFlags = StringFormatFlags.NoWrap;
					e.Graphics.DrawString(m_rack.Name.Trim(), font, brush, new RectangleF(left, 0, Width - left, TITLE_HEIGHT), format);
				}
			}
			if(m_thumb != null)
			{
				e.Graphics.DrawImageUnscaled(m_thumb, left, TITLE_HEIGHT);
			}
			else
			{
				e.Graphics.DrawRectangle(Pens.LightGray, left, TITLE_HEIGHT, ThumbSize.Width - 1, ThumbSize.Height - 1);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && m_thumb != null)
			{
				m_thumb.Dispose();
				m_thumb = null;
			}
			base.Dispose(disposing);
		}
	}
}
