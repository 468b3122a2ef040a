using System;
using System.Drawing;

using MibeTo.Framework.Core;
using MibeTo.Application.Charting;

namespace MibeTo.Application
{
	/// <summary>
	/// Builds the statistics charts of one wine for a wine window: its purchases, its bottles in
	/// and out, and the average of its tasting notes. It answers the same smart items as the list
	/// statistics, over the one wine.
	/// </summary>
	internal sealed class WineStat : DefaultStat
	{
		private WineStatEx m_wineStatEx = null;

		public WineStat(IApplication application) : base(application)
		{
		}

		/// <summary>
		/// Only a wine window showing a wine gets charts.
		/// </summary>
		protected override bool Handle()
		{
			if (Window != null && Window.Type == WindowType.Wine && ((IWineWindow)Window).Wine != null)
			{
				return true;
			}

			return false;
		}

		protected override void Process()
		{
			Wine wine = ((IWineWindow)Window).Wine;
			m_wineStatEx = new WineStatEx(wine);

			// The dynamic periods start from the wine's first purchase or note, read as the list
			// statistics read them.
			CellarStatEx dates = new CellarStatEx();
			dates.Add(wine);

			SmartItemCollection items = Application.SmartItemManager.SmartItems;
			for (int i = 0; i < items.Count; i++)
			{
				SmartItem item = items[i];
				if (item.Enabled == false)
				{
					continue;
				}

				if (item.SystemId.StartsWith("SI") == false)
				{
					FireExternalEvent(item.SystemId);
					continue;
				}

				switch (item.SystemId)
				{
					case "SI_LIST_PA_M":
						CreatePurchaseByMonth();
						break;
					case "SI_LIST_PA_Q":
						CreatePurchaseAmountSummary(PeriodType.Quarter);
						break;
					case "SI_LIST_PA_Y":
						CreatePurchaseAmountSummary(PeriodType.Year);
						break;
					case "SI_LIST_PA_D":
						CreatePurchaseAmountSummary(Utility.GetPeriodFromDate(dates.GetFirstPurchaseSalesDate()));
						break;
					case "SI_LIST_IO_M":
						CreateIOSummary(PeriodType.Month);
						break;
					case "SI_LIST_IO_Q":
						CreateIOSummary(PeriodType.Quarter);
						break;
					case "SI_LIST_IO_Y":
						CreateIOSummary(PeriodType.Year);
						break;
					case "SI_LIST_IO_D":
						CreateIOSummary(Utility.GetPeriodFromDate(dates.GetFirstPurchaseSalesDate()));
						break;
					case "SI_LIST_NOTES_M":
						CreateAverageNotes(PeriodType.Month);
						break;
					case "SI_LIST_NOTES_Q":
						CreateAverageNotes(PeriodType.Quarter);
						break;
					case "SI_LIST_NOTES_Y":
						CreateAverageNotes(PeriodType.Year);
						break;
					case "SI_LIST_NOTES_D":
						CreateAverageNotes(Utility.GetPeriodFromDate(dates.GetFirstNoteDate()));
						break;
				}
			}

			// Releases the wine until the next run.
			m_wineStatEx = null;
		}

		/// <summary>
		/// One bar per month over the last twelve months, each the amount of the purchases made
		/// in that month.
		/// </summary>
		private void CreatePurchaseByMonth()
		{
			DateTime start = Utility.GetStartDateFromPeriod(PeriodType.Month);
			if (m_wineStatEx.CanCreatePurchaseSalesChart(start) == false)
			{
				return;
			}

			Chart chart = new Chart(Application.GetResourceString("CHART_WINE_PSSUMMARY") + GetPeriodTypeString(PeriodType.Month), ChartType.Bar);
			ChartItemCollection chartColl = CreateAmountSeries();

			DateTime now = DateTime.Now;
			for (DateTime month = start; month < now; month = month.AddMonths(1))
			{
				chart.Headers.Add(Utility.GetDateFormat(month, PeriodType.Month));
				chartColl.Add(m_wineStatEx.GetAmountByMonth(month));
			}

			chart.Data.Add(chartColl);
			Charts.Add(chart);
		}

