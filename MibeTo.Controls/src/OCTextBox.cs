using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace MibeTo.Controls
{
	/// <summary>
	/// Text box with the theme's border; with DetectUrl, a web address in its text is found and
	/// a double click opens it in the browser.
	/// </summary>
	public class OCTextBox : TextBox
	{
		private static Regex m_urlExpression = new Regex(@"(https?://|ftp://|www\.)[^\s""<>]+", RegexOptions.IgnoreCase);

		private bool m_detectUrl = false;

		public bool DetectUrl
		{
			get{return m_detectUrl;}
			set{m_detectUrl = value;}
		}

		/// <summary>
		/// The first address in the text, with "http://" put before one that starts with
		/// "www."; null when DetectUrl is off or the text holds none.
		/// </summary>
		internal string FindUrl()
		{
			if (!m_detectUrl)
				return null;
			Match match = m_urlExpression.Match(this.Text);
			if (!match.Success)
				return null;
			if (match.Value.ToLower().StartsWith("www."))
				return "http://" + match.Value;
			return match.Value;
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			string url = FindUrl();
			if (url != null)
				Process.Start(url);
		}

		/// <summary>
		/// The border changes colour with the focus.
		/// </summary>
		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			this.Invalidate();
		}

		protected override void OnLeave(EventArgs e)
		{
			this.Invalidate();
			base.OnLeave(e);
		}

		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			ThemePainter.PaintTextBorder(this, m.Msg);
		}
	}
}
