using System;
using MibeTo.Application.Component;

namespace MibeTo.Application
{
	/// <summary>
	/// Names the rack viewer that a map viewer added or removed.
	/// </summary>
	public class MapViewerEventArgs : EventArgs
	{
		private RackViewer2 m_control = null;

		public MapViewerEventArgs(RackViewer2 control)
		{
			m_control = control;
		}

		public RackViewer2 Control
		{
			get {	return m_control; }
		}
	}
}
