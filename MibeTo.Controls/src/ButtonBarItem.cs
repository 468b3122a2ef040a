/*
 * Wraps an OCButton as a command bar item. The button's own Click is relayed through OnClick, so
 * handlers receive this item as sender. PerformClick raises the same event without a real press.
 * The preferred size is measured from Text in the theme's button font.
 */
using System;
using System.Drawing;
using MibeTo.Controls.Theme;

using System.Windows.Forms;

namespace MibeTo.Controls
{
	public class ButtonBarItem : CommandBarItem
	{
		public event EventHandler Click;

		private OCButton m_button;
		private bool m_autoSize = false;

		public ButtonBarItem(string name): base(name)
		{
			m_button = new OCButton();
			m_button.Click += new EventHandler(m_button_Click);
		}

		public Image Image
		{
			get
			{	return m_button.Image;		}
			set
			{
				m_button.Image = value;
			}
		}

		public override Control GetControl()
		{
			return m_button;
		}

		protected virtual void OnClick(EventArgs e)
		{
			if (Click != null)
				Click(this, e);
		}

		public override void PerformClick()
		{
			OnClick(EventArgs.Empty);
		}

		/// <summary>
		/// Width is the measured text width plus 20 pixels of padding, and height is fixed at 24.
		/// The 1x1 bitmap only supplies a Graphics to measure with. Example: text measuring 41.6
		/// rounds to 42, giving 62x24. Null or empty text gives a 24x24 square.
		/// </summary>
		public override Size GetPreferedSize()
		{
			if (Text != null && Text != string.Empty)
			{
				Bitmap bmp = new Bitmap(1, 1);
				Graphics g = Graphics.FromImage(bmp);
				SizeF size = g.MeasureString(Text, MibeTo.Controls.Theme.Default.GetInstance().OCButtonFont);
				int ctrlW = Convert.ToInt32(size.Width);
				ctrlW += 20;
				g.Dispose();
				bmp.Dispose();
				return new Size(ctrlW, 24);
			}
			return new Size(24, 24);
		}

		private void m_button_Click(object sender, EventArgs e)
		{
			OnClick(e);
		}

		public bool AutoSize
		{
			get{return m_autoSize;}
			set
			{
				if (m_autoSize != value)
				{
					m_autoSize = value;
				}
			}
		}
	}
}
