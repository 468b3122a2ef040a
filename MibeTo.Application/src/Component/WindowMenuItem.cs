/*
 * Menu entry tied to one window: its text starts as the window caption, follows each
 * CaptionChange, and a click calls Show on that window; RadioCheck makes its check mark draw as a
 * radio dot.
 */
namespace MibeTo.Application.Component
{
	using System;
	using System.Windows.Forms;

	using MibeTo.Application;

	public class WindowMenuItem : MenuItem
	{
		private IWindow m_window = null;

		internal WindowMenuItem(IWindow window) : base(window.Caption)
		{
			m_window = window;
			m_window.CaptionChange += new EventHandler(m_window_CaptionChange);
			this.Click += new EventHandler(WindowMenuItem_Click);
			this.RadioCheck = true;
		}

		public IWindow Window{
			get{return m_window;}
		}

		#region Handlers
		private void m_window_CaptionChange(object sender, EventArgs e)
		{
			this.Text = m_window.Caption;
		}

		private void WindowMenuItem_Click(object sender, System.EventArgs e)
		{
			m_window.Show();
		}
		#endregion
	}
}
