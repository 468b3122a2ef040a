using MibeTo.Application.Charting;
using System.Windows.Forms;

namespace MibeTo.Application
{
	/// <summary>
	/// Statistique par défaut utilisée stocké en ressource
	/// </summary>
	public class DefaultStat : IInternalStat
	{
		#region Variables internes
		private IApplication	m_application	= null;
		private IWindow			m_window		= null;
		private ChartList		m_charts		= null;
		#endregion

		/// <summary>
		/// Constructeur
		/// </summary>
		/// <param name="application">Access à l'application</param>
		protected DefaultStat(IApplication application)
		{
			m_application	= application;
		}

		/// <summary>
		/// Envoi les requêtes en live
		/// </summary>
		/// <param name="systemId">Access à l'id système</param>
		protected void FireExternalEvent(string systemId)
		{
			// Envoi sur le Live
			LiveStatsWindow win = (LiveStatsWindow)m_application.GetWindow(WindowType.LiveStats);						
			// Only runs when the live statistics window exists; Charts is then the list that was
			// given to the last Process call.
			if(win!=null)	win.FireRenderStatistic( new StatisticEventArgs(systemId, m_charts) );
		}

		#region Implementation de l'interface IStat
		protected IApplication Application
		{
			get
			{
				return m_application;
			}
		}
		
		protected IWindow Window
		{
			get
			{
				return m_window;
			}
		}
		
		protected ChartList Charts
		{
			get
			{
				return m_charts;
			}
		}

		/// <summary>
		/// The window and charts are stored before Handle runs, so that subclasses can read them
		/// through the Window and Charts properties.
		/// </summary>
		public void Process(IWindow window, ChartList charts)
		{
			// Access à la fiche à gérer
			m_window	= window;
			// Access à la liste des graphiques
			m_charts	= charts;

			// Si la fonction Handle retourne true
			if(Handle())
				Process();
		}

		/// <summary>
		/// Gére la statistique en cours
		/// </summary>
		/// <returns>True si la statistique peut-être gérée</returns>
		protected virtual bool Handle()
		{
			// By default nothing is handled; a subclass must override it to return true for its
			// statistic, or Process never runs.
			return false;
		}

		/// <summary>
		/// Process le chargement de l'instance par rapport à l'id système
		/// </summary>
		protected virtual void Process()
		{
			
		}
		#endregion
	}
}
