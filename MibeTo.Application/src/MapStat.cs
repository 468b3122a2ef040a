/*
 * Produces pie charts about the racks placed on a map window. MapStat runs only when the current
 * window is a map. For each enabled smart item it forwards ids without the "SI" prefix as external
 * events, and sends known ids to a space-used chart or to a color chart counted by bottles or by
 * distinct wines. MapStatEx scans every valid rack of the map once in its constructor. It counts
 * bottles per wine color and distinct wines per color in two tables that the color chart then
 * reads.
 */
using System;
using System.Collections;
using System.Drawing;

using MibeTo.Framework.Core;
using MibeTo.Application.Charting;

namespace MibeTo.Application
{
	public sealed class MapStat : DefaultStat
	{
		public MapStat(IApplication application) : base(application)
		{
		}

		/// <summary>
		/// Only a non-null map window qualifies, and Process depends on this because it casts
		/// Window to IMapWindow without checking.
		/// </summary>
		protected override bool Handle()
		{
			if (Window != null && Window.Type == WindowType.Map)
			{
				return true;
			}

			return false;
		}

		protected override void Process()
		{
			// The cast holds only because Handle accepted a map window; a null Map produces no
			// charts and no external events.
			Map map = ((IMapWindow)Window).Map;
			if (map != null)
			{
				SmartItemCollection items = Application.SmartItemManager.SmartItems;
				for (int i = 0; i < items.Count; i++)
				{
					SmartItem item = items[i];
					if (item.Enabled == false)
					{
						continue;
					}

					// Ids without the "SI" prefix are handed to external handlers instead of the
					// switch; unknown "SI" ids match no case and produce nothing.
					if (item.SystemId.StartsWith("SI") == false)
					{
						FireExternalEvent(item.SystemId);
						continue;
					}

					switch (item.SystemId)
					{
						case "SI_RACK_SPACE":
							RenderSpaceUsed(map);
							break;

						case "SI_RACK_COLOR_W":
							RenderColorPie(map, false);
							break;

						case "SI_RACK_COLOR_B":
							RenderColorPie(map, true);
							break;
					}
				}
			}
		}

		/// <summary>
		/// Sums used and total space over valid racks only; e.g. racks of 40 and 60 slots with 30
		/// and 20 used give used 50, total 100, free 50, drawn as two slices.
		/// </summary>
		private void RenderSpaceUsed(Map map)
		{
			float spaceUsed = 0f;
			float totalSpace = 0f;

			ArrayList maps = map.GetMaps();
			for (int i = 0; i < maps.Count; i++)
			{
				MapRackInfo info = (MapRackInfo)maps[i];
				if (info.IsValid == true)
				{
					Rack rack = info.Rack;

					spaceUsed += rack.GetSpaceUsedEx();
					totalSpace += rack.GetSpace();
				}
			}

			// No chart is added when nothing is used or there is no capacity, so an empty rack set
			// yields no pie.
			if (spaceUsed > 0f && totalSpace > 0f)
			{
				Chart chart = new Chart(Application.GetResourceString("CHART_RACK_SPACEUSED"), ChartType.Pie);

				ChartItemCollection chartColl = new ChartItemCollection(Application.GetResourceString("CHART_RACK_SPACEUSED1"), Color.Firebrick);
				chartColl.Add(spaceUsed);
				chart.Data.Add(chartColl);

				float free = totalSpace - spaceUsed;
				// The free slice is left out when used space reaches or exceeds the total, and the
				// pie then has a single slice.
				if (free > 0f)
				{
					chartColl = new ChartItemCollection(Application.GetResourceString("CHART_RACK_SPACEUSED2"), Color.Orange);
					chartColl.Add(free);
					chart.Data.Add(chartColl);
				}

				Charts.Add(chart);
			}
		}

