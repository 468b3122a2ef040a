namespace MibeTo.Application.Charting
{
	/// <summary>
	/// What changed in a chart list; Add is the default.
	/// </summary>
	public enum ChartListActionType : int
	{
		Add = 0x00,
		Remove = 0x01,
		Reset = 0x02
	}
}
