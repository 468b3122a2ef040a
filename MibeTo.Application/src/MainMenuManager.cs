/*
 * Builds the main menu bar once, in the constructor, with texts taken from resource strings. Most
 * entries run a registered command by name on click, language entries save the choice and restart,
 * and the Windows entries arrange the MDI children. The recent files list and the state of the
 * View entries are refreshed each time their menu opens. Other code fills the menu in later:
 * CreateExplorersMenu adds one entry per explorer, AddReportItem adds reports under the four
 * report submenus, and the exposed submenus receive items from renderers, previews, scripts and
 * add-ins.
 */
using System;
using System.IO;
using System.Windows.Forms;
using MibeTo.Application.Layer;

namespace MibeTo.Application
{
	/// <summary>
	/// Menu principal : chaque entrée lance une commande enregistrée; les root kits, les scripts et
	/// les compléments remplissent leurs propres menus (Renderers, WinePreviews, ScriptsConfig,
	/// AddIns, Windows, centre des rapports)
	/// </summary>
	internal class MainMenuManager
	{
		private OCApplication m_application = null;
		private OCMainWindow m_window = null;
		private MainMenu m_mainMenu = null;
		/// <summary>
		/// Emptied and rebuilt by OnFilePopup each time the File menu opens.
		/// </summary>
		private MenuItem m_recentFiles = null;
		private MenuItem m_explorers = null;
		/// <summary>
		/// Toggles the explorer pane; its check mark is set from DisplayExplorerPane each time the
		/// View menu opens.
		/// </summary>
		private MenuItem m_showExplorerPane = null;
		/// <summary>
		/// Enabled only while a cellar is open; the state is set each time the View menu opens.
		/// </summary>
		private MenuItem m_notes = null;
		private MenuItem m_renderers = null;
		private MenuItem m_winePreviews = null;
		private MenuItem m_scriptsConfig = null;
		private MenuItem m_addIns = null;
		private MenuItem m_windows = null;
		/// <summary>
		/// Holds four submenus, added in a fixed order, and each starts with a disabled
		/// placeholder.
		/// </summary>
		private MenuItem m_reports = null;

