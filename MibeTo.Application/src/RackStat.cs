/*
 * Builds the pie charts of the statistics panel for a rack window. Handle limits the work to rack
 * windows. Process then walks the application's smart items in order and, for each enabled one,
 * either forwards a non-system id as an external event or builds the matching built-in chart. The
 * built-in charts show space used against free space, and wine colors counted either per occupied
 * slot or per distinct wine; these counts come from a RackStatEx built over the rack. Charts are
 * appended to Charts in the order of the smart item list.
 */
using System;
using System.Drawing;
using MibeTo.Framework.Core;
using MibeTo.Application.Charting;

namespace MibeTo.Application
{
	/// <summary>
	/// Description résumée de RackStat.
	/// </summary>
	internal sealed class RackStat : DefaultStat
	{
		public RackStat(IApplication application) 
			: base(application)
		{
		}

		#region SmartItemStatBase Implementation

		/// <summary>
		/// This returns true only when a window is present and its type is Rack, which is what
		/// makes the IRackWindow cast in Process valid.
		/// </summary>
		protected override bool Handle()
		{
			if(this.Window != null && this.Window.Type == WindowType.Rack)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		protected override void Process()
		{
			// A rack window with no rack loaded produces no charts and fires no external events.
			Rack rack = ((IRackWindow)this.Window).Rack;

			if(rack != null)
			{
				SmartItemCollection list = this.Application.SmartItemManager.SmartItems;

				for(int i = 0; i < list.Count; i++)
				{
					SmartItem si = list[i];
					
					if(si.Enabled)
					{
						// Ids without the "SI" prefix go out as external events. A system id that
						// matches none of the three cases below is ignored.
						if(!si.SystemId.StartsWith("SI"))
						{
							// Lancer le SMARTITEM
							this.FireExternalEvent(si.SystemId);
						}
						else
						{
							switch(si.SystemId)
							{
								case "SI_RACK_SPACE":
									RenderSpaceUsed(rack);
									break;
								case "SI_RACK_COLOR_W":
									RenderColorPie(rack, false);
									break;
								case "SI_RACK_COLOR_B":
									RenderColorPie(rack, true);
									break;
							}
						}
					}
				}
			}
		}
				
		private void RenderSpaceUsed(Rack rack)
		{
			// Pourcentage d'utilisation de l'espace
			float spaceUsed = rack.GetSpaceUsed();
			
			// spaceUsed is treated as a percentage, and nothing is drawn when it is zero or below.
			if(spaceUsed > 0)
			{
				// Pie
				Chart chart = new Chart(this.Application.GetResourceString("CHART_RACK_SPACEUSED"), ChartType.Pie);
				ChartItemCollection chartcol = new ChartItemCollection(this.Application.GetResourceString("CHART_RACK_SPACEUSED1"), Color.Firebrick);
				
				chartcol.Add(spaceUsed);
				chart.Data.Add(chartcol);

				// This is the complement to 100: with 35 used the free slice is 65. With 100 used,
				// free is 0, so the chart keeps only the used slice.
				float spaceFree = 100 - spaceUsed;
				
				if(spaceFree > 0)
				{
					chartcol = new ChartItemCollection(this.Application.GetResourceString("CHART_RACK_SPACEUSED2"), Color.Orange);

					chartcol.Add(spaceFree);
					chart.Data.Add(chartcol);
				}
				
				this.Charts.Add(chart);
			}
		}

		/// <summary>
		/// When bottles is true, occupied slots are counted per color, so two slots holding the
		/// same red wine count as 2. When it is false, distinct wines are counted per color, so the
		/// same case counts as 1. A color with a zero count gets no slice.
		/// </summary>
		private void RenderColorPie(Rack rack, bool bottles)
		{
			// The RackStatEx constructor scans the whole rack once, and both branches then only
			// read its tallies.
			RackStatEx stat = new RackStatEx(rack);

			if(bottles)
			{
				Chart chart = new Chart(this.Application.GetResourceString("CHART_RACK_BOTTLES"), ChartType.Pie);

				ChartItemCollection chartcol = null;
				int count;

				#region Legend
				
				// RED
				count = stat.GetCount(ColorType.Red);

				if(count > 0)
				{
					chartcol = new ChartItemCollection(this.Application.GetResourceString("WINE_COLOR_RED"), Utility.TranslateColorType(ColorType.Red));

					chartcol.Add(count);
					chart.Data.Add(chartcol);
				}

				// ROSY
				count = stat.GetCount(ColorType.Rosy);

				if(count > 0)
				{
					chartcol = new ChartItemCollection(this.Application.GetResourceString("WINE_COLOR_ROSY"), Utility.TranslateColorType(ColorType.Rosy));

					chartcol.Add(count);
					chart.Data.Add(chartcol);
				}

                // WHITE
                count = stat.GetCount(ColorType.White);

                if (count > 0)
                {
                    chartcol = new ChartItemCollection(this.Application.GetResourceString("WINE_COLOR_WHITE"), Utility.TranslateColorType(ColorType.White));

                    chartcol.Add(count);
                    chart.Data.Add(chartcol);
                }

                // LIQUEUR
				count = stat.GetCount(ColorType.Liqueur);

				if(count > 0)
				{
					chartcol = new ChartItemCollection(this.Application.GetResourceString("WINE_COLOR_LIQUEUR"), Utility.TranslateColorType(ColorType.Liqueur));

					chartcol.Add(count);
					chart.Data.Add(chartcol);
				}

				// CHAMPAGNE
				count = stat.GetCount(ColorType.Champagne);

				if(count > 0)
				{
					chartcol = new ChartItemCollection(this.Application.GetResourceString("WINE_COLOR_CHAMP"), Utility.TranslateColorType(ColorType.Champagne));

					chartcol.Add(count);
					chart.Data.Add(chartcol);
				}

				// MISC
				count = stat.GetCount(ColorType.Other);

				if(count > 0)
				{
					chartcol = new ChartItemCollection(this.Application.GetResourceString("WINE_COLOR_MISC"), Utility.TranslateColorType(ColorType.Other));
					
					chartcol.Add(count);
					chart.Data.Add(chartcol);
				}

				#endregion

				// An empty rack yields no slices; the chart is then dropped rather than added as
				// an empty pie.
				if(chart.Data.Count > 0)
				{
					this.Charts.Add(chart);
				}
			}
			else
			{
				Chart chart = new Chart(this.Application.GetResourceString("CHART_RACK_WINES"), ChartType.Pie);
                				
                ChartItemCollection chartcol = null;
				float count;

				#region Legend
				
				// RED
				count = stat.GetCountByWine(ColorType.Red);

				if(count > 0)
				{
					chartcol = new ChartItemCollection(this.Application.GetResourceString("WINE_COLOR_RED"), Utility.TranslateColorType(ColorType.Red));

					chartcol.Add(count);
					chart.Data.Add(chartcol);
				}

				// ROSY
				count = stat.GetCountByWine(ColorType.Rosy);

				if(count > 0)
				{
					chartcol = new ChartItemCollection(this.Application.GetResourceString("WINE_COLOR_ROSY"), Utility.TranslateColorType(ColorType.Rosy));

					chartcol.Add(count);
					chart.Data.Add(chartcol);
				}

                // WHITE
                count = stat.GetCountByWine(ColorType.White);

                if (count > 0)
                {
                    chartcol = new ChartItemCollection(this.Application.GetResourceString("WINE_COLOR_WHITE"), Utility.TranslateColorType(ColorType.White));

                    chartcol.Add(count);
                    chart.Data.Add(chartcol);
                }

                // LIQUEUR
				count = stat.GetCountByWine(ColorType.Liqueur);

				if(count > 0)
				{
					chartcol = new ChartItemCollection(this.Application.GetResourceString("WINE_COLOR_LIQUEUR"), Utility.TranslateColorType(ColorType.Liqueur));

					chartcol.Add(count);
					chart.Data.Add(chartcol);
				}

				// CHAMPAGNE
				count = stat.GetCountByWine(ColorType.Champagne);

				if(count > 0)
				{
					chartcol = new ChartItemCollection(this.Application.GetResourceString("WINE_COLOR_CHAMP"), Utility.TranslateColorType(ColorType.Champagne));

					chartcol.Add(count);
					chart.Data.Add(chartcol);
				}

				// MISC
				count = stat.GetCountByWine(ColorType.Other);

				if(count > 0)
				{
					chartcol = new ChartItemCollection(this.Application.GetResourceString("WINE_COLOR_MISC"), Utility.TranslateColorType(ColorType.Other));
					
					chartcol.Add(count);
					chart.Data.Add(chartcol);
				}

				#endregion

				// As in the bottle branch, a rack with no wines adds no chart.
				if(chart.Data.Count > 0)
				{
					this.Charts.Add(chart);
				}
			}
		}
		#endregion
	}
}
