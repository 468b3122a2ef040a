/*
 * Report engine returning a predefined IReport and exposing the report preferences.
 */
namespace MibeTo.Application
{
	public interface IReportEngine
	{
		#region methods..

		IReport GetSystemReport(PredefinedReport report);

		ReportPreference ReportPreference{get;}

		#endregion
	
	}
}