		internal MainMenuManager(OCApplication application, OCMainWindow window)
		{
			m_application = application;
			m_window = window;
			m_mainMenu = new MainMenu();

			MenuItem file = AddMenu(m_mainMenu.MenuItems, LanguageConstants.MNU_FILE);
			MenuItem fileNew = AddMenu(file.MenuItems, LanguageConstants.MNU_FILE_NEW);
			AddCommand(fileNew.MenuItems, LanguageConstants.MNU_FILE_NEW_CELLAR, "NewCellarCommand");
			AddCommand(fileNew.MenuItems, LanguageConstants.MNU_FILE_NEW_WINE, "NewWine");
			AddCommand(fileNew.MenuItems, LanguageConstants.MNU_FILE_NEW_WINE_FROM_TEMPLATE, "WineTemplate");
			AddCommand(file.MenuItems, LanguageConstants.MNU_FILE_OPEN, "OpenCommand");
			AddCommand(file.MenuItems, LanguageConstants.MNU_FILE_CLOSE, "CloseCommand");
			// A "-" text adds a separator line, not a clickable entry.
			file.MenuItems.Add("-");
			AddCommand(file.MenuItems, LanguageConstants.MNU_FILE_SEARCH, "AnimateSearchCommand");
			AddCommand(file.MenuItems, LanguageConstants.MNU_FILE_PROPERTY, "MyCellarProperty");
			AddCommand(file.MenuItems, LanguageConstants.MNU_FILE_BACKUP, "BackupCommand");
			AddCommand(file.MenuItems, LanguageConstants.MNU_FILE_SHORTCUT, "CreateShortcutCommand");
			file.MenuItems.Add("-");
			m_recentFiles = AddMenu(file.MenuItems, LanguageConstants.MNU_FILE_RECENTS_FILE);
			// The recent files are read when the File menu opens, not here, so the list also shows
			// files opened since startup.
			file.Popup += new EventHandler(OnFilePopup);
			file.MenuItems.Add("-");
			AddCommand(file.MenuItems, LanguageConstants.MNU_FILE_EXIT, "ExitCommand");

			MenuItem view = AddMenu(m_mainMenu.MenuItems, LanguageConstants.MNU_VIEW);
			m_showExplorerPane = AddMenu(view.MenuItems, LanguageConstants.MNU_VIEW_EXPLORER);
			m_showExplorerPane.Click += new EventHandler(OnShowExplorerPaneClick);
			view.Popup += new EventHandler(OnViewPopup);
			m_explorers = AddMenu(view.MenuItems, LanguageConstants.MNU_EXPLORERS);
			view.MenuItems.Add("-");
			AddCommand(view.MenuItems, "MNU_VIEW_WINES", "OpenWinesEx");
			AddCommand(view.MenuItems, "MNU_VIEW_TABLE", "TableCommand");
			m_notes = AddCommand(view.MenuItems, "MNU_VIEW_NOTES", "ShowNotes");
			AddCommand(view.MenuItems, "MNU_VIEW_TRACKERS", "ShowTrackersCommand");
			AddCommand(view.MenuItems, LanguageConstants.MNU_TOOLS_RACK, "ShowRackCommand");
			AddCommand(view.MenuItems, "MNU_VIEW_MAP", "ShowMap");
			AddCommand(view.MenuItems, "MNU_VIEW_FOOD", "FoodCommand");
			AddCommand(view.MenuItems, "MNU_GWS", "ShowGlobalWineStock");

			MenuItem tools = AddMenu(m_mainMenu.MenuItems, LanguageConstants.MNU_TOOLS);
			AddCommand(tools.MenuItems, LanguageConstants.MNU_TOOLS_ADMIN, "AdminCommand");
			AddCommand(tools.MenuItems, LanguageConstants.MNU_TOOLS_LIST, "ListCommand");
			AddCommand(tools.MenuItems, "MNU_TOOLS_RACK_BUILDER", "ShowRackBuilder");
			AddCommand(tools.MenuItems, "MNU_TOOLS_MAP_BUILDER", "ShowMapBuilder");
			AddCommand(tools.MenuItems, LanguageConstants.MNU_TOOLS_LEGEND, "LegendCommand");
			AddCommand(tools.MenuItems, "MNU_TOOLS_GRID_REPORT", "ShowGridReportWizard");
			tools.MenuItems.Add("-");
			m_renderers = AddMenu(tools.MenuItems, LanguageConstants.MNU_TOOLS_RENDERER);
			m_winePreviews = AddMenu(tools.MenuItems, LanguageConstants.MNU_TOOLS_PREVIEW);
			MenuItem languages = AddMenu(tools.MenuItems, LanguageConstants.MNU_TOOLS_LNG);
			AddLanguage(languages, LanguageConstants.MNU_TOOLS_LNG_FR, LanguageType.French);
			AddLanguage(languages, LanguageConstants.MNU_TOOLS_LNG_US, LanguageType.English);
			AddLanguage(languages, LanguageConstants.MNU_TOOLS_LNG_DE, LanguageType.Deutsch);
			AddLanguage(languages, LanguageConstants.MNU_TOOLS_LNG_ES, LanguageType.Spanish);
			AddLanguage(languages, LanguageConstants.MNU_TOOLS_LNG_CUSTOM, LanguageType.Custom);
			tools.MenuItems.Add("-");
			AddCommand(tools.MenuItems, LanguageConstants.MNU_TOOLS_CONFIG, "ConfigurationCommand");
			AddCommand(tools.MenuItems, LanguageConstants.MNU_UPDATE, "UpdateCenterCommand");

			m_scriptsConfig = AddMenu(m_mainMenu.MenuItems, LanguageConstants.MNU_SCRIPT);
			m_addIns = AddMenu(m_mainMenu.MenuItems, LanguageConstants.MNU_ADDIN);

			// The four report submenus are added in this order, and AddReportItem finds them by
			// (int)ReportItemType, so the enum values must follow it: RPT_SYS, RPT_EXT, STA_SYS,
			// STA_EXT.
			m_reports = AddMenu(m_mainMenu.MenuItems, LanguageConstants.MNU_REPORTS_CENTER);
			AddMenu(m_reports.MenuItems, LanguageConstants.MNU_RPT_SYS);
			AddMenu(m_reports.MenuItems, LanguageConstants.MNU_RPT_EXT);
			AddMenu(m_reports.MenuItems, LanguageConstants.MNU_STA_SYS);
			AddMenu(m_reports.MenuItems, LanguageConstants.MNU_STA_EXT);
			// Gives each report submenu a disabled placeholder, which AddReportItem removes when
			// the first report arrives.
			for (int i = 0; i < m_reports.MenuItems.Count; i++)
			{
				MenuItem none = AddMenu(m_reports.MenuItems[i].MenuItems, LanguageConstants.MNU_RPT_NONE);
				none.Enabled = false;
			}

			MenuItem live = AddMenu(m_mainMenu.MenuItems, LanguageConstants.MNU_LIVE);
			AddCommand(live.MenuItems, LanguageConstants.MNU_LIVE_CONNECT, "LiveLoggonCommand");
			AddCommand(live.MenuItems, LanguageConstants.MNU_LIVE_DISCONNECT, "LiveDisconnectCommand");
			AddCommand(live.MenuItems, LanguageConstants.MNU_LIVE_SERVICES, "AddRemoveLiveServiceCommand");

			m_windows = AddMenu(m_mainMenu.MenuItems, LanguageConstants.MNU_WIN);
			AddLayout(m_windows, LanguageConstants.MNU_WIN_CASCAD, MdiLayout.Cascade);
			AddLayout(m_windows, LanguageConstants.MNU_WIN_HOR, MdiLayout.TileHorizontal);
			AddLayout(m_windows, LanguageConstants.MNU_WIN_VER, MdiLayout.TileVertical);

			MenuItem help = AddMenu(m_mainMenu.MenuItems, LanguageConstants.MNU_HELP);
			AddCommand(help.MenuItems, LanguageConstants.MNU_HELP_CENTER, "AnimateHelpCenterCommand");
			AddCommand(help.MenuItems, LanguageConstants.MNU_START_PAGE, "WelcomeCommand");
			AddCommand(help.MenuItems, LanguageConstants.MNU_OC_ONLINE, "ONLINE_HELP");
			help.MenuItems.Add("-");
			AddCommand(help.MenuItems, LanguageConstants.MNU_ABOUT, "AboutCommand");
		}

