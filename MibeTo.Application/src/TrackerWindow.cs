/*
 * Shows tracker details for a TrackerBuilder in a TrackerInfoPage form, either as an MDI child
 * through Show or as a modal dialog through ShowDialog. The form and its command bars are built in
 * the constructor. The form's Load, Closed, Activated and TextChanged events are raised again as
 * window notifications. ShowDialog removes those handlers, raises the close notification itself
 * and disposes the form. The window also closes its form when the application raises
 * InternalEndCloseCellar.
 */
using System;
using System.Windows.Forms;
using MibeTo.Application.Layer;
using MibeTo.Food;
using MibeTo.Framework;
using MibeTo.Framework.Core;
using MibeTo.Live.Framework;
using MibeTo.Controls;

namespace MibeTo.Application
{
	public class TrackerWindow : DefaultWindow, ITrackerWindow
	{
		#region Private Members
		private TrackerInfoPage m_form = null;
		private DefaultCommandBarManager m_manager = null;
		private MibeTo.Framework.Core.TrackerBuilder m_builder = null;
		#endregion

		#region Constructor
		internal TrackerWindow(IApplication application, MibeTo.Framework.Core.TrackerBuilder builder) : 
			base(application, true)
		{
			// Both a null builder and a builder whose Tracker has no Wine throw
			// ArgumentNullException, and both name "builder".
			if (builder == null)
				throw new ArgumentNullException("builder");

			if (builder.Tracker.Wine == null)
				throw new ArgumentNullException("builder");
			
			m_builder = builder;

			// The builder is stored before the form is created, because the form's constructor
			// receives m_builder.
			EnsureFormCreated();

			((OCApplication)application).InternalEndCloseCellar += new EventHandler(TrackersWindow_InternalEndCloseCellar);
		}
		#endregion

		#region Private Helpers
		private void EnsureFormCreated()
		{
			if (m_form == null)
			{
				m_form = new TrackerInfoPage(this.Application, m_builder);

				m_form.Load += new EventHandler(m_form_Load);
				m_form.Closed += new EventHandler(m_form_Closed);
				m_form.Activated += new EventHandler(m_form_Activated);
				// Only this window passes caption changes on, so text changes on the form reach
				// FireCaptionChange.
				m_form.TextChanged += new EventHandler(m_form_TextChanged);

				m_manager = new DefaultCommandBarManager(this.Application, m_form.panCommands);
				m_manager.Perform();
				m_manager.SetValues(false, false);						
			}
		}
		#endregion

		#region Event Members
		#endregion

		#region Properties
		public override CommandBarManager CommandBars
		{
			get { return m_manager.CommandBarManager; }
		}

		public override WindowType Type
		{
			get { return WindowType.Tracker; }
		}

		public override string Caption
		{
			get { return m_form.Text; }
			// Assignments are ignored; the caption always reflects the form's Text.
			set { }
		}

		public override System.Drawing.Point Location
		{
			get 
			{ 
				return m_form.Location; 
			}
			set 
			{ 
				m_form.StartPosition = FormStartPosition.Manual;
				m_form.Location = value;
			}
		}

		public override System.Drawing.Size Size
		{
			get
			{
				return m_form.Size;
			}
			// Assignments are ignored, so the window keeps the form's own size.
			set
			{
			}
		}
		#endregion

		#region Methods
		public override void Show()
		{
			base.Show();

			// The form becomes an MDI child only when shown as one: under Mono a form that has
			// had an MDI parent cannot be shown modally (ShowDialog) once the parent is removed.
			m_form.MdiParent = (MibeTo.Application.Layer.OCMainWindow)((MibeTo.Application.OCApplication)Application).Parent;
			m_form.Show();
			if (m_form.Focused == false)
				m_form.Focus();
		}	

		public System.Windows.Forms.DialogResult ShowDialog()
		{	
			// Removing a new delegate for the same method detaches the handler added in
			// EnsureFormCreated, so the modal form raises none of these window events.
			m_form.Load -= new EventHandler(m_form_Load);
			m_form.Closed -= new EventHandler(m_form_Closed);
			m_form.Activated -= new EventHandler(m_form_Activated);
			m_form.TextChanged -= new EventHandler(m_form_TextChanged);
			
			// The MDI parent is cleared before ShowDialog, and the form is shown modally, owned by
			// the main window instead.
			m_form.MdiParent = null;
			m_form.showModal = true;

			
			m_form.StartPosition = FormStartPosition.CenterParent;
			DialogResult res = m_form.ShowDialog(((OCApplication)Application).Parent);

			// The form is disposed and cleared once the dialog returns, so any later member that
			// dereferences m_form throws NullReferenceException.
			m_form.Dispose();
			m_form = null;
			
			// The close notification is raised here because the Closed handler was removed before
			// the dialog opened.
			Fire_Close();

			return res;
		}

		public override void Close()
		{
			base.Close();

			if (m_form != null)
			{
				m_form.Close();
				m_form.Dispose();				
			}
		}
		#endregion

		#region Event Delegates
		private void m_form_Load(object sender, EventArgs e)
		{
			FireLoad();
		}

		private void m_form_Closed(object sender, EventArgs e)
		{
			Fire_Close();
		}

		void m_form_Activated(object sender, EventArgs e)
		{
			FireActivate();
		}
		
		void m_form_TextChanged(object sender, EventArgs e)
		{
			FireCaptionChange();
		}

		void TrackersWindow_InternalEndCloseCellar(object sender, EventArgs e)
		{
			// After ShowDialog, m_form is null and nothing is closed; otherwise the form is closed
			// and disposed.
			if (m_form != null)
			{
				m_form.Close();
				m_form.Dispose();				
			}			
		}
		#endregion

		#region ITrackerWindow Members

		public MibeTo.Framework.Core.TrackerBuilder Builder
		{
			get { return m_builder; }
		}

		#endregion
		#region IDialogWindow Members

		public void Cancel()
		{
			// When the form was opened through Show, closing it raises Fire_Close through
			// m_form_Closed.
			m_form.Close();
		}

		public void Save()
		{
			// Saving is handed to the page.
			m_form.Save();
		}

		#endregion
	}
}
