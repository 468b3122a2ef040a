namespace MibeTo.Application
{
	using System;
	using MibeTo.Application.Charting;

	/// <summary>
	/// Computes the statistics: on each Update of the statistics window it empties the chart
	/// list and lets every internal statistic (wine, cellar, rack, map, security centre, notes
	/// centre) add the charts of the active window, from the open cellar.
	/// </summary>
	public class RKSystemStats : DefaultRootKit
	{
		private InternalStatCollection	m_stats		= null;
		private ILiveStatsWindow		m_window	= null;

		/// <summary>
		/// The window the charts are computed for.
		/// </summary>
		private IWindow					m_source	= null;

		internal RKSystemStats()
		{
		}

		public override void OnInitialize(IApplication application)
		{
			base.OnInitialize(application);

			m_stats = InternalStatsFactory.Build(application);
			m_window = (ILiveStatsWindow)application.GetWindow(WindowType.LiveStats);
			m_window.Update += new EventHandler(OnUpdate);
			application.CloseWindow += new WindowEventHandler(OnCloseWindow);
			application.CloseCellar += new EventHandler(OnCloseCellar);
		}

		public override void OnUnInitialize()
		{
			base.OnUnInitialize();

			m_window.Update -= new EventHandler(OnUpdate);
			this.Application.CloseWindow -= new WindowEventHandler(OnCloseWindow);
			this.Application.CloseCellar -= new EventHandler(OnCloseCellar);
		}

		private void OnUpdate(object sender, EventArgs e)
		{
			IWindow active = this.Application.ActiveWindow;

			// A chart's detail is not a source: while it is active the charts stay those of the
			// window before it.
			if (active != null && active.Type != WindowType.ChartDetail && active.Type != WindowType.LiveStats)
			{
				m_source = active;
			}

			Refresh();
		}

		private void OnCloseWindow(object sender, WindowEventArgs e)
		{
			if (e.Window == m_source)
			{
				m_source = null;
				Refresh();
			}
		}

		private void OnCloseCellar(object sender, EventArgs e)
		{
			m_source = null;
			m_window.Charts.Clear();
		}

		/// <summary>
		/// Each statistic adds charts only for the windows it handles. One failing statistic is
		/// logged and does not keep the others from showing.
		/// </summary>
		private void Refresh()
		{
			ChartList charts = m_window.Charts;
			charts.Clear();

			if (m_source == null || this.Application.ActiveCellar == null)
			{
				return;
			}

			for (int i = 0; i < m_stats.Count; i++)
			{
				try
				{
					m_stats[i].Process(m_source, charts);
				}
				catch (Exception e)
				{
					EventLog.Write(e);
				}
			}
		}
	}
}
