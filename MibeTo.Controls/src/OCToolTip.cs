using System;
using System.Drawing;

namespace MibeTo.Controls
{
	/// <summary>
	/// What a tip shows: a caption, a text under it and an image at its left; text and image may
	/// be null. ToolTipHelper reads them each time the tip opens, so changes made after Set show
	/// on the next display.
	/// </summary>
	public class OCToolTip
	{
		private string m_caption;
		private string m_text;
		private Image m_image;

		public OCToolTip(string caption, string text, Image image)
		{
			m_caption = caption;
			m_text = text;
			m_image = image;
		}

		public string Caption
		{
			get{return m_caption;}
			set{m_caption = value;}
		}

		public string Text
		{
			get{return m_text;}
			set{m_text = value;}
		}

		public Image Image
		{
			get{return m_image;}
			set{m_image = value;}
		}
	}
}
