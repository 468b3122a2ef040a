using System;
using System.Collections;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

[assembly: InternalsVisibleTo("MibeTo.Tests")]

namespace MibeTo.Controls
{
	/// <summary>
	/// Attaches an OCToolTip to any control. One shared owner-drawn tooltip shows, over the
	/// hovered control, the image at the left, the caption in bold, the text under it and the
	/// help line set by SetToolTipHelp at the bottom.
	/// </summary>
	public sealed class ToolTipHelper
	{
		private const int PADDING = 6;

		private static ToolTip m_toolTip = null;
		private static Hashtable m_tips = new Hashtable();
		private static string m_help = string.Empty;
		private static Font m_captionFont = new Font("Tahoma", 8.25F, FontStyle.Bold);
		private static Font m_textFont = new Font("Tahoma", 8.25F);

		private ToolTipHelper()
		{
		}

		private static ToolTip GetToolTip()
		{
			if (m_toolTip == null)
			{
				m_toolTip = new ToolTip();
				m_toolTip.OwnerDraw = true;
				m_toolTip.Popup += new PopupEventHandler(OnPopup);
				m_toolTip.Draw += new DrawToolTipEventHandler(OnDraw);
			}
			return m_toolTip;
		}

		/// <summary>
		/// Registers the tip for the control, replacing any tip set on it before.
		/// </summary>
		public static void Set(Control control, OCToolTip tip)
		{
			m_tips[control] = tip;
			// Any text makes the tooltip open; what it shows is read from the tip when it opens.
			GetToolTip().SetToolTip(control, HasText(tip.Caption) ? tip.Caption : " ");
		}

		/// <summary>
		/// Forgets the controls that have been disposed since their tip was set.
		/// </summary>
		public static void UnsetDisposed()
		{
			ArrayList disposed = new ArrayList();
			foreach (Control control in m_tips.Keys)
			{
				if (control.IsDisposed)
					disposed.Add(control);
			}
			foreach (Control control in disposed)
			{
				m_tips.Remove(control);
			}
		}

		/// <summary>
		/// The help line shown at the bottom of every tip; empty shows none.
		/// </summary>
		public static void SetToolTipHelp(string text)
		{
			m_help = text;
		}

		internal static OCToolTip GetTip(Control control)
		{
			return (OCToolTip)m_tips[control];
		}

		private static bool HasText(string text)
		{
			return text != null && text != string.Empty;
		}

		/// <summary>
		/// Lays the tip out on a graphics, drawing it too when draw is true, and returns its size.
		/// </summary>
		private static Size Layout(Graphics g, OCToolTip tip, bool draw)
		{
			int x = PADDING;
			int y = PADDING;
			int height = 0;
			if (tip.Image != null)
			{
				if (draw)
					g.DrawImage(tip.Image, x, y, tip.Image.Width, tip.Image.Height);
				x += tip.Image.Width + PADDING;
				height = tip.Image.Height;
			}
			int width = 0;
			int textY = y;
			string[] lines = new string[] {tip.Caption, tip.Text};
			for (int i = 0; i < lines.Length; i++)
			{
				if (HasText(lines[i]))
				{
					Font font = i == 0 ? m_captionFont : m_textFont;
					Size size = Size.Ceiling(g.MeasureString(lines[i], font));
					if (draw)
						g.DrawString(lines[i], font, Brushes.Black, x, textY);
					textY += size.Height;
					width = Math.Max(width, size.Width);
				}
			}
			height = Math.Max(height, textY - y);
			y += height;
			if (HasText(m_help))
			{
				Size size = Size.Ceiling(g.MeasureString(m_help, m_textFont));
				if (draw)
				{
					g.DrawLine(Pens.Gray, PADDING, y + 2, g.VisibleClipBounds.Width - PADDING, y + 2);
					g.DrawString(m_help, m_textFont, Brushes.Gray, PADDING, y + 4);
				}
				y += size.Height + 4;
				width = Math.Max(width, size.Width - x + PADDING);
			}
			return new Size(x + width + PADDING, y + PADDING);
		}

		private static void OnPopup(object sender, PopupEventArgs e)
		{
			OCToolTip tip = GetTip(e.AssociatedControl);
			if (tip == null)
			{
				e.Cancel = true;
				return;
			}
			using (Bitmap bmp = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				e.ToolTipSize = Layout(g, tip, false);
			}
		}

		private static void OnDraw(object sender, DrawToolTipEventArgs e)
		{
			OCToolTip tip = GetTip(e.AssociatedControl);
			e.DrawBackground();
			e.DrawBorder();
			if (tip != null)
				Layout(e.Graphics, tip, true);
		}
	}
}
