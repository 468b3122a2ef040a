namespace MibeTo.Application.Charting
{
	/// <summary>
	/// How a chart is drawn; Bar is the default.
	/// </summary>
	public enum ChartType : int
	{
		Bar = 0x00,
		Pie = 0x01,
		Line = 0x02,
		Curve = 0x03
	}
}
