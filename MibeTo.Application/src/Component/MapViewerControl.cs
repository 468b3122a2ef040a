/*
 * Shows a Map as a scrolling panel with one RackViewer2 child per entry from GetMaps(), each
 * placed at its rack's bounds. Setting Map, or the map raising Changed, rebuilds all children:
 * Clear tears the old ones down first, then CreateChildsControls adds new ones. A change in a
 * single rack only clears that viewer's bitmap. App must be set before Map, because nothing is
 * built while App is null.
 */
namespace MibeTo.Application.Component
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using MibeTo.Framework.Core;
	
	public class MapViewerControl : Panel
	{
		IApplication	app = null;
		Map				map = null;

		public MapViewerControl()
		{
			AutoScroll = true;
		}

		public void Clear()
		{
			// Disposing a child removes it from Controls, so index 0 always holds the next viewer,
			// and the loop ends once all viewers are gone.
			while(Controls.Count > 0)
			{
				RackViewer2 control = (RackViewer2)Controls[0];
				control.ClearBitmap(true);

				if(control.Rack != null)
					control.Rack.Change -= new EventHandler(OnRefreshMap);

				MapViewerEventArgs args = new MapViewerEventArgs(control);
				OnRackViewerRemoved(args);
				control.Dispose();
			}
		}

		public IApplication App
		{
			get{ return app; }// end get
			set{ app = value; }// end set
		}// end prop

		public Map Map
		{
			get{ return map; }// end get
			set
			{
				// Detaching from the old map first keeps its later Changed events from rebuilding
				// this panel.
				if(map != null)
					map.Changed -= new EventHandler(OnMapChanged);

				map = value;

				if(map != null)
					map.Changed += new EventHandler(OnMapChanged);

				CreateChildsControls();
			}// end set
		}// end prop


		private void CreateChildsControls()
		{
			// AutoScrollPosition reads back as negative offsets but is set with positive ones. The
			// absolute values are kept so the rebuild can return to the same spot, e.g. a reading
			// of (-40, -120) is restored as (40, 120).
			Point autoScrollPosition = new Point(Math.Abs(AutoScrollPosition.X), Math.Abs(AutoScrollPosition.Y));
			Clear();

			if(app == null) return;
			if(map == null) return;

			System.Collections.ArrayList maps = map.GetMaps();
			for(int i=0; i<maps.Count; i++)
			{
				MapRackInfo	rack = (MapRackInfo)maps[i];

				RackViewer2 control = new RackViewer2(((IApplication2)app).CreateCellarRenderer());
				control.SetLegends( app.Legends.Legends );
				control.SetDataSource( rack.Rack );

				// The casts drop any fractional part of the rack bounds, e.g. an X of 120.7 places
				// the viewer at 120.
				control.Location = new Point((int)rack.X, (int)rack.Y );
				control.Size = new Size((int) rack.Width, (int) rack.Height );
				control.TabStop = false;

				Controls.Add(control);
				// Through OnRefreshMap, a change in this rack only refreshes the viewer showing
				// it, without rebuilding the panel.
				rack.Rack.Change += new EventHandler(OnRefreshMap);

				MapViewerEventArgs args = new MapViewerEventArgs(control);
				OnRackViewerAdded(args);
			}// end for

			AutoScrollPosition = autoScrollPosition;
		}// end method
		
		public override void Refresh()
		{
			base.Refresh ();

			for(int index=0; index<Controls.Count; index++)
			{
				RackViewer2	rack = (RackViewer2)Controls[index];
				rack.ClearBitmap(false);
			}// end for
		}// end mehtod

		public void SetActiveWine(Wine wine)
		{
			for(int index=0; index<Controls.Count; index++)
			{
				RackViewer2	rack = (RackViewer2)Controls[index];
				rack.SetSelectedWine(wine);
			}// end for
		}

		#region RackViewerAdded
		public event MapViewerEventHandler RackViewerAdded;

		protected virtual void OnRackViewerAdded(MapViewerEventArgs args)
		{
			if (RackViewerAdded != null) 
				RackViewerAdded(this, args);
		}// end method
		#endregion

		#region RackViewerRemoved
		public event MapViewerEventHandler RackViewerRemoved;

		protected virtual void OnRackViewerRemoved(MapViewerEventArgs args)
		{
			if (RackViewerRemoved != null) 
				RackViewerRemoved(this, args);
		}// end method
		#endregion

		private void OnRefreshMap(object sender, EventArgs e)
		{
			Rack rack = (Rack)sender;

			for(int i=0; i<Controls.Count; i++)
			{
				RackViewer2 control = (RackViewer2)Controls[i];

				// Matching is by reference, so every viewer bound to this exact Rack instance is
				// refreshed.
				if(control.Rack == rack)
					control.ClearBitmap(false);
			}// end for
		}// end method		

		private void OnMapChanged(object sender, EventArgs e)
		{
			CreateChildsControls();
		}// end method
	}// end class
}// end all
