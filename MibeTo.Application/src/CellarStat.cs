/*
 * Builds statistics charts for the active window's wines. Process first fills a shared
 * CellarStatEx from either a wine list window or the visible rows of a wine table. It then walks
 * the enabled smart items in order. For each recognised "SI" identifier it asks that collector for
 * counts and adds a pie or bar chart to Charts. Other identifiers are passed to FireExternalEvent.
 * The collector is cleared again at the end, so its contents hold only during one Process call.
 */
using MibeTo.Application.Charting;
using MibeTo.Controls;
using MibeTo.Framework.Core;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel.Design;

namespace MibeTo.Application {
	internal sealed class CellarStat : DefaultStat {
		/// <summary>
		/// Collector reused across Process calls. It is built with the localized STAT_EMPTY text,
		/// which it uses as the key for wines with a blank classification.
		/// </summary>
		private CellarStatEx m_cellarStatEx;
		
		public CellarStat(IApplication application) : base(application) {			
			m_cellarStatEx = new CellarStatEx(application.GetResourceString("STAT_EMPTY"));
		}
		
		/// <summary>
		/// Accepts wine list windows, and table windows only when their SubType is exactly "wines";
		/// a null Window or any other window type returns false.
		/// </summary>
		protected override bool Handle() {
			if (Window == null) {
				return false;
			}

			if (Window.Type == WindowType.WineList) {
				return true;
			}
			if (Window.Type == WindowType.Table) {
				if (((ITableWindow)Window).SubType == "wines") {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Clears the collector first, so wines from an earlier window are never mixed in. Assumes
		/// Window is not null, the case Handle rejects.
		/// </summary>
		private void CreateDataSource() {
			m_cellarStatEx.Clear();
			if (Window.Type == WindowType.WineList) {
				IWineListWindow iWineList = (IWineListWindow)Window;
				if (iWineList != null) {
					BindingList binding = iWineList.Wines;
					for (int i = 0; i < binding.Count; i++) {
						m_cellarStatEx.Add(binding[i]);
					}
				}
			} else if (Window.Type == WindowType.Table) {
				// Table rows carry only a SysId, so each is resolved against the active cellar's
				// wine collection; ids that resolve to no wine are skipped.
				ObjectCollection wines = Application.ActiveCellar.GetCollection(ObjectType.Wine);
				TableManager manager = ((ITableWindow)Window).Table;
				// Without a SysId column there is nothing to resolve and the collector stays empty
				// for this pass.
				if (!manager.DataSource.Columns.Contains("SysId")) {
					return;
				}
				// Iterates DefaultView rather than the table's rows, so the view's current sort
				// and row filter decide which wines are counted.
				for (int i = 0; i < manager.DataSource.DefaultView.Count; i++) {
					string id = manager.DataSource.DefaultView[i]["SysId"].ToString();
					Wine wine = (Wine)wines.Get(id);
					if (wine != null) {
						m_cellarStatEx.Add(wine);
					}
				}
			}
		}

		protected override void Process() {
			CreateDataSource();
			SmartItemCollection smartItemList = Application.SmartItemManager.SmartItems;
			for (int i = 0; i < smartItemList.Count; i++) {
				SmartItem smartItem = smartItemList[i];
				if (smartItem.Enabled) {
					// Identifiers without the "SI" prefix are not built here but raised through
					// FireExternalEvent. An "SI" identifier missing from the switch produces
					// nothing.
					if (!smartItem.SystemId.StartsWith("SI")) {
						FireExternalEvent(smartItem.SystemId);
						continue;
					}
					StatBaseItem baseItems = null;
					StatColorItem colorItems = null;
					switch (smartItem.SystemId) {
						case "SI_LIST_COUNTRY_B":
							baseItems = m_cellarStatEx.GetBottlesStatCountryItem();
							CreateCountryColorPie(baseItems, Application.GetResourceString("CHART_LIST_COUNTRY_BOTTLES"));
							break;
						case "SI_LIST_COUNTRY_W":
							baseItems = m_cellarStatEx.GetWinesStatCountryItem();
							CreateCountryColorPie(baseItems, Application.GetResourceString("CHART_LIST_COUNTRY_WINES"));
							break;
						case "SI_LIST_AREA_B":
							baseItems = m_cellarStatEx.GetBottlesStatAreaItem();
							CreateCountryColorPie(baseItems, Application.GetResourceString("CHART_LIST_AREA_BOTTLES"));
							break;
						case "SI_LIST_AREA_W":
							baseItems = m_cellarStatEx.GetWinesStatAreaItem();
							CreateCountryColorPie(baseItems, Application.GetResourceString("CHART_LIST_AREA_WINES"));
							break;
						case "SI_LIST_COLOR_W":
							colorItems = m_cellarStatEx.GetWinesStatItem();
							CreateWinesColorPie(colorItems, Application.GetResourceString("CHART_RACK_WINES"));
							break;
						case "SI_LIST_COLOR_B":
							colorItems = m_cellarStatEx.GetBottlesStatItem();
							CreateWinesColorPie(colorItems, Application.GetResourceString("CHART_RACK_BOTTLES"));
							break;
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
							CreateDynamicIOSummary();
							break;
						case "SI_LIST_PA_M":
							CreatePurchaseAmountSummary(PeriodType.Month);
							break;
						case "SI_LIST_PA_Q":
							CreatePurchaseAmountSummary(PeriodType.Quarter);
							break;
						case "SI_LIST_PA_Y":
							CreatePurchaseAmountSummary(PeriodType.Year);
							break;
						case "SI_LIST_PA_D":
							CreateDynamicPurchaseAmountSummary();
							break;
					}
				}
			}
			// Drops the wine references once every chart has been built.
			m_cellarStatEx.Clear();
		}

		/// <summary>
		/// Dynamic variants derive the period from the oldest note or purchase date through
		/// Utility.GetPeriodFromDate; when no entry is older, the date passed is DateTime.Now.
		/// </summary>
		private void CreateDynamicNotesSummary() {
			CreateNotesSummary(Utility.GetPeriodFromDate(m_cellarStatEx.GetFirstNoteDate()));
		}

		private void CreateDynamicPurchaseAmountSummary() {
			CreatePurchaseAmountSummary(Utility.GetPeriodFromDate(m_cellarStatEx.GetFirstPurchaseSalesDate()));
		}

		private void CreateDynamicIOSummary() {
			CreateIOSummary(Utility.GetPeriodFromDate(m_cellarStatEx.GetFirstPurchaseSalesDate()));
		}

		/// <summary>
		/// Adds one slice for each of the entries returned by GetTop(5), coloured by rank via
		/// ColorMap.Get, so the first entry always gets ColorMap.Get(0). Nothing is added to Charts
		/// when the item is not Filled.
		/// </summary>
		private void CreateCountryColorPie(StatBaseItem baseItems, string chartName){
			if (!baseItems.Filled) {
				return;
			}

			Chart chart = new Chart(chartName, ChartType.Pie);
			ChartItemCollection chartItems = null;
			StatBaseItemObjectCollection coll = baseItems.GetTop(5);
			for (int i = 0; i < coll.Count; i++) {
				chartItems = new ChartItemCollection(coll[i].Name, ColorMap.Get(i));
				chartItems.Add(coll[i].Count);
				chart.Data.Add(chartItems);
			}
			this.Charts.Add(chart);
		}

		/// <summary>
		/// Adds slices in a fixed order: red, rose, white, liqueur, sparkling, then unclassified.
		/// Any colour with a zero count is left out. Slice colours come from
		/// Utility.TranslateColorType rather than ColorMap.
		/// </summary>
		private void CreateWinesColorPie(StatColorItem colorItems, string chartName) {
			if (!colorItems.Filled) {
				return;
			}

			Chart chart = new Chart(chartName, ChartType.Pie);
			ChartItemCollection chartItems = null;
			int count = colorItems.GetCount(ColorType.Red);
			if (count > 0) {
				chartItems = new ChartItemCollection(Application.GetResourceString("WINE_COLOR_RED"), Utility.TranslateColorType(ColorType.Red));
				chartItems.Add(count);
				chart.Data.Add(chartItems);
			}
			count = colorItems.GetCount(ColorType.Rose);
			if (count > 0) {
				chartItems = new ChartItemCollection(Application.GetResourceString("WINE_COLOR_ROSY"), Utility.TranslateColorType(ColorType.Rose));
				chartItems.Add(count);
				chart.Data.Add(chartItems);
			}
			count = colorItems.GetCount(ColorType.White);
			if (count > 0) {
				chartItems = new ChartItemCollection(Application.GetResourceString("WINE_COLOR_WHITE"), Utility.TranslateColorType(ColorType.White));
				chartItems.Add(count);
				chart.Data.Add(chartItems);
			}
			count = colorItems.GetCount(ColorType.Liqueur);
			if (count > 0) {
				chartItems = new ChartItemCollection(Application.GetResourceString("WINE_COLOR_LIQUEUR"), Utility.TranslateColorType(ColorType.Liqueur));
				chartItems.Add(count);
				chart.Data.Add(chartItems);
			}
			count = colorItems.GetCount(ColorType.Sparkling);
			if (count > 0) {
				chartItems = new ChartItemCollection(Application.GetResourceString("WINE_COLOR_CHAMP"), Utility.TranslateColorType(ColorType.Sparkling));
				chartItems.Add(count);
				chart.Data.Add(chartItems);
			}
			count = colorItems.GetCount(ColorType.None);
			if (count > 0) {
				chartItems = new ChartItemCollection(Application.GetResourceString("WINE_COLOR_MISC"), Utility.TranslateColorType(ColorType.None));
				chartItems.Add(count);
				chart.Data.Add(chartItems);
			}
			this.Charts.Add(chart);
		}

		/// <summary>
		/// Bar chart of note counts per period bucket, from the period's start date up to now;
		/// skipped when no note was created on or after that start.
		/// </summary>
		private void CreateNotesSummary (PeriodType period){
			DateTime start = Utility.GetStartDateFromPeriod(period);
			if (!m_cellarStatEx.CanCreateNoteChart(start)) {
				return;
			}
			Chart chart = new Chart(Application.GetResourceString("CHART_LIST_NOTE") + GetPeriodTypeString(period), ChartType.Bar);
			ChartItemCollection chartItems = new ChartItemCollection(Application.GetResourceString("CHART_LIST_NOTE1"), Color.DarkViolet);
			DateTime now  = DateTime.Now;
			DateTime temp = start;
			// temp runs one period ahead of start, so each pass counts the half-open range [start,
			// temp) and adds exactly one header and one value, keeping both lists the same length.
			// The last bucket can end after now. For instance, if SetDateIncrement moves by one
			// month and start lies 2.5 months back, three buckets are made.
			while (start < now) {
				chart.Headers.Add(Utility.GetDateFormat(start, period));			   
				Utility.SetDateIncrement(ref temp, period);
				chartItems.Add(m_cellarStatEx.GetNoteCount(start, temp));
				start = temp;
			}
			chart.Data.Add(chartItems);
			Charts.Add(chart);
		}

		/// <summary>
		/// Two series share the same headers: purchased bottles in the first, consumed bottles in
		/// the second.
		/// </summary>
		private void CreateIOSummary(PeriodType period) {
			DateTime start = Utility.GetStartDateFromPeriod(period);
			if (!m_cellarStatEx.CanCreateIOChart(start)) {
				return;
			}
			Chart chart = new Chart(Application.GetResourceString("CHART_WINE_IO") + GetPeriodTypeString(period), ChartType.Bar); 
			ChartItemCollection chartItems1 = new ChartItemCollection(Application.GetResourceString("CHART_WINE_IO1"), Color.Firebrick);
			ChartItemCollection chartItems2 = new ChartItemCollection(Application.GetResourceString("CHART_WINE_IO2"), Color.Orange);
			DateTime now  = DateTime.Now;
			DateTime temp = start;
			while (start < now) {
				chart.Headers.Add(Utility.GetDateFormat(start, period));
				Utility.SetDateIncrement(ref temp, period);
				// Reset on each pass because GetIOBottles adds to its ref arguments instead of
				// assigning them.
				int consume  = 0;
				int purchase = 0;
				m_cellarStatEx.GetIOBottles(start, temp, ref consume, ref purchase);
				chartItems1.Add(purchase);
				chartItems2.Add(consume);
				start = temp;
			}
			chart.Data.Add(chartItems1);
			chart.Data.Add(chartItems2);
			Charts.Add(chart);
		}

		/// <summary>
		/// Totals Price times PurchaseBottles per bucket. The chart is skipped unless some purchase
		/// on or after start has a positive Amount, which is a different field from the one summed.
		/// </summary>
		private void CreatePurchaseAmountSummary(PeriodType period){
			DateTime start = Utility.GetStartDateFromPeriod(period);
			if (!m_cellarStatEx.CanCreateSumPurchaseChart(start)) {
				return;
			}
			Chart chart = new Chart(Application.GetResourceString("CHART_WINE_PSSUMMARY") + GetPeriodTypeString(period), ChartType.Bar); 
			string caption = Application.GetResourceString("CHART_WINE_PSUM_1");
			// The series caption is the CHART_WINE_PSUM_1 resource with the currency symbol
			// inserted through Utility.Format.
			ChartItemCollection chartItems = new ChartItemCollection(
				Utility.Format(caption, new string[]{
					Utility.CurrencySymbol
				}), Color.DarkGreen);
			DateTime now  = DateTime.Now;
			DateTime temp = start;
			while (start < now) {								
				chart.Headers.Add(Utility.GetDateFormat(start, period));
				Utility.SetDateIncrement(ref temp, period);
				chartItems.Add(m_cellarStatEx.GetAmountFromPeriod(start, temp));
				start = temp;
			}
			chart.Data.Add(chartItems);
			Charts.Add(chart);			
		}
		
		/// <summary>
		/// Uses the enum member name, such as "Month", as a resource key, and prefixes a space so
		/// the result can be appended to a chart title.
		/// </summary>
		private string GetPeriodTypeString(PeriodType period){
			return " " + Application.GetResourceString(period.ToString());
		}
	}
}
