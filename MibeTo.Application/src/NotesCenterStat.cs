/*
 * Builds note-count bar charts for the notes window. Process fills a CellarStatEx with every wine
 * of the active cellar. For each enabled smart item it then forwards ids without the "SI" prefix
 * as external events or builds a chart for a month, quarter, year or dynamic period. It clears the
 * data source at the end. Each chart has one bar per period step from the period's start date up
 * to now.
 */
using System;
using System.Drawing;

using MibeTo.Framework.Core;
using MibeTo.Application.Charting;

namespace MibeTo.Application
{
	internal sealed class NotesCenterStat : DefaultStat
	{
		/// <summary>
		/// Shared by every chart built in one Process call; it is filled at the start and cleared
		/// at the end of that call.
		/// </summary>
		private CellarStatEx m_cellarStatEx = new CellarStatEx();

		public NotesCenterStat(IApplication application) : base(application)
		{
		}

		protected override bool Handle()
		{
			if (Window != null && Window.Type == WindowType.Notes)
			{
				return true;
			}

			return false;
		}

		private void CreateDataSource()
		{
			ObjectCollection col = Application.ActiveCellar.GetCollection(ObjectType.Wine);
			for (int i = 0; i < col.Count; i++)
			{
				m_cellarStatEx.Add((Wine)col[i]);
			}
		}

		protected override void Process()
		{
			// Create datasource
			CreateDataSource();

			// For each smartitem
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
					case "SI_LIST_NOTES_M":
						CreateNotesSummary(PeriodType.Month);
						break;

					case "SI_LIST_NOTES_Q":
						CreateNotesSummary(PeriodType.Quarter);
						break;

					case "SI_LIST_NOTES_Y":
						CreateNotesSummary(PeriodType.Year);
						break;

					case "SI_LIST_NOTES_D":
						CreateDynamicNotesSummary();
						break;
				}
			}

			// Release datasource references
			m_cellarStatEx.Clear();
		}

		private void CreateDynamicNotesSummary()
		{
			// The period is derived by Utility from the date of the earliest note, so the chart
			// span depends on how far back notes go.
			CreateNotesSummary(Utility.GetPeriodFromDate(m_cellarStatEx.GetFirstNoteDate()));
		}

		private string GetPeriodTypeString(PeriodType period)
		{
			return " " + Application.GetResourceString(period.ToString());
		}

		private void CreateNotesSummary(PeriodType period)
		{
			DateTime startDate = Utility.GetStartDateFromPeriod(period);
			// No chart is added when the data source reports that none can be made from this start
			// date.
			if (m_cellarStatEx.CanCreateNoteChart(startDate) == false)
			{
				return;
			}

			Chart chart = new Chart(Application.GetResourceString("CHART_LIST_NOTE") + GetPeriodTypeString(period), ChartType.Bar);

			ChartItemCollection chartColl = new ChartItemCollection(Application.GetResourceString("CHART_LIST_NOTE1"), Color.DarkViolet);

			DateTime currentDate = DateTime.Now;
			DateTime endDate = startDate;

			// Each step advances endDate by one period, counts notes between startDate and
			// endDate, then moves startDate to endDate, so adjacent bars share a boundary; the
			// last bucket may end after now.
			while (startDate < currentDate)
			{
				chart.Headers.Add(Utility.GetDateFormat(startDate, period));
				Utility.SetDateIncrement(ref endDate, period);

				chartColl.Add(m_cellarStatEx.GetNoteCount(startDate, endDate));

				startDate = endDate;
			}

			chart.Data.Add(chartColl);

			Charts.Add(chart);
		}
	}
}
