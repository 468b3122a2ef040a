/*
 * Wraps a ScriptPage form as an MDI child of the application's main window and exposes it through
 * the window interface. The constructor builds the form at once, so every member can use m_form
 * without a null check. The form's Load, Closed and Activated events are passed on as the window's
 * own load, close and activate notifications. Command bars are built on the form's panCommandBars
 * panel, and script text and execution are handed straight to the page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MibeTo.Controls;
using MibeTo.Live.Framework;
using MibeTo.Food;
using MibeTo.Framework;
using MibeTo.Framework.Core;
using MibeTo.Application.Layer;

namespace MibeTo.Application
{
	public class ScriptWindow : MibeTo.Application.DefaultWindow, IScriptWindow
	{
		#region Private Members
		private MibeTo.Application.Layer.ScriptPage m_form = null;
		private ScriptCommandBarManager m_commands = null;
		#endregion

		#region Constructor
		internal ScriptWindow(IApplication application) :
			base(application, true)
		{
			EnsureFormCreated();
		}
		#endregion

		#region Private Helpers
		private void EnsureFormCreated()
		{
			if (m_form == null)
			{
				m_form = new MibeTo.Application.Layer.ScriptPage(this.Application);
				// Both casts require Application to be an OCApplication whose Parent is an
				// OCMainWindow; any other type throws InvalidCastException here.
				m_form.MdiParent = (MibeTo.Application.Layer.OCMainWindow)((MibeTo.Application.OCApplication)Application).Parent;

				m_form.Load += new EventHandler(m_form_Load);
				m_form.Closed += new EventHandler(m_form_Closed);
				m_form.Activated += new EventHandler(m_form_Activated);

				// The manager also receives this window and builds its bars in Perform, before the
				// CommandBars getter can be called.
				m_commands = new ScriptCommandBarManager(this.Application, m_form.panCommandBars, this);
				m_commands.Perform();
			}
		}
		#endregion

		#region Event Members
		#endregion

		#region Properties
		public override CommandBarManager CommandBars
		{
			get { return m_commands.CommandBarManager; }
		}

		public override WindowType Type
		{
			get { return WindowType.Script; }
		}

		public override string Caption
		{
			get { return m_form.Text; }
			// Assignments are ignored, so the caption always follows the form's Text.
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
				// The position is switched to Manual first so that WinForms uses the assigned
				// Location instead of placing the form itself.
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
			set
			{
				m_form.Size = value;
			}
		}
		#endregion

		#region Methods
		public override void Show()
		{
			base.Show();

			m_form.Show();
			// Focus is requested only when the form does not already have it.
			if (m_form.Focused == false)
				m_form.Focus();
		}

		public override void Close()
		{
			// The base close runs before the form closes; closing the form then raises Closed,
			// which reaches Fire_Close through m_form_Closed.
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

		void m_form_Activated(object sender, System.EventArgs e)
		{
			FireActivate();
		}
		#endregion
	

		#region IScriptWindow Members

		public string Script
		{
			get
			{
				return m_form.ScriptText;
			}

			set
			{
				m_form.ScriptText = value;
			}
		}

		public void Run(bool throwError)
		{
			// The throwError flag is passed to the page unchanged.
			m_form.Run(throwError);
		}
		#endregion
	}
}