		/// <summary>
		/// A month period gives the monthly chart; a longer one sums the purchases over each
		/// [start, end) period.
		/// </summary>
		private void CreatePurchaseAmountSummary(PeriodType period)
		{
			if (period == PeriodType.Month)
			{
				CreatePurchaseByMonth();
				return;
			}

			DateTime startDate = Utility.GetStartDateFromPeriod(period);
			if (m_wineStatEx.CanCreateSumPurchaseChart(startDate) == false)
			{
				return;
			}

			Chart chart = new Chart(Application.GetResourceString("CHART_WINE_PSSUMMARY") + GetPeriodTypeString(period), ChartType.Bar);
			ChartItemCollection chartColl = CreateAmountSeries();

			DateTime now = DateTime.Now;
			DateTime endDate = startDate;
			while (startDate < now)
			{
				chart.Headers.Add(Utility.GetDateFormat(startDate, period));
				Utility.SetDateIncrement(ref endDate, period);
				chartColl.Add(m_wineStatEx.GetAmountFromPeriod(startDate, endDate));
				startDate = endDate;
			}

			chart.Data.Add(chartColl);
			Charts.Add(chart);
		}

		/// <summary>
		/// Series 1 holds the bottles purchased and series 2 the bottles consumed, per period.
		/// </summary>
		private void CreateIOSummary(PeriodType period)
		{
			DateTime startDate = Utility.GetStartDateFromPeriod(period);
			if (m_wineStatEx.CanCreateIOChart(startDate) == false)
			{
				return;
			}

			Chart chart = new Chart(Application.GetResourceString("CHART_WINE_IO") + GetPeriodTypeString(period), ChartType.Bar);
			ChartItemCollection purchases = new ChartItemCollection(Application.GetResourceString("CHART_WINE_IO1"), Color.Firebrick);
			ChartItemCollection consumptions = new ChartItemCollection(Application.GetResourceString("CHART_WINE_IO2"), Color.Orange);

			DateTime now = DateTime.Now;
			DateTime endDate = startDate;
			while (startDate < now)
			{
				chart.Headers.Add(Utility.GetDateFormat(startDate, period));
				Utility.SetDateIncrement(ref endDate, period);
				// GetIOBottles adds to the counters, so they start at 0 for every period.
				int consume = 0;
				int purchase = 0;
				m_wineStatEx.GetIOBottles(startDate, endDate, ref consume, ref purchase);
				purchases.Add(purchase);
				consumptions.Add(consume);
				startDate = endDate;
			}

			chart.Data.Add(purchases);
			chart.Data.Add(consumptions);
			Charts.Add(chart);
		}

		/// <summary>
		/// A line through the average note of each period; a period without a note counts 0.
		/// </summary>
		private void CreateAverageNotes(PeriodType period)
		{
			DateTime startDate = Utility.GetStartDateFromPeriod(period);
			if (m_wineStatEx.CanCreateAverageNotesChart(startDate) == false)
			{
				return;
			}

			Chart chart = new Chart(Application.GetResourceString("CHART_LIST_NOTE") + GetPeriodTypeString(period), ChartType.Line);
			ChartItemCollection chartColl = new ChartItemCollection(Application.GetResourceString("CHART_LIST_NOTE1"), Color.DarkViolet);

			DateTime now = DateTime.Now;
			DateTime endDate = startDate;
			while (startDate < now)
			{
				chart.Headers.Add(Utility.GetDateFormat(startDate, period));
				Utility.SetDateIncrement(ref endDate, period);
				chartColl.Add(m_wineStatEx.GetAverageNote(startDate, endDate));
				startDate = endDate;
			}

			chart.Data.Add(chartColl);
			Charts.Add(chart);
		}

		/// <summary>
		/// The amount series' caption carries the currency symbol.
		/// </summary>
		private ChartItemCollection CreateAmountSeries()
		{
			string caption = Application.GetResourceString("CHART_WINE_PSUM_1");
			return new ChartItemCollection(Utility.Format(caption, new string[] { Utility.CurrencySymbol }), Color.DarkGreen);
		}

		private string GetPeriodTypeString(PeriodType period)
		{
			return " " + Application.GetResourceString(period.ToString());
		}
	}
}