		/// <summary>
		/// bottles chooses between counting every occupied slot (GetCount) and counting each wine
		/// once (GetCountByWine); both branches add one slice per color with a nonzero count, in
		/// the order red, rosé, white, liqueur, champagne, unknown.
		/// </summary>
		private void RenderColorPie(Map map, bool bottles)
		{
			// Building MapStatEx runs the full rack scan, so it is done once per call and shared
			// by all six color lookups.
			MapStatEx mapStat = new MapStatEx(map);

			if (bottles == true)
			{
				Chart chart = new Chart(Application.GetResourceString("CHART_RACK_BOTTLES"), ChartType.Pie);

				ChartItemCollection chartColl = null;

				int count = mapStat.GetCount(ColorType.Red);
				if (count > 0)
				{
					chartColl = new ChartItemCollection(Application.GetResourceString("WINE_COLOR_RED"), Utility.TranslateColorType(ColorType.Red));
					chartColl.Add(count);
					chart.Data.Add(chartColl);
				}

				count = mapStat.GetCount(ColorType.Rose);
				if (count > 0)
				{
					chartColl = new ChartItemCollection(Application.GetResourceString("WINE_COLOR_ROSY"), Utility.TranslateColorType(ColorType.Rose));
					chartColl.Add(count);
					chart.Data.Add(chartColl);
				}

				count = mapStat.GetCount(ColorType.White);
				if (count > 0)
				{
					chartColl = new ChartItemCollection(Application.GetResourceString("WINE_COLOR_WHITE"), Utility.TranslateColorType(ColorType.White));
					chartColl.Add(count);
					chart.Data.Add(chartColl);
				}

				count = mapStat.GetCount(ColorType.Liqueur);
				if (count > 0)
				{
					chartColl = new ChartItemCollection(Application.GetResourceString("WINE_COLOR_LIQUEUR"), Utility.TranslateColorType(ColorType.Liqueur));
					chartColl.Add(count);
					chart.Data.Add(chartColl);
				}

				count = mapStat.GetCount(ColorType.Champagne);
				if (count > 0)
				{
					chartColl = new ChartItemCollection(Application.GetResourceString("WINE_COLOR_CHAMP"), Utility.TranslateColorType(ColorType.Champagne));
					chartColl.Add(count);
					chart.Data.Add(chartColl);
				}

				count = mapStat.GetCount(ColorType.Unknown);
				if (count > 0)
				{
					chartColl = new ChartItemCollection(Application.GetResourceString("WINE_COLOR_MISC"), Utility.TranslateColorType(ColorType.Unknown));
					chartColl.Add(count);
					chart.Data.Add(chartColl);
				}

				// A map with no wines in its valid racks leaves the chart without data, and it is
				// then not added.
				if (chart.Data.Count > 0)
				{
					Charts.Add(chart);
				}
			}
			else
			{
				Chart chart = new Chart(Application.GetResourceString("CHART_RACK_WINES"), ChartType.Pie);

				ChartItemCollection chartColl = null;

				// The per-wine counts are ints held in a float here, so this branch passes float
				// values to the chart items.
				float count = mapStat.GetCountByWine(ColorType.Red);
				if (count > 0)
				{
					chartColl = new ChartItemCollection(Application.GetResourceString("WINE_COLOR_RED"), Utility.TranslateColorType(ColorType.Red));
					chartColl.Add(count);
					chart.Data.Add(chartColl);
				}

				count = mapStat.GetCountByWine(ColorType.Rose);
				if (count > 0)
				{
					chartColl = new ChartItemCollection(Application.GetResourceString("WINE_COLOR_ROSY"), Utility.TranslateColorType(ColorType.Rose));
					chartColl.Add(count);
					chart.Data.Add(chartColl);
				}

				count = mapStat.GetCountByWine(ColorType.White);
				if (count > 0)
				{
					chartColl = new ChartItemCollection(Application.GetResourceString("WINE_COLOR_WHITE"), Utility.TranslateColorType(ColorType.White));
					chartColl.Add(count);
					chart.Data.Add(chartColl);
				}

				count = mapStat.GetCountByWine(ColorType.Liqueur);
				if (count > 0)
				{
					chartColl = new ChartItemCollection(Application.GetResourceString("WINE_COLOR_LIQUEUR"), Utility.TranslateColorType(ColorType.Liqueur));
					chartColl.Add(count);
					chart.Data.Add(chartColl);
				}

				count = mapStat.GetCountByWine(ColorType.Champagne);
				if (count > 0)
				{
					chartColl = new ChartItemCollection(Application.GetResourceString("WINE_COLOR_CHAMP"), Utility.TranslateColorType(ColorType.Champagne));
					chartColl.Add(count);
					chart.Data.Add(chartColl);
				}

				count = mapStat.GetCountByWine(ColorType.Unknown);
				if (count > 0)
				{
					chartColl = new ChartItemCollection(Application.GetResourceString("WINE_COLOR_MISC"), Utility.TranslateColorType(ColorType.Unknown));
					chartColl.Add(count);
					chart.Data.Add(chartColl);
				}

				if (chart.Data.Count > 0)
				{
					Charts.Add(chart);
				}
			}
		}
	}

