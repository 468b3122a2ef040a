namespace MibeTo.Application
{
	/// <summary>
	/// Report center entry under which RegisterReportCenterItem places a report: the system and
	/// external reports and statistics (MNU_RPT_SYS, MNU_RPT_EXT, MNU_STA_SYS, MNU_STA_EXT).
	/// </summary>
	public enum ReportItemType : int
	{
		SystemReport = 0x00,
		ExternalReport = 0x01,
		SystemStatistic = 0x02,
		ExternalStatistic = 0x03
	}
}
