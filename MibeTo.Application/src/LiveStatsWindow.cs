using System;
using MibeTo.Application.Charting;

namespace MibeTo.Application
{
	/// <summary>
	/// Fenêtre des statistiques. It has no form of its own: the charts show in the statistics
	/// pane of the explorer, whose chart list this window shares. One instance serves the whole
	/// session; the statistics root kits and DefaultStat ask GetWindow for it again and again.
	/// </summary>
	public class LiveStatsWindow : DefaultWindow, ILiveStatsWindow
	{
		#region Variables internes
		private ChartList	m_charts	= null;
		private bool		m_active	= false;
		#endregion

		/// <summary>
		/// Raised when the charts must be computed again (RKSystemStats computes them).
		/// </summary>
		public event EventHandler Update;

		/// <summary>
		/// Raised for each enabled statistic that no built-in statistic knows, so that an add-in
		/// can add its charts to the list it carries.
		/// </summary>
		public event StatisticEventHandler RenderStatistic;

		internal LiveStatsWindow(IApplication application) : base(application, false)
		{
			// The pane built by the explorer manager owns the list; without it the window keeps
			// a list of its own.
			OCApplication program = application as OCApplication;
			ExplorerManager explorers = program != null ? program.Explorers : null;
			for (int i = 0; explorers != null && i < explorers.Count; i++)
			{
				LiveExplorer explorer = explorers[i] as LiveExplorer;
				if (explorer != null)
				{
					m_charts = explorer.Charts;
					break;
				}
			}

			if (m_charts == null)
			{
				m_charts = new ChartList();
			}
		}

		#region ILiveStatsWindow
		public ChartList Charts
		{
			get { return m_charts; }
		}

		/// <summary>
		/// True while the statistics are on screen. Becoming active asks for new charts, since
		/// nothing was computed while hidden.
		/// </summary>
		public bool Active
		{
			get { return m_active; }
			set
			{
				if (value != m_active)
				{
					m_active = value;
					if (m_active)
					{
						FireUpdate();
					}
				}
			}
		}
		#endregion

		#region IWindow
		public override WindowType Type
		{
			get { return WindowType.LiveStats; }
		}

		public override string Caption
		{
			get { return Application.GetResourceString("EXP_LIVESTATS"); }
			set { }
		}

		/// <summary>
		/// Shows the explorer pane on the statistics.
		/// </summary>
		public override void Show()
		{
			Application.DisplayExplorerPane = true;
			Application.ActiveExplorer = ExplorerType.LiveStats;
			Active = true;
		}

		/// <summary>
		/// Stops the statistics, and hides the pane when it shows them.
		/// </summary>
		public override void Close()
		{
			Active = false;
			if (Application.DisplayExplorerPane && Application.ActiveExplorer == ExplorerType.LiveStats)
			{
				Application.DisplayExplorerPane = false;
			}
		}
		#endregion

		/// <summary>
		/// Asks for the charts to be computed again.
		/// </summary>
		internal void FireUpdate()
		{
			if (Update != null)
			{
				Update(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Hands an external statistic to the add-ins that render it.
		/// </summary>
		internal void FireRenderStatistic(StatisticEventArgs e)
		{
			if (RenderStatistic != null)
			{
				RenderStatistic(this, e);
			}
		}
	}
}
