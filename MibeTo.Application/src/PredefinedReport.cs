namespace MibeTo.Application
{
	/// <summary>
	/// The reports the report engine builds itself (GetSystemReport).
	/// </summary>
	public enum PredefinedReport : int
	{
		Rack = 0x00,
		Wine = 0x01,
		WineCellarBook = 0x02,
		Grid = 0x03,
		Notes = 0x04
	}
}
