using System;
using System.Windows.Forms;

using MibeTo.Application.Layer;
using MibeTo.Controls;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	/// <summary>
	/// The rack window: a RackPage2 in the main window, on the given rack (the first one when
	/// none is given), with the command bar on the page's panCommandBars.
	/// </summary>
	public class RackWindow : DefaultWindow, IRackWindow
	{
		#region Private Members
		private RackPage2 m_form = null;
		private DefaultCommandBarManager m_manager = null;
		#endregion

		#region Constructor
		internal RackWindow(IApplication application, Rack rack) : base(application, true)
		{
			m_form = new RackPage2(application);
			m_form.MdiParent = ((OCApplication)application).Parent;
			m_form.Rack = rack;

			m_form.Load += new EventHandler(m_form_Load);
			m_form.Closed += new EventHandler(m_form_Closed);
			m_form.Activated += new EventHandler(m_form_Activated);
			m_form.TextChanged += new EventHandler(m_form_TextChanged);
			m_form.Context += new EventHandler(m_form_Context);
			m_form.RackItemEnter += new EventHandler(m_form_RackItemEnter);
			m_form.RackItemLeave += new EventHandler(m_form_RackItemLeave);

			m_manager = new DefaultCommandBarManager(application, m_form.panCommandBars);
			m_manager.Perform();
			m_manager.SetValues(false, false);

			// The page leaves the cellar's spies when it closes, so it closes while the cellar
			// is still open.
			((OCApplication)application).InternalBeginCloseCellar += new EventHandler(OnBeginCloseCellar);
		}
		#endregion

		#region Properties
		public override WindowType Type
		{
			get { return WindowType.Rack; }
		}

		public override CommandBarManager CommandBars
		{
			get { return m_manager.CommandBarManager; }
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
				m_form.StartPosition = FormStartPosition.Manual;
				m_form.Location = value;
			}
		}

		public override System.Drawing.Size Size
		{
			get { return m_form.Size; }
			set { m_form.Size = value; }
		}

		public override FormWindowState WindowState
		{
			get { return m_form.WindowState; }
			set { m_form.WindowState = value; }
		}
		#endregion

		#region Methods
		public override void Show()
		{
			base.Show();
			m_form.Show();
			if (m_form.Focused == false)
				m_form.Focus();
		}

		public override void Close()
		{
			base.Close();
			if (!m_form.IsDisposed)
			{
				m_form.Close();
			}
		}
		#endregion

		#region IRackWindow Members
		/// <summary>
		/// Null selects the first rack of the cellar.
		/// </summary>
		public Rack Rack
		{
			get { return m_form.Rack; }
			set { m_form.Rack = value; }
		}

		/// <summary>
		/// Redraws the rack.
		/// </summary>
		public void Invalidate()
		{
			m_form.SetControlSize();
		}

		public void SetWinePreview(IWinePreview preview)
		{
			m_form.SetWinePreview(preview);
		}

		/// <summary>
		/// Outlines the bottles of the wine; null outlines none and redraws the rack.
		/// </summary>
		public void ActiveWine(Wine wine)
		{
			m_form.SetActiveWine(wine);
		}

		public event ContextMenuEventHandler WineContext;
		public event EventHandler RackItemEnter;
		public event EventHandler RackItemLeave;

		/// <summary>
		/// The slot under the mouse.
		/// </summary>
		public RackItem SelectedItem
		{
			get { return m_form.SelectedRackItem; }
		}
		#endregion

		#region Event Delegates
		private void m_form_Load(object sender, EventArgs e)
		{
			FireLoad();
		}

		private void m_form_Closed(object sender, EventArgs e)
		{
			((OCApplication)Application).InternalBeginCloseCellar -= new EventHandler(OnBeginCloseCellar);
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

		/// <summary>
		/// The page has built its slot menu for the right-clicked slot; subscribers add theirs.
		/// </summary>
		private void m_form_Context(object sender, EventArgs e)
		{
			if (WineContext != null)
				WineContext(this, new ContextMenuEventArgs(m_form.Selected, m_form.RackContextMenu));
		}

		private void m_form_RackItemEnter(object sender, EventArgs e)
		{
			if (RackItemEnter != null)
				RackItemEnter(this, EventArgs.Empty);
		}

		private void m_form_RackItemLeave(object sender, EventArgs e)
		{
			if (RackItemLeave != null)
				RackItemLeave(this, EventArgs.Empty);
		}

		private void OnBeginCloseCellar(object sender, EventArgs e)
		{
			Close();
		}
		#endregion
	}
}
