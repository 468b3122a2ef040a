namespace MibeTo.Application
{
	/// <summary>
	/// Report center entry under which RegisterReportCenterItem places a report. No value is
	/// used yet.
	/// </summary>
	public enum ReportItemType : int
	{
	}
}
