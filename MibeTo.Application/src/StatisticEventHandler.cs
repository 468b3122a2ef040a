namespace MibeTo.Application
{
	/// <summary>
	/// Event signature that carries a StatisticEventArgs payload.
	/// </summary>
	public delegate void StatisticEventHandler(object sender, StatisticEventArgs e);
}
