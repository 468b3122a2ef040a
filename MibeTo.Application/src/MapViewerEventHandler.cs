namespace MibeTo.Application
{
	/// <summary>
	/// Event signature that carries a MapViewerEventArgs payload.
	/// </summary>
	public delegate void MapViewerEventHandler(object sender, MapViewerEventArgs e);
}
