/*
 * Holds the string identifiers used for commands, with one const field per command and no other
 * members. Because they are compile-time constants, any assembly that uses them copies the literal
 * value at build time and must be rebuilt if a value changes here. Every value in the class is
 * distinct, and only the value, not the field name, is carried at run time, so a new entry needs a
 * value not used by any other.
 */
namespace MibeTo.Application
{
	/// <summary>
	/// Summary description for CommandConstants.
	/// </summary>
	public class CommandConstants
	{
        public const string	CM_OPEN = "OpenCommand";
        public const string	CM_ENSURE_HAS_LEGENDS = "EnsureHasLegends";
        /// <summary>
        /// The value "OpenWinesEx" does not match the field name, so searching for the value will
        /// not find this field by its name.
        /// </summary>
        public const string CM_SHOW_WINES = "OpenWinesEx";
        public const string CM_GWS_WINDOW = "ShowGlobalWineStock";
        public const string CM_NOTES_WINDOW = "ShowNotes";
        public const string CM_SHOW_MAP_WINDOW = "ShowMap";
        public const string CM_GRID_REPORT_WIZARD = "ShowGridReportWizard";
        public const string CM_SHOW_MAP_BUILDER = "ShowMapBuilder";
        /// <summary>
        /// Unlike most values here, this one is upper case with an underscore and no "Command"
        /// suffix; the value is what has to match.
        /// </summary>
        public const string CM_ONLINE_HELP = "ONLINE_HELP";
        public const string CM_GWS_WIZARD = "GWSWizard";
        /// <summary>
        /// The value "NewWines" differs from CM_NEW_WINE's "NewWine" only by its final letter, so
        /// the two are easy to confuse.
        /// </summary>
        public const string	CM_DUPLICATE_WINES = "NewWines";
	    public const string	CM_QUIT = "ExitCommand";
	    public const string	CM_TABLE = "TableCommand";
	    public const string CM_REFRESH_SCRIPTS = "RefreshScriptsCommand";
		public const string CM_ADMIN = "AdminCommand";
        public const string CM_CONFIG_COMMAND = "ApplyConfigCommand";
        public const string CM_RESTART = "RestartCommand";
        public const string CM_UPDATE_CENTER = "UpdateCenterCommand";
        public const string CM_WELCOME = "WelcomeCommand";
        public const string CM_LEGEND = "LegendCommand";
        public const string CM_CLOSE = "CloseCommand";
        public const string CM_ABOUT = "AboutCommand";
        public const string CM_ANIMATE_HOME = "AnimateHomeCommand";
        public const string CM_ANIMATE_SEARCH = "AnimateSearchCommand";
        public const string CM_ANIMATE_LIVE = "AnimateLiveCommand";
        public const string CM_ANIMATE_MY_CELLAR = "AnimateMyCellarCommand";
        public const string CM_ANIMATE_HELP_CENTER = "AnimateHelpCenterCommand";
        public const string CM_SHOW_RACK = "ShowRackCommand";
        public const string CM_SHORTCUT = "CreateShortcutCommand";

        // Macros
        public const string CM_NEW_CELLAR = "NewCellarCommand";

        /// <summary>
        /// This value is distinct from CM_CONFIG_COMMAND's "ApplyConfigCommand"; the two are
        /// separate identifiers.
        /// </summary>
        public const string CM_CONFIGURATION = "ConfigurationCommand";
        public const string CM_BACKUP = "BackupCommand";

        public const string CM_RACK_BUILDER = "ShowRackBuilder";
        public const string CM_NEW_WINE = "NewWine";
        public const string CM_LIST = "ListCommand";
        public const string CM_MY_CELLAR_PROPERTY = "MyCellarProperty";
        public const string CM_FOOD = "FoodCommand";
        public const string CM_WINE_TEMPLATE = "WineTemplate";
        public const string CM_SCRIPT = "ScriptCommand";

        public const string CM_LIVE_LOGGON = "LiveLoggonCommand";
        public const string CM_LIVE_DISCONNECT = "LiveDisconnectCommand";
        public const string CM_LIVE_ADD_REMOVE_SERVICE = "AddRemoveLiveServiceCommand";
        /// <summary>
        /// The value "RefreshWindowCommand" does not follow the field name.
        /// </summary>
        public const string CM_REFRESH_APP_WINES = "RefreshWindowCommand";
        public const string CM_SHOW_TRACKERS = "ShowTrackersCommand";
	}
}
