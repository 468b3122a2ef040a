/*
 * Wraps an MDI child UpdateCenterPage in the application's window model. The page is created once
 * in the constructor and parented to the main form. Its Load, Closed, Activated and TextChanged
 * events are turned into the base window's FireLoad, Fire_Close, FireActivate and
 * FireCaptionChange notifications. Show and Close run the base logic first and then act on the
 * form.
 */
namespace MibeTo.Application
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using MibeTo.Application.Layer;

	public class UpdateCenterWindow : DefaultWindow, IUpdateCenterWindow
	{
		private UpdateCenterPage	m_form	= null;

		internal UpdateCenterWindow(IApplication application) : base (application, false)
		{
			EnsureFormCreated();
		}

		private void EnsureFormCreated()
		{
			if (m_form == null)
			{
				m_form			= new UpdateCenterPage(this.Application);
				// The application is cast to OCApplication to reach its Parent form, so any other
				// IApplication implementation makes this cast throw.
				m_form.MdiParent= (Form) ((OCApplication) this.Application).Parent;

				// Init Events
				m_form.Load			+= new EventHandler(m_form_Load);
				m_form.Closed		+= new EventHandler(m_form_Closed);
				m_form.Activated	+= new EventHandler(m_form_Activated);

				m_form.TextChanged	+= new EventHandler(m_form_TextChanged);
			}
		}

		public UpdateManager GetUpdateManager()
		{
			// The cast throws if the entry stored under this key is not an UpdateManager.
			return (UpdateManager) this.Application.ObjectTree["UpdateCenter"];
		}

		public override WindowType Type
		{
			get { return WindowType.UpdateCenter; }
		}

		public override string Caption
		{
			get { return m_form.Text; }
			// The caption follows the page's own text, and assigning it does nothing.
			set {}
		}

	
		public override Point Location
		{
			get
			{
				return m_form.Location;
			}
			set
			{
				// A manual start position makes the form keep this location when it is shown.
				m_form.StartPosition = FormStartPosition.Manual;
				m_form.Location = value;
			}
		}

		public override void Show()
		{
			base.Show ();

			m_form.Show();

			if (!m_form.Focused)
			{
				m_form.Focus();
			}
		}

		public override void Close()
		{
			base.Close ();

			if (m_form != null)
			{
				m_form.Close();
				m_form.Dispose();
			}
		}

		#region PageCall Back

		private void m_form_Load(object sender, EventArgs e)
		{
			FireLoad();
		}

		private void m_form_Closed(object sender, EventArgs e)
		{
			Fire_Close();
		}

		private void m_form_Activated(object sender, EventArgs e)
		{
			FireActivate();
		}

		private void m_form_TextChanged(object sender, EventArgs e)
		{
			FireCaptionChange();
		}

		#endregion
	}
}
