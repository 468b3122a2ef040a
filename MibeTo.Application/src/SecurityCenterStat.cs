/*
 * Builds the security center pie chart of trackers grouped by indicator colour. Handle accepts
 * only a trackers window. Process goes on only when the SI_TRACKER smart item exists and is
 * enabled. RenderColorPie then counts the active cellar's trackers per colour and adds one slice
 * for each non-zero count.
 */
using System;
using System.Drawing;

using MibeTo.Framework.Core;
using MibeTo.Application.Charting;

namespace MibeTo.Application
{
	/// <summary>
	/// Définit les statistiques relatives aux traqueurs (Centre de sécurité).
	/// </summary>
	internal sealed class SecurityCenterStat : DefaultStat
	{
		#region Constructors

		public SecurityCenterStat( IApplication application ) : base( application )
		{
		}

		#endregion

		#region Methods

		protected override bool Handle()
		{
			// True only when a window is present and it is a trackers window; a null Window gives
			// false rather than throwing.
			if( Window != null && Window.Type == WindowType.Trackers )
			{
				return true;
			}

			return false;
		}

		protected override void Process()
		{
			// The string indexer returns null when no item has this id, so a missing entry skips
			// the chart just like a disabled one.
			SmartItem smartItemTracker = this.Application.SmartItemManager.SmartItems[ "SI_TRACKER" ];

			if( smartItemTracker != null && smartItemTracker.Enabled == true )
			{
				RenderColorPie();
			}
		}

		private void RenderColorPie()
		{
			Chart pieChart = new Chart( this.Application.GetResourceString( "CHART_SECURE_TITLE" ), ChartType.Pie );
			TrackerCollection trackers = new TrackerCollection( this.Application.ActiveCellar );
			ChartItemCollection trackerItems = null;
			// Slices are added in the order red, orange, green, disabled, each with a single
			// value, and a zero count adds no slice. For example, counts of 3, 0, 5 and 0 give two
			// slices: red 3 and green 5.
			int colorCount = trackers.GetTrackersCount( IndicatorType.Red );

			if( colorCount > 0 )
			{
				trackerItems = new ChartItemCollection( this.Application.GetResourceString( "CHART_SECURE_RED" ), Color.Red );
				trackerItems.Add( colorCount );
				pieChart.Data.Add( trackerItems );
			}
			
			colorCount = trackers.GetTrackersCount( IndicatorType.Orange );

			if( colorCount > 0 )
			{
				trackerItems = new ChartItemCollection( this.Application.GetResourceString( "CHART_SECURE_ORANGE" ), Color.Orange );
				trackerItems.Add( colorCount );
				pieChart.Data.Add( trackerItems );
			}
			
			colorCount = trackers.GetTrackersCount( IndicatorType.Green );

			if( colorCount > 0 )
			{
				trackerItems = new ChartItemCollection( this.Application.GetResourceString( "CHART_SECURE_GREEN" ), Color.YellowGreen );
				trackerItems.Add( colorCount );
				pieChart.Data.Add( trackerItems );
			}
			
			colorCount = trackers.GetTrackersCount( IndicatorType.Disabled );

			if( colorCount > 0 )
			{
				trackerItems = new ChartItemCollection( this.Application.GetResourceString( "CHART_SECURE_DISABLED" ), Color.WhiteSmoke );
				trackerItems.Add( colorCount );
				pieChart.Data.Add( trackerItems );
			}

			//
			// Add if at least one tracker is counted
			// 
			if( pieChart.Data.Count > 0 )
			{
				Charts.Add( pieChart );
			}
		}

		#endregion
	}
}
