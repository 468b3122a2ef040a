/*
 * Live statistics window holding a ChartList and an Active flag, raising Update and
 * RenderStatistic events.
 */
using System;
using MibeTo.Application.Charting;

namespace MibeTo.Application
{
	public interface ILiveStatsWindow : IWindow
	{
		#region properties..

		ChartList Charts{get;}
		bool Active{get;set;}


		#endregion
		event EventHandler Update;

		event StatisticEventHandler RenderStatistic;
	
	}
}
