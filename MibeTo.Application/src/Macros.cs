/*
 * Gives named access to a fixed set of registered commands as IMacro objects. Each property looks
 * its command up by name in the application's command manager at the moment it is read. Opening a
 * given cellar path builds a fresh command instead.
 */
namespace MibeTo.Application
{
	/// <summary>
	/// Actions courantes du programme, chacune lancée par la commande enregistrée de même rôle
	/// </summary>
	public class Macros
	{
		private IApplication m_application = null;

		internal Macros(IApplication application)
		{
			m_application = application;
		}

		/// <summary>
		/// Nothing is cached: each property read asks Commands again, so a command registered or
		/// replaced after construction is still found. The result is cast to IMacro, so the
		/// registered object must implement it.
		/// </summary>
		private IMacro Get(string commandName)
		{
			return (IMacro)m_application.Commands[commandName];
		}

		public IMacro Administration { get { return Get("AdminCommand"); } }
		public IMacro AnimateHelpCenter { get { return Get("AnimateHelpCenterCommand"); } }
		public IMacro AnimateSearch { get { return Get("AnimateSearchCommand"); } }
		public IMacro Configuration { get { return Get("ConfigurationCommand"); } }
		public IMacro FoodWindow { get { return Get("FoodCommand"); } }
		public IMacro LegendWindow { get { return Get("LegendCommand"); } }
		public IMacro ListWindow { get { return Get("ListCommand"); } }
		public IMacro MibeTo { get { return Get("OpenCommand"); } }
		public IMacro NewCellar { get { return Get("NewCellarCommand"); } }
		public IMacro NewRackWindow { get { return Get("ShowRackCommand"); } }
		public IMacro NewWine { get { return Get("NewWine"); } }
		public IMacro Quit { get { return Get("ExitCommand"); } }
		public IMacro RackBuilder { get { return Get("ShowRackBuilder"); } }
		public IMacro WelcomeWindow { get { return Get("WelcomeCommand"); } }

		/// <summary>
		/// Ouverture d'un fichier de cave donné (fichiers récents)
		/// </summary>
		public IMacro GetMibeToCommand(string path)
		{
			// Builds a new command object on each call, carrying the path. It is not added to
			// Commands, so the recent files menu builds one for each click.
			return new MibeToWithParamsCommand(m_application, path);
		}
	}
}
