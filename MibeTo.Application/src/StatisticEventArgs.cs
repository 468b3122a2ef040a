/*
 * Event data holding a system id string and a ChartList, both fixed by an assembly-internal
 * constructor; it does not derive from EventArgs.
 */
using MibeTo.Framework;
using MibeTo.Application.Charting;

namespace MibeTo.Application
{
	public class StatisticEventArgs
	{

		private string m_systemId = null;
		private ChartList m_charts = null;

		internal StatisticEventArgs(string systemId,ChartList charts)
		{
			m_systemId = systemId;
			m_charts = charts;
		}
	
		public ChartList Charts
		{
			get {	return m_charts; }
		}

		public string SystemId
		{
			get {	return m_systemId; }
		}}
}
