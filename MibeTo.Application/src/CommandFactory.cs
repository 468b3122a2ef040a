/*
 * Fills the command manager with one command object per string key, each built around the same
 * application instance. All registrations pass true as the third argument.
 */
using MibeTo.Controls;
using MibeTo.Framework;
namespace MibeTo.Application {
    internal sealed class CommandFactory {
        /// <summary>
        /// Registers each key once per call. Calling it a second time with the same manager would
        /// register every key again, and the result depends on CommandManager.
        /// </summary>
        public static void Register(IApplication application, CommandManager commandManager) {
            // The key is plural while the class name is singular: "EnsureHasLegends" is bound to
            // EnsureHasLegendCommand.
            commandManager.Register("EnsureHasLegends", new EnsureHasLegendCommand(application), true);
            commandManager.Register("OpenWinesEx", new ShowWinesListCommand(application), true);
            // Several keys differ from their class names, for example "ONLINE_HELP" for
            // OnlineSupportCommand and "OpenCommand" for MibeToCommand. Look up the key, not
            // the class name.
            commandManager.Register("ONLINE_HELP", new OnlineSupportCommand(application), true);
            commandManager.Register("ShowMapBuilder", new ShowMapBuilderCommand(application), true);
            commandManager.Register("ShowMap", new ShowMapCommand(application), true);
            // "ApplyConfigCommand" and "ConfigurationCommand", registered further down, are
            // separate keys bound to different classes.
            commandManager.Register("ApplyConfigCommand", new ShowConfigMessageCommand(application), true);
            commandManager.Register("ShowGridReportWizard", new GridReportWizardCommand(application), true);
            commandManager.Register("OpenCommand", new MibeToCommand(application), true);
            commandManager.Register("ExitCommand", new ExitCommand(application), true);
            commandManager.Register("AdminCommand", new AdministrationCommand(application),true);
            commandManager.Register("WelcomeCommand", new WelcomeCommand(application), true);
            commandManager.Register("LegendCommand", new LegendCommand(application), true);
            // "CloseCommand" is bound to CloseCellarCommand, and "ExitCommand" above is a separate
            // command.
            commandManager.Register("CloseCommand", new CloseCellarCommand(application), true);
            commandManager.Register("AboutCommand", new AboutCommand(application), true);
            // The animation keys are not grouped together. AnimateHome, AnimateSearch,
            // AnimateMyCellar and AnimateHelpCenter are registered here, and AnimateLiveCommand is
            // registered further down.
            commandManager.Register("AnimateHomeCommand", new AnimateHomeCommand(application), true);
            // "NewWines" and "NewWine" further down differ by one letter and are bound to
            // different classes, NewWinesCommand and NewWineCommand.
            commandManager.Register("NewWines", new NewWinesCommand(application), true);
            commandManager.Register("AnimateSearchCommand", new AnimateSearchCommand(application), true);
            commandManager.Register("AnimateMyCellarCommand", new AnimateMyCellarCommand(application), true);
            commandManager.Register("AnimateHelpCenterCommand", new AnimateHelpCenterCommand(application), true);
            commandManager.Register("ShowRackCommand", new ShowRackCommand(application), true);
            commandManager.Register("CreateShortcutCommand", new CreateShortcutCommand(application), true);
            commandManager.Register("NewCellarCommand", new NewCellarCommand(application), true);
            commandManager.Register("ConfigurationCommand", new ConfigurationCommand(application), true);
            // The key "BackupCommand" is bound to CreateBackupCommand.
            commandManager.Register("BackupCommand", new CreateBackupCommand(application), true);                        
            commandManager.Register("ShowRackBuilder", new ShowRackBuilderCommand(application), true);
            commandManager.Register("MyCellarProperty", new MyCellarPropertyCommand(application), true);
            commandManager.Register("NewWine", new NewWineCommand(application), true);
            // The key "ListCommand" is bound to ShowListCommand, and "TableCommand" below is bound
            // to ShowTableCommand.
            commandManager.Register("ListCommand", new ShowListCommand(application),true);
            commandManager.Register("FoodCommand", new FoodCommand(application), true);
            commandManager.Register("WineTemplate", new WineTemplateCommand(application), true);
            commandManager.Register("ScriptCommand", new ScriptCommand(application),true);
            commandManager.Register("AnimateLiveCommand", new AnimateLiveCommand(application), true);
            // The three Live account keys are bound to classes with other names:
            // "LiveLoggonCommand" to ShowLiveLoggonCommand, "LiveDisconnectCommand" to
            // DisconnectLiveCommand and "AddRemoveLiveServiceCommand" to ShowLiveServicesCommand.
            commandManager.Register("LiveLoggonCommand", new ShowLiveLoggonCommand(application), true);
            commandManager.Register("LiveDisconnectCommand", new DisconnectLiveCommand(application), true);
            commandManager.Register("AddRemoveLiveServiceCommand", new ShowLiveServicesCommand(application), true);
            commandManager.Register("RefreshWindowCommand", new RefreshWindowCommand(application), true);
            commandManager.Register("ShowTrackersCommand", new ShowTrackersCommand(application), true);
            // "UpdateCenterCommand" is bound to ShowUpdateCenterCommand.
            commandManager.Register("UpdateCenterCommand", new ShowUpdateCenterCommand(application), true);
            commandManager.Register("RestartCommand", new RestartCommand(application), true);
            commandManager.Register("TableCommand", new ShowTableCommand(application), true);
            commandManager.Register("RefreshScriptsCommand", new RefreshScriptsCommand(application), true);
            commandManager.Register("GWSWizard", new GWSWizardCommand(application), true);
            // The key is singular while the class name is plural: "ShowGlobalWineStock" is bound
            // to ShowGlobalWineStocksCommand.
            commandManager.Register("ShowGlobalWineStock", new ShowGlobalWineStocksCommand(application), true);
            commandManager.Register("ShowNotes", new ShowNotesCommand(application), true);
            
        }
    }

}
