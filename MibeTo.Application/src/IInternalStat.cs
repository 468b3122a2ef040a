/*
 * Internal statistic contract whose Process takes a window and a ChartList from the charting
 * namespace.
 */
using System.Windows.Forms;
using MibeTo.Application.Charting;

namespace MibeTo.Application
{
	internal interface IInternalStat
	{
		#region methods..

		void Process(IWindow window, ChartList charts);

		#endregion

		#region properties..


		#endregion
	
	}
}
