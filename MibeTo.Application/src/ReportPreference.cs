namespace MibeTo.Application
{
	/// <summary>
	/// Préférences des états, créées une fois par le moteur (ReportEngine) et passées à chaque
	/// état qu'il construit. The reports themselves read their printing options from the
	/// "WineReport" section of the settings (NoRef, NoPrice, NoRackItems, NoComment,
	/// DontPrintEmptyComment), so this object only ties the preferences to the application; a
	/// report built without the engine gets null instead.
	/// </summary>
	public class ReportPreference
	{
		private IApplication m_application = null;

		internal ReportPreference(IApplication application)
		{
			m_application = application;
		}
	}
}
