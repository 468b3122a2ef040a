/*
 * Shows a WaitPage as an MDI child, centred over the main form with a fixed offset. Close only
 * hides the page, so the same page is reused by the next Show.
 */
namespace MibeTo.Application
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using MibeTo.Application.Layer;

	public class WaitWindow : DefaultWindow, IWaitWindow
	{
		private WaitPage	m_form	= null;

		internal WaitWindow(IApplication application) : base (application, false)
		{
			EnsureFormCreated();
		}

		private void EnsureFormCreated()
		{
			if (m_form == null)
			{
				m_form			= new WaitPage();
				m_form.MdiParent= (Form) ((OCApplication) this.Application).Parent;
			}
		}

		public override WindowType Type
		{
			get { return WindowType.Wait; }
		}

		public override string Caption
		{
			get { return m_form.Text; }
			set
			{
				m_form.Text = value;
				m_form.Invalidate();
			}
		}

		public override void Show()
		{
			base.Show ();

			Size windowSize = ((OCApplication) this.Application).Parent.Size;

			windowSize.Width	-= 264;
			windowSize.Height	-= 40;

			// With a 1024×768 parent the reduced size is 760×728, so a 200×100 page lands at
			// (380-100+50, 364-50-50) = (330, 264).
			m_form.Location = new Point(windowSize.Width/2-m_form.Width/2+50, windowSize.Height/2-m_form.Height/2-50);

			m_form.Show();

			if (!m_form.Focused)
			{
				m_form.Focus();
			}

			// Pending window messages are processed so the page can paint before Show returns.
			System.Windows.Forms.Application.DoEvents();
		}

		public override void Close()
		{
			base.Close ();

			m_form.Hide();
		}
	}
}
