using System;
using System.Windows.Forms;
using MibeTo.Application.Layer;
using MibeTo.Controls;

namespace MibeTo.Application
{
	/// <summary>
	/// Fenêtre des indicateurs : enveloppe une TrackerListPage en fille MDI de la fenêtre
	/// principale ; elle se ferme avec la cave.
	/// </summary>
	public class TrackersWindow : DefaultWindow, ITrackerListWindow
	{
		#region Private Members
		private TrackerListPage m_form = null;
		private DefaultCommandBarManager m_manager = null;
		#endregion

		#region Constructor
		internal TrackersWindow(IApplication application) : base(application, true)
		{
			// The form is built in the constructor; Caption, Location, Size and the update methods
			// all use m_form without a null check.
			EnsureFormCreated();

			((OCApplication)application).InternalEndCloseCellar += new EventHandler(TrackersWindow_InternalEndCloseCellar);
		}
		#endregion

		#region Private Helpers
		private void EnsureFormCreated()
		{
			if (m_form == null)
			{
				m_form = new TrackerListPage(this.Application);
				// The application's Parent must be a Form, or the cast throws.
				m_form.MdiParent = (Form)((OCApplication)this.Application).Parent;

				m_form.Load += new EventHandler(m_form_Load);
				m_form.Closed += new EventHandler(m_form_Closed);
				m_form.Activated += new EventHandler(m_form_Activated);
				m_form.TextChanged += new EventHandler(m_form_TextChanged);
				m_form.Changed += new EventHandler(m_form_Changed);

				// The command bars live on the page's top panel; CommandBars returns them.
				m_manager = new DefaultCommandBarManager(this.Application, m_form.panelTop);
				m_manager.Perform();
				// As on the tracker window, the help and demo buttons stay off.
				m_manager.SetValues(false, false);
			}
		}
		#endregion

		#region IWindow Members
		public override CommandBarManager CommandBars
		{
			get { return m_manager.CommandBarManager; }
		}

		public override WindowType Type
		{
			get { return WindowType.Trackers; }
		}

		public override string Caption
		{
			get { return m_form.Text; }
			set { m_form.Text = value; }
		}

		public override System.Drawing.Point Location
		{
			get { return m_form.Location; }
			set
			{
				// Manual placement is needed; otherwise the form's start position would override
				// the location given.
				m_form.StartPosition = FormStartPosition.Manual;
				m_form.Location = value;
			}
		}

		public override System.Drawing.Size Size
		{
			get { return m_form.Size; }
			set { }
		}

		public override void Show()
		{
			base.Show();

			m_form.Show();
			if (m_form.Focused == false)
				m_form.Focus();
		}

		public override void Close()
		{
			// Closing the form raises Closed, which unhooks the cellar handler and raises the
			// window's close event.
			base.Close();

			if (m_form != null)
			{
				m_form.Close();
				m_form.Dispose();
			}
		}
		#endregion

		#region ITrackerListWindow Members
		public void BeginUpdate()
		{
			m_form.BeginUpdate();
		}

		public void EndUpdate()
		{
			m_form.EndUpdate();
		}

		public event EventHandler Changed;
		#endregion

		#region Event Delegates
		private void m_form_Load(object sender, EventArgs e)
		{
			FireLoad();
		}

		/// <summary>
		/// The window stops following the cellar once its form is closed.
		/// </summary>
		private void m_form_Closed(object sender, EventArgs e)
		{
			((OCApplication)Application).InternalEndCloseCellar -= new EventHandler(TrackersWindow_InternalEndCloseCellar);
			// The handler is unhooked before closing is reported, so a later cellar close does not
			// reach this window.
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

		private void m_form_Changed(object sender, EventArgs e)
		{
			// Re-raised with this window as sender, so subscribers get the window rather than the
			// page.
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}

		/// <summary>
		/// The list belongs to the closed cellar, so its form is closed with it.
		/// </summary>
		private void TrackersWindow_InternalEndCloseCellar(object sender, EventArgs e)
		{
			// The form may already be disposed by Close, so it is closed and disposed at most once
			// here.
			if (m_form != null && !m_form.IsDisposed)
			{
				m_form.Close();
				m_form.Dispose();
			}
		}
		#endregion
	}
}