		#region Properties

		/// <summary>
		/// These submenus are exposed so that root kits, scripts and add-ins can add their own
		/// items under them.
		/// </summary>
		internal MainMenu MainMenu { get { return m_mainMenu; } }
		internal MenuItem Renderers { get { return m_renderers; } }
		internal MenuItem WinePreviews { get { return m_winePreviews; } }
		internal MenuItem ScriptsConfig { get { return m_scriptsConfig; } }
		internal MenuItem AddIns { get { return m_addIns; } }
		internal MenuItem Windows { get { return m_windows; } }

		#endregion

		#region Building

		private MenuItem AddMenu(Menu.MenuItemCollection items, string key)
		{
			// Texts are read once, at build time, so a language change shows only after the
			// restart that the language entries run.
			MenuItem item = new MenuItem(m_application.GetResourceString(key));
			items.Add(item);
			return item;
		}

		private MenuItem AddCommand(Menu.MenuItemCollection items, string key, string command)
		{
			MenuItem item = AddMenu(items, key);
			// The command is looked up only when clicked, through Run; a name with no registered
			// command does nothing.
			item.Click += new EventHandler(delegate(object sender, EventArgs e) { m_application.Run(command); });
			return item;
		}

		private void AddLanguage(MenuItem menu, string key, LanguageType language)
		{
			MenuItem item = AddMenu(menu.MenuItems, key);
			item.RadioCheck = true;
			// The check reflects the language saved when the menu was built; RadioCheck draws it
			// as a dot.
			item.Checked = m_application.Language == language;
			// Le français est intégré; une autre langue demande son fichier
			item.Enabled = language == LanguageType.French || File.Exists(m_application.Path + @"Languages\" + language.ToString() + ".txt");
			item.Click += new EventHandler(delegate(object sender, EventArgs e)
			{
				// Clicking the current language does nothing. Another language is saved through
				// Language, and the program restarts so the new strings are loaded.
				if (language != m_application.Language)
				{
					m_application.Language = language;
					m_application.Run("RestartCommand");
				}
			});
		}

		private void AddLayout(MenuItem menu, string key, MdiLayout layout)
		{
			MenuItem item = AddMenu(menu.MenuItems, key);
			// The captured layout value is applied to the MDI children of the main window.
			item.Click += new EventHandler(delegate(object sender, EventArgs e) { m_window.LayoutMdi(layout); });
		}

		/// <summary>
		/// Un explorateur par entrée, dans l'ordre de ExplorerType
		/// </summary>
		internal void CreateExplorersMenu(ExplorerManager explorers)
		{
			// Entry i selects (ExplorerType)i, so the explorers must sit in enum order; for
			// example, the third explorer's entry selects the value 2.
			for (int i = 0; i < explorers.Count; i++)
			{
				// type is declared inside the loop, so each click handler keeps its own value;
				// capturing i instead would give every entry the final count.
				ExplorerType type = (ExplorerType)i;
				MenuItem item = new MenuItem(explorers[i].Title);
				item.Click += new EventHandler(delegate(object sender, EventArgs e)
				{
					// The pane is shown first, so the chosen explorer appears even when the pane
					// was hidden.
					m_application.DisplayExplorerPane = true;
					m_application.ActiveExplorer = type;
				});
				m_explorers.MenuItems.Add(item);
			}
		}

		/// <summary>
		/// Ajoute un rapport au centre des rapports, sous l'entrée de son type
		/// </summary>
		internal void AddReportItem(ReportItemType type, string friendlyName, EventHandler target)
		{
			// The submenu is picked by the enum's integer value, in the order the constructor
			// added them.
			MenuItem menu = m_reports.MenuItems[(int)type];
			// A lone disabled item is the constructor's placeholder, and it is cleared before the
			// first report goes in. With three reports added, the submenu then holds those three
			// and no placeholder.
			if (menu.MenuItems.Count == 1 && !menu.MenuItems[0].Enabled)
			{
				menu.MenuItems.Clear();
			}
			MenuItem item = new MenuItem(friendlyName);
			item.Click += target;
			menu.MenuItems.Add(item);
		}

		#endregion

		#region Events

		private void OnFilePopup(object sender, EventArgs e)
		{
			// Rebuilt on every opening from RecentFiles, in the collection's order.
			m_recentFiles.MenuItems.Clear();
			RecentFileCollection files = m_application.RecentFiles;
			for (int i = 0; i < files.Count; i++)
			{
				// file is declared inside the loop, so each item opens its own path. The open
				// command is built at click time through Macros.GetMibeToCommand.
				RecentFile file = files[i];
				MenuItem item = new MenuItem(file.FilePath);
				item.Click += new EventHandler(delegate(object s, EventArgs a) { m_application.Macros.GetMibeToCommand(file.FilePath).Execute(); });
				m_recentFiles.MenuItems.Add(item);
			}
			// An empty list shows a single disabled entry instead of an empty submenu.
			if (files.Count == 0)
			{
				MenuItem none = new MenuItem(m_application.GetResourceString(LanguageConstants.MNU_NO_RECENTS_FILE));
				none.Enabled = false;
				m_recentFiles.MenuItems.Add(none);
			}
		}

		private void OnViewPopup(object sender, EventArgs e)
		{
			// The check mark is taken from the pane's actual visibility each time the menu opens.
			m_showExplorerPane.Checked = m_application.DisplayExplorerPane;
			// Les notes de dégustation se lisent dans la cave ouverte
			m_notes.Enabled = m_application.ActiveCellar != null;
		}

		private void OnShowExplorerPaneClick(object sender, EventArgs e)
		{
			// The value always differs here, so the setter shows or hides the pane and raises
			// ExplorerPaneVisibilityChange.
			m_application.DisplayExplorerPane = !m_application.DisplayExplorerPane;
		}

		#endregion
	}
}