	/// <summary>
	/// Totals are computed once at construction, so later changes to the map are seen only by a new
	/// instance.
	/// </summary>
	public sealed class MapStatEx
	{
		private Map m_map = null;
		/// <summary>
		/// Maps a wine color to the number of rack slots holding a wine of that color.
		/// </summary>
		private Hashtable m_list = new Hashtable();
		/// <summary>
		/// Maps a wine color to the number of distinct wines of that color, each wine counted once
		/// however many slots it fills.
		/// </summary>
		private Hashtable m_wineslist = new Hashtable();

		public MapStatEx(Map map)
		{
			if (map == null)
			{
				throw new ArgumentNullException("map");
			}

			m_map = map;
			Build();
		}

		public int GetCount(ColorType color)
		{
			int count = 0;

			// Colors never met during the scan have no key and read as zero.
			if (m_list.ContainsKey(color) == true)
			{
				count = (int)m_list[color];
			}

			return count;
		}

		public int GetCountByWine(ColorType color)
		{
			int count = 0;

			if (m_wineslist.ContainsKey(color) == true)
			{
				count = (int)m_wineslist[color];
			}

			return count;
		}

		private void Build()
		{
			ArrayList wineslist = new ArrayList();

			ArrayList maps = m_map.GetMaps();
			for (int i = 0; i < maps.Count; i++)
			{
				MapRackInfo info = (MapRackInfo)maps[i];
				if (info.IsValid == false)
				{
					continue;
				}

				Rack rack = info.Rack;
				// Visits every cell row by row; rack.Get takes the column first, then the row.
				for (byte j = 0; j < rack.Rows; j++)
				{
					for (byte k = 0; k < rack.Columns; k++)
					{
						Wine wine = null;

						RackItem item = rack.Get(k, j);
						// Empty cells and cells without a wine add nothing to either table.
						if (item == null)
						{
							continue;
						}

						wine = item.Wine;
						if (wine == null)
						{
							continue;
						}

						// Every occupied slot increments its color's bottle count; one wine
						// filling three slots adds 3 here.
						if (m_list.ContainsKey(wine.WineColor) == true)
						{
							int cc = (int)m_list[wine.WineColor];
							m_list[wine.WineColor] = ++cc;
						}
						else
						{
							m_list.Add(wine.WineColor, 1);
						}

						// Distinctness uses ArrayList.Contains, which compares with Equals, and
						// the list spans all racks, so that same wine in three slots, even across
						// racks, adds only 1 to m_wineslist.
						if (wineslist.Contains(wine))
						{
							continue;
						}
						else
						{
							wineslist.Add(wine);
							
							if (m_wineslist.ContainsKey(wine.WineColor) == true)
							{
								int cc = (int)m_wineslist[wine.WineColor];
								m_wineslist[wine.WineColor] = ++cc;
							}
							else
							{
								m_wineslist.Add(wine.WineColor, 1);
							}
						}
					}
				}
			}

			// The list is only needed to tell repeated wines apart during the scan.
			wineslist.Clear();
		}
	}
}
