/*
 * Hosts a WineTemplatePage form as an MDI child of the main window. The form is created in the
 * constructor, and its Load, Closed and Activated events are raised again as the window's own
 * notifications. The window also subscribes to the application's CloseCellar event and closes
 * itself when that event fires. Closing runs the base close first and then closes and disposes the
 * form.
 */
using System;
using MibeTo.Application.Layer;
using MibeTo.Framework;

namespace MibeTo.Application
{
	public class TemplateWindow : MibeTo.Application.DefaultWindow, ITemplateWindow
	{
		#region Private Members
		private WineTemplatePage m_form = null;
		#endregion

		#region Constructor
		internal TemplateWindow(IApplication application) : 
			base(application, false)
		{
			EnsureFormCreated();

			// Closing the cellar closes this window through Close, which also disposes the form.
			application.CloseCellar += new EventHandler(application_CloseCellar);
		}
		#endregion

		#region Event Handlers
		private void application_CloseCellar(object sender, EventArgs e)
		{
			this.Close();
		}
		#endregion


		#region Private Helpers
		private void EnsureFormCreated()
		{
			if (m_form == null)
			{
				m_form = new MibeTo.Application.Layer.WineTemplatePage(this.Application);
								
				// The casts require Application to be an OCApplication whose Parent is an
				// OCMainWindow, or they throw InvalidCastException.
				m_form.MdiParent = (MibeTo.Application.Layer.OCMainWindow)((MibeTo.Application.OCApplication)Application).Parent;

				m_form.Load += new EventHandler(m_administration_Load);
				m_form.Closed += new EventHandler(m_administration_Closed);
				m_form.Activated += new EventHandler(m_administration_Activated);
			}
		}
		#endregion

		#region Event Members
		#endregion



		#region Properties
		public override WindowType Type
		{
			get { return WindowType.WineTemplate; }
		}

		public override string Caption
		{
			get { return m_form.Text; }
			// Assignments are ignored, so the caption always comes from the form's Text.
			set { }
		}
		#endregion

		#region Methods
		public override void Show()
		{
			base.Show();

			m_form.Show();
			// Focus is requested only when the form is not already focused.
			if (m_form.Focused == false)
				m_form.Focus();
		}

		public override void Close()
		{
			base.Close();

			if (m_form != null)
			{
				// The form's Closed event fires during this call and raises Fire_Close through
				// m_administration_Closed.
				m_form.Close();
				m_form.Dispose();				
			}
		}
		#endregion

		#region Event Delegates
		private void m_administration_Load(object sender, EventArgs e)
		{
			FireLoad();
		}

		private void m_administration_Closed(object sender, EventArgs e)
		{
			Fire_Close();
		}

		void m_administration_Activated(object sender, EventArgs e)
		{
			FireActivate();
		}
		
		#endregion

	}
}
