namespace MibeTo.Application.Charting
{
	/// <summary>
	/// Event signature that carries a ChartListEventArgs payload.
	/// </summary>
	public delegate void ChartListEventHandler(object sender, ChartListEventArgs args);
}
