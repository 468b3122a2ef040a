namespace MibeTo.Application
{
	/// <summary>
	/// Event signature that carries a RackViewerEventArgs payload.
	/// </summary>
	public delegate void RackViewerEventHandler(object sender, RackViewerEventArgs e);
}
