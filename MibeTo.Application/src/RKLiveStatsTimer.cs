namespace MibeTo.Application
{
	using System;
	using MibeTo.Framework.Core;
	using MibeTo.Framework.Interface;

	/// <summary>
	/// Keeps the statistics live: it follows the open cellar with a spy, the active window and
	/// the explorer pane, and asks the statistics window for new charts (its Update) once things
	/// have settled, only while the statistics are on screen.
	/// </summary>
	public class RKLiveStatsTimer : DefaultRootKit
	{
		/// <summary>
		/// Changes come in bursts (an import saves hundreds of wines); the charts are computed
		/// once the cellar has been quiet this many milliseconds.
		/// </summary>
		private const int DELAY = 500;

		private System.Windows.Forms.Timer	m_timer		= null;
		private CellarSpy					m_spy		= new CellarSpy();
		private LiveStatsWindow				m_window	= null;

		internal RKLiveStatsTimer()
		{
		}

		public override void OnInitialize(IApplication application)
		{
			base.OnInitialize(application);

			m_timer = new System.Windows.Forms.Timer();
			m_timer.Interval = DELAY;
			m_timer.Tick += new EventHandler(OnTick);
			m_spy.Change += new EventHandler(OnChange);

			application.MibeTo += new EventHandler(OnMibeTo);
			application.CloseCellar += new EventHandler(OnCloseCellar);
			application.ActivateWindow += new WindowEventHandler(OnWindowChange);
			application.CloseWindow += new WindowEventHandler(OnWindowChange);
			application.ExplorerChange += new EventHandler(OnShownChange);
			application.ExplorerPaneVisibilityChange += new EventHandler(OnShownChange);
		}

		public override void OnUnInitialize()
		{
			base.OnUnInitialize();

			m_timer.Stop();
			m_timer.Dispose();
			this.Application.MibeTo -= new EventHandler(OnMibeTo);
			this.Application.CloseCellar -= new EventHandler(OnCloseCellar);
			this.Application.ActivateWindow -= new WindowEventHandler(OnWindowChange);
			this.Application.CloseWindow -= new WindowEventHandler(OnWindowChange);
			this.Application.ExplorerChange -= new EventHandler(OnShownChange);
			this.Application.ExplorerPaneVisibilityChange -= new EventHandler(OnShownChange);
		}

		/// <summary>
		/// The one statistics window of the session, asked for on first use.
		/// </summary>
		private LiveStatsWindow Window
		{
			get
			{
				if (m_window == null)
				{
					m_window = (LiveStatsWindow)this.Application.GetWindow(WindowType.LiveStats);
				}
				return m_window;
			}
		}

		private void OnMibeTo(object sender, EventArgs e)
		{
			if (this.Application.ActiveCellar == null)
			{
				return;
			}

			this.Application.ActiveCellar.RegisterSpy(m_spy);
			FollowVisibility();
			Schedule();
		}

		private void OnCloseCellar(object sender, EventArgs e)
		{
			m_timer.Stop();
			if (this.Application.ActiveCellar != null)
			{
				this.Application.ActiveCellar.UnRegisterSpy(m_spy);
			}
		}

		/// <summary>
		/// Another active window, or the active one closed: the charts follow the window.
		/// </summary>
		private void OnWindowChange(object sender, WindowEventArgs e)
		{
			Schedule();
		}

		private void OnChange(object sender, EventArgs e)
		{
			Schedule();
		}

		private void OnShownChange(object sender, EventArgs e)
		{
			FollowVisibility();
		}

		/// <summary>
		/// The statistics are active while the explorer pane shows them; becoming active
		/// computes them at once.
		/// </summary>
		private void FollowVisibility()
		{
			this.Window.Active = this.Application.DisplayExplorerPane && this.Application.ActiveExplorer == ExplorerType.LiveStats;
		}

		/// <summary>
		/// (Re)starts the delay; hidden statistics wait until they are shown.
		/// </summary>
		private void Schedule()
		{
			if (this.Window.Active)
			{
				m_timer.Stop();
				m_timer.Start();
			}
		}

		private void OnTick(object sender, EventArgs e)
		{
			m_timer.Stop();
			if (this.Window.Active)
			{
				this.Window.FireUpdate();
			}
		}

		/// <summary>
		/// Watches every kind of object a statistic counts.
		/// </summary>
		private sealed class CellarSpy : ISpy
		{
			public event EventHandler Change;

			public bool Contains(ObjectType type)
			{
				switch (type)
				{
					case ObjectType.Wine:
					case ObjectType.Rack:
					case ObjectType.RackItem:
					case ObjectType.Map:
					case ObjectType.Note:
					case ObjectType.PurchaseSales:
					case ObjectType.Tracker:
						return true;
				}
				return false;
			}

			public void Notify(BaseObject source, MibeTo.Framework.Core.ActionType action)
			{
				if (Change != null)
				{
					Change(this, EventArgs.Empty);
				}
			}
		}
	}
}
