/*
 * Runs the program. Main enables visual styles, takes an optional cellar path, calls Start and
 * then enters the message loop on the main window. Start builds the settings, language strings,
 * managers, framework application, main window, explorers, root kits, scripts, add-ins and
 * previews, in an order where each finds what it needs. Open and Close wrap the framework's cellar
 * calls in internal begin and end events, so windows tied to the cellar can close first. GetWindow
 * is the single window factory: it records each window in Windows and follows its load, activation
 * and close to keep ActiveWindow current.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using MibeTo.Controls;
using MibeTo.Framework.Core;
using MibeTo.Live.Framework;
using MibeTo.Application.Layer;
using MibeTo.Application.Charting;
using FrameworkApplication = MibeTo.Framework.Core.Application;
using FoodCatalog = MibeTo.Food.Core.FoodCatalog;

namespace MibeTo.Application
{
	/// <summary>
	/// Le programme : crée et relie les gestionnaires, la fenêtre principale, les explorateurs,
	/// les root kits et les compléments, puis ouvre et ferme les caves
	/// </summary>
	public class OCApplication : IApplication2
	{
		#region Members

		private FrameworkApplication m_fwApplication = null;
		private OCMainWindow m_parent = null;
		private ApplicationSettings m_appSettings = null;
		private OCSettings m_settings = null;
		private LanguageStrings m_strings = null;
		private ObjectTree m_objectTree = null;
		private WindowsCollection m_windows = null;
		private HotKeyManager m_hotKeys = null;
		private CommandManager m_commands = null;
		private Macros m_macros = null;
		private ScriptManager m_scripts = null;
		private CellarRendererManager m_renderers = null;
		private WinePreviewManager m_previews = null;
		private ReportEngine m_reportEngine = null;
		private AnimationFactory m_animations = null;
		private LegendManager m_legends = null;
		private WineTemplateManager m_templates = null;
		private SmartItemManager m_smartItems = null;
		private RecentFileCollection m_recentFiles = null;
		private ILiveManager m_liveManager = null;
		private FoodCatalog m_foodCatalog = null;
		private ExplorerManager m_explorers = null;
		private RootKitManager m_rootKits = null;
		private AddInManager m_addIns = null;
		/// <summary>
		/// Set by OnWindowActivate. OnWindowClose clears it only when the closing window is the
		/// active one.
		/// </summary>
		private IWindow m_activeWindow = null;
		private string m_path = null;
		/// <summary>
		/// Path from the command line; Start opens it after the main window is shown and
		/// ApplicationStartUp has been raised.
		/// </summary>
		private string m_openAtStartUp = null;
		/// <summary>
		/// Read by Start, so it must be set before Start to show the splash screen.
		/// </summary>
		private bool m_showLogo = false;
		private bool m_displayAlerts = true;
		private bool m_displayingModalDialog = false;
		private bool m_enableSounds = true;
		private bool m_enableAnimations = true;
		private bool m_enableDebug = false;
		/// <summary>
		/// Set by the first Quit call, so later calls return at once.
		/// </summary>
		private bool m_quitting = false;

		#endregion

		#region Events

		public event EventHandler ExplorerPaneVisibilityChange;
		public event EventHandler ExplorerChange;
		public event EventHandler LanguageChange;
		public event WindowEventHandler NewWindow;
		public event WindowEventHandler LoadWindow;
		public event WindowEventHandler CloseWindow;
		public event WindowEventHandler ActivateWindow;
		public event EventHandler MibeTo;
		public event EventHandler ReadOnlyChange;
		public event EventHandler CloseCellar;
		public event EventHandler ApplicationStartUp;
		public event EventHandler ApplicationShutDown;

		/// <summary>
		/// The begin events run before the framework changes the cellar and the end events after
		/// it, so windows tied to the cellar can act while it is still open.
		/// </summary>
		internal event EventHandler InternalStartUp;
		internal event EventHandler InternalBeginMibeTo;
		internal event EventHandler InternalEndMibeTo;
		internal event EventHandler InternalBeginCloseCellar;
		internal event EventHandler InternalEndCloseCellar;

		#endregion

		#region Main

		/// <summary>
		/// Point d'entrée : le premier argument est une cave à ouvrir
		/// </summary>
		[STAThread]
		public static void Main(string[] args)
		{
			// Visual styles must be on before any form exists, so this comes before Start.
			System.Windows.Forms.Application.EnableVisualStyles();
			OCApplication application = new OCApplication();
			// Only the first argument is used; any further arguments are ignored.
			if (args.Length > 0)
			{
				application.OpenAtStartUp = args[0];
			}
			application.Start();
			// Run blocks until the main window closes, which Quit does.
			System.Windows.Forms.Application.Run(application.Parent);
		}

		#endregion

		#region Start and quit

		/// <summary>
		/// Crée les gestionnaires dans l'ordre où ils se servent les uns des autres et montre la
		/// fenêtre principale; la boucle des messages reste à l'appelant
		/// </summary>
		public void Start()
		{
			// Set first, because the language file, food catalog and every Load below build their
			// paths from it. It ends with the separator, so m_path + "Renderers" names a folder
			// next to the program.
			m_path = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + System.IO.Path.DirectorySeparatorChar;

			Layer.SplashScreen2 splash = null;
			if (m_showLogo)
			{
				splash = new Layer.SplashScreen2();
				splash.Show();
				// DoEvents lets the splash screen paint before the long setup below keeps the UI
				// thread busy.
				System.Windows.Forms.Application.DoEvents();
			}

			// Settings come before LoadLanguage, because the Language property reads the saved
			// choice from m_appSettings.
			m_appSettings = new ApplicationSettings();
			m_settings = new OCSettings(m_appSettings);
			LoadLanguage();

			m_objectTree = new ObjectTree(this);
			m_windows = new WindowsCollection(this);
			m_hotKeys = new HotKeyManager(this);
			m_commands = new CommandManager();
			// Commands are registered before any window or script exists, so every name is known
			// by the time something runs one.
			CommandFactory.Register(this, m_commands);
			m_macros = new Macros(this);
			m_scripts = new ScriptManager(this);
			m_renderers = new CellarRendererManager(this);
			m_previews = new WinePreviewManager(this);
			m_reportEngine = new ReportEngine(this);
			m_animations = new AnimationFactory(this);
			m_legends = new LegendManager(this);
			m_templates = new WineTemplateManager(this);
			m_smartItems = new SmartItemManager(this);
			m_recentFiles = new RecentFileCollection(this);
			m_foodCatalog = new FoodCatalog();
			// The custom file name must be set before Load reads it.
			m_foodCatalog.CustomFileName = m_path + "custom.txt";
			m_foodCatalog.Load();

			// The framework application owns the cellar; the On* handlers re-raise its events as
			// this object's public events.
			m_fwApplication = new FrameworkApplication();
			m_fwApplication.MibeTo += new EventHandler(OnFrameworkMibeTo);
			m_fwApplication.CloseCellar += new EventHandler(OnFrameworkCloseCellar);
			m_fwApplication.ReadOnlyChange += new EventHandler(OnFrameworkReadOnlyChange);
			m_fwApplication.MisMatchVersion += new MisMatchVersionEventHandler(OnFrameworkMisMatchVersion);

			// The main window comes before scripts and add-ins, which load into its ScriptsConfig
			// and AddIns menus.
			m_parent = new OCMainWindow(this);
			m_explorers = new ExplorerManager(this);
			m_parent.SetExplorers(m_explorers);

			// Les rendus sont listés avant les root kits : RKCellarRenderers rétablit le rendu
			// choisi dès son initialisation
			m_renderers.Load(m_path + "Renderers");
			m_rootKits = new RootKitManager(this);
			m_rootKits.SendOnInitializeMessage();

			m_scripts.Load(m_path + "Scripts\\", m_parent.MainMenuManager.ScriptsConfig);
			m_addIns = new AddInManager(this);
			// Add-in errors are routed to the debug log through OnAddInError.
			m_addIns.Error += new EventHandler(OnAddInError);
			m_addIns.Load(m_path + "AddIns\\", m_parent.MainMenuManager.AddIns);
			// Les aperçus après les compléments, sur le même fil : un aperçu d'un complément
			// partage avec lui l'emplacement de données du fil
			m_previews.Load(m_path + "Previews");

			// Raised once everything has loaded, but before the explorers leave initialization and
			// the main window shows.
			if (InternalStartUp != null) InternalStartUp(this, EventArgs.Empty);

			m_explorers.ExitInitialization();
			m_parent.Show();
			if (splash != null)
			{
				splash.Close();
			}

			// Raised after the main window is visible and before the startup cellar is opened.
			if (ApplicationStartUp != null) ApplicationStartUp(this, EventArgs.Empty);

			if (m_openAtStartUp != null)
			{
				// Open reports a missing or invalid file itself, with a message box.
				Open(m_openAtStartUp);
			}
		}

		/// <summary>
		/// Arrête les root kits, les compléments et les explorateurs, puis enregistre les
		/// paramètres et ferme la fenêtre principale
		/// </summary>
		public void Quit()
		{
			// A second call returns at once, so the shutdown messages and the settings save happen
			// a single time.
			if (m_quitting) return;
			m_quitting = true;

			// Subscribers hear of the shutdown first, while the root kits, add-ins and explorers
			// are still running.
			if (ApplicationShutDown != null) ApplicationShutDown(this, EventArgs.Empty);
			m_rootKits.SendOnUnInitializeMessage();
			m_addIns.SendCloseMessage();
			m_explorers.SendCloseMessage();
			// Position and settings are saved only after every close message has been sent.
			m_parent.SavePosition();
			m_appSettings.Save();
			m_objectTree.Dispose();
			// La boucle des messages de Main finit avec la fenêtre principale
			m_parent.Close();
		}

		internal bool IsQuitting
		{
			get { return m_quitting; }
		}

		private void LoadLanguage()
		{
			m_strings = new LanguageStrings();
			// French needs no file, and the strings are used as created. Any other language loads
			// Languages/<name>.txt; if that file is missing, the strings stay as created.
			if (Language != LanguageType.French)
			{
				string file = m_path + "Languages" + System.IO.Path.DirectorySeparatorChar + Language.ToString() + ".txt";
				if (File.Exists(file))
				{
					m_strings.Load(file);
				}
			}
		}

		private void OnAddInError(object sender, EventArgs e)
		{
			// Add-in failures are written only to the debug log, and only when EnableDebug is on.
			WriteDebug(m_addIns.LastError.ToString());
		}

		#endregion

		#region Properties

		public string OpenAtStartUp
		{
			get { return m_openAtStartUp; }
			set { m_openAtStartUp = value; }
		}

		public bool ShowLogoAtStartUp
		{
			get { return m_showLogo; }
			set { m_showLogo = value; }
		}

		public bool DisplayAlerts
		{
			get { return m_displayAlerts; }
			set { m_displayAlerts = value; }
		}

		public bool DisplayExplorerPane
		{
			// Reads and writes the pane's own visibility. The event fires only on a real change,
			// so setting the same value twice raises it once.
			get { return m_parent.ExplorerPane.Visible; }
			set
			{
				if (m_parent.ExplorerPane.Visible != value)
				{
					m_parent.ExplorerPane.Visible = value;
					if (ExplorerPaneVisibilityChange != null) ExplorerPaneVisibilityChange(this, EventArgs.Empty);
				}
			}
		}

		public bool DisplayingModalDialog
		{
			get { return m_displayingModalDialog; }
			set { m_displayingModalDialog = value; }
		}

		public bool EnableSounds
		{
			get { return m_enableSounds; }
			set { m_enableSounds = value; }
		}

		public bool EnableAnimations
		{
			get { return m_enableAnimations; }
			set { m_enableAnimations = value; }
		}

		public bool EnableDebug
		{
			get { return m_enableDebug; }
			set { m_enableDebug = value; }
		}

		public IWindow ActiveWindow
		{
			get { return m_activeWindow; }
		}

		public Cellar ActiveCellar
		{
			get { return m_fwApplication.ActiveCellar; }
		}

		/// <summary>
		/// Change d'explorateur tout de suite : les appelants lisent l'explorateur actif juste après
		/// </summary>
		public ExplorerType ActiveExplorer
		{
			// The explorer index doubles as the ExplorerType value, so the explorers must sit in
			// enum order.
			get { return (ExplorerType)m_explorers.SelectedIndex; }
			set
			{
				if ((int)value != m_explorers.SelectedIndex)
				{
					m_explorers.SelectedIndex = (int)value;
					if (ExplorerChange != null) ExplorerChange(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// La langue est enregistrée dans les paramètres et prend effet au prochain démarrage
		/// </summary>
		public LanguageType Language
		{
			get
			{
				// Reads the saved name from the global section, or French when none is saved; a
				// name that fails to parse also gives French.
				string value = m_appSettings["global"].Get("language", LanguageType.French.ToString());
				try
				{
					return (LanguageType)Enum.Parse(typeof(LanguageType), value);
				}
				catch (ArgumentException)
				{
					return LanguageType.French;
				}
			}
			set
			{
				// Saved at once, so the choice survives the restart that the language menu runs
				// next.
				m_appSettings["global"]["language"] = value.ToString();
				m_appSettings.Save();
				if (LanguageChange != null) LanguageChange(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Dossier du programme, terminé par le séparateur
		/// </summary>
		public string Path
		{
			get { return m_path; }
		}

		public RecentFileCollection RecentFiles { get { return m_recentFiles; } }
		public ApplicationSettings AppSettings { get { return m_appSettings; } }
		public WindowsCollection Windows { get { return m_windows; } }
		public LegendManager Legends { get { return m_legends; } }
		public CommandManager Commands { get { return m_commands; } }
		public CommandBarManager MainCommandBars { get { return m_parent.CommandBars; } }
		public WineTemplateManager WineTemplates { get { return m_templates; } }
		public Macros Macros { get { return m_macros; } }
		public IReportEngine ReportEngine { get { return m_reportEngine; } }
		public ILiveManager LiveManager { get { return m_liveManager; } }
		public HotKeyManager HotKeys { get { return m_hotKeys; } }
		public AppVersion ApplicationVersion { get { return AppVersion.Current; } }
		public SmartItemManager SmartItemManager { get { return m_smartItems; } }
		public ObjectTree ObjectTree { get { return m_objectTree; } }

		internal OCMainWindow Parent { get { return m_parent; } }
		internal OCSettings Settings { get { return m_settings; } }
		internal WinePreviewManager WinePreviewManager { get { return m_previews; } }
		internal CellarRendererManager CellarRendererManager { get { return m_renderers; } }
		internal MainMenuManager MainMenuManager { get { return m_parent.MainMenuManager; } }
		internal ExplorerManager Explorers { get { return m_explorers; } }
		internal ScriptManager Scripts { get { return m_scripts; } }
		internal FoodCatalog FoodCatalog { get { return m_foodCatalog; } }
		internal FrameworkApplication Application { get { return m_fwApplication; } }

		internal void SetLiveManager(ILiveManager liveManager)
		{
			m_liveManager = liveManager;
		}

		#endregion

		#region Methods

		public void WriteDebug(string message)
		{
			if (m_enableDebug)
			{
				CoreLog.Write(message);
			}
		}

		public void SetCursor(bool waitCursor)
		{
			// Sets the global cursor, and the main window's cursor only once that window exists.
			Cursor.Current = waitCursor ? Cursors.WaitCursor : Cursors.Default;
			if (m_parent != null)
			{
				m_parent.Cursor = Cursor.Current;
			}
		}

		public string GetResourceString(string name)
		{
			return m_strings.GetString(name);
		}

		public void Animate(AnimationType animation, bool infinite)
		{
			if (m_enableAnimations)
			{
				m_animations.Animate(animation, infinite);
			}
		}

		public void StopAnimate()
		{
			m_animations.StopAnimate();
		}

		public DialogResult ShowMessage(string caption, string message, MessageBoxIcon icon, MessageBoxButtons buttons)
		{
			// Message boxes are owned by the main window.
			return MessageBox.Show(m_parent, message, caption, buttons, icon);
		}

		public DialogResult ShowMessage(string caption, string message, MessageBoxIcon icon)
		{
			return ShowMessage(caption, message, icon, MessageBoxButtons.OK);
		}

		public bool Run(string commandName)
		{
			// An unknown name returns false and runs nothing; true means Execute was called.
			ICommand command = m_commands[commandName];
			if (command == null)
			{
				return false;
			}
			command.Execute();
			return true;
		}

		public void RegisterUserReport(string friendlyName, EventHandler targetVoid)
		{
			// User reports always go under the external reports submenu.
			RegisterReportCenterItem(ReportItemType.ExternalReport, friendlyName, targetVoid);
		}

		public void RegisterReportCenterItem(ReportItemType reportItem, string friendlyName, EventHandler targetVoid)
		{
			m_parent.MainMenuManager.AddReportItem(reportItem, friendlyName, targetVoid);
		}

		public string GetSystemFolder(FolderType folder)
		{
			// Each folder is a subfolder of the program folder, ending in a backslash; any value
			// not listed falls to Scripts\.
			switch (folder)
			{
				case FolderType.Application: return m_path;
				case FolderType.Cache: return m_path + "Cache\\";
				case FolderType.Update: return m_path + "Update\\";
				case FolderType.Report: return m_path + "Reports\\";
				case FolderType.Backup: return m_path + "Backup\\";
				case FolderType.Language: return m_path + "Languages\\";
				case FolderType.Option: return m_path + "Options\\";
				case FolderType.Wizard: return m_path + "Wizards\\";
				case FolderType.Template: return m_path + "Template\\";
				case FolderType.Renderer: return m_path + "Renderers\\";
				default: return m_path + "Scripts\\";
			}
		}

		public ICellarRenderer CreateCellarRenderer()
		{
			return m_renderers.Create();
		}

		#endregion

		#region Cellars

		/// <summary>
		/// Ferme la cave ouverte puis ouvre celle du chemin; un fichier qui n'est pas une cave ou
		/// qui est verrouillé est signalé
		/// </summary>
		public void Open(string path)
		{
			// Close runs first, so a bad path still closes the open cellar: asking for a missing
			// file leaves no cellar open and shows the invalid format message.
			Close();
			if (!File.Exists(path) || !FrameworkApplication.IsValidMibeToFile(path))
			{
				ShowMessage(GetResourceString("DEFAULT_MSG_CAPTION"), GetResourceString("MSG_INVALID_FILE_FORMAT"), MessageBoxIcon.Error);
				return;
			}

			// Begin is raised only for a path that passed the checks, and the finally block pairs
			// it with End even when opening fails.
			if (InternalBeginMibeTo != null) InternalBeginMibeTo(this, EventArgs.Empty);
			try
			{
				m_fwApplication.Open(path);
				// The file joins the recent list only if the framework actually opened a cellar.
				if (ActiveCellar != null)
				{
					m_recentFiles.Add(path);
				}
			}
			catch (IOException)
			{
				// An IOException is reported as a locked file after the framework is closed again;
				// other exceptions leave the method after End is raised.
				m_fwApplication.Close();
				ShowMessage(GetResourceString("DEFAULT_MSG_CAPTION"), GetResourceString("MSG_FILE_LOCK"), MessageBoxIcon.Error);
			}
			finally
			{
				if (InternalEndMibeTo != null) InternalEndMibeTo(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Sans cave ouverte, ne fait rien
		/// </summary>
		public void Close()
		{
			// With no cellar open, neither close event is raised.
			if (ActiveCellar == null)
			{
				return;
			}
			// Begin comes before the framework close, so MapWindow, NotesWindow and other
			// subscribers close while the cellar is still there.
			if (InternalBeginCloseCellar != null) InternalBeginCloseCellar(this, EventArgs.Empty);
			m_fwApplication.Close();
			if (InternalEndCloseCellar != null) InternalEndCloseCellar(this, EventArgs.Empty);
		}

		private void OnFrameworkMibeTo(object sender, EventArgs e)
		{
			// Framework events are re-raised with this object as sender and the framework's own
			// arguments.
			if (MibeTo != null) MibeTo(this, e);
		}

		private void OnFrameworkCloseCellar(object sender, EventArgs e)
		{
			if (CloseCellar != null) CloseCellar(this, e);
		}

		private void OnFrameworkReadOnlyChange(object sender, EventArgs e)
		{
			if (ReadOnlyChange != null) ReadOnlyChange(this, e);
		}

		private void OnFrameworkMisMatchVersion(object sender, MisMatchVersionEventArgs e)
		{
			ShowMessage(GetResourceString("DEFAULT_MSG_CAPTION"), GetResourceString("MSG_MIS_MATCH_VERSION"), MessageBoxIcon.Error);
		}

		#endregion

		#region Windows

		/// <summary>
		/// Crée la fenêtre du type demandé, la range dans Windows et suit ses événements
		/// </summary>
		public IWindow GetWindow(WindowType windowType, params object[] args)
		{
			// A single argument that is itself an object array becomes the argument list. For
			// example, GetWindow(t, (object)new object[]{a, b}) arrives as {{a, b}} and is turned
			// into {a, b}.
			if (args != null && args.Length == 1 && args[0] is object[])
			{
				args = (object[])args[0];
			}
			object arg = Argument(args, 0);
			// Les fenêtres de la cave (liste des vins, casiers, plans, listes) ne s'ouvrent pas sans elle
			bool cellarOpen = ActiveCellar != null;

			IWindow window = null;
			switch (windowType)
			{
				case WindowType.About: window = new AboutWindow(this); break;
				case WindowType.Administration: window = new AdministrationWindow(this); break;
				case WindowType.CellarProperty: window = new MyCellarPropertyWindow(this); break;
				// A chart detail takes a chart as its first argument and a string as its second.
				case WindowType.ChartDetail: window = new StatWindow(this, arg as Chart, Argument(args, 1) as string); break;
				case WindowType.CheckedListBox: window = new CheckedListBoxWindow(this); break;
				case WindowType.Configuration: window = new ConfigurationWindow(this); break;
				case WindowType.ConfirmDialog: window = new ConfirmDialogWindow(this); break;
				case WindowType.ExplorerPane: window = new ExplorerWindow(this); break;
				case WindowType.Food: window = new FoodWindow(this); break;
				case WindowType.GlobalWineStocks: window = new GWSWindow(this); break;
				case WindowType.HelpCenter: window = new HelpWindow(this); break;
				case WindowType.Legend: window = new LegendWindow(this); break;
				// Cellar windows leave window null when no cellar is open, so GetWindow returns
				// null and callers must check.
				case WindowType.List: if (cellarOpen) window = new ListWindow(this); break;
				case WindowType.LiveStats:
					// Une seule fenêtre des statistiques, partagée avec le volet
					if (m_windows.GetWindows(WindowType.LiveStats).Count > 0)
					{
						// The existing instance is returned without new handlers or a NewWindow
						// event, so it is followed only once.
						return m_windows.GetWindows(WindowType.LiveStats)[0];
					}
					window = new LiveStatsWindow(this);
					break;
				case WindowType.LiveAddRemoveServices: window = new AddRemoveServiceWindow(this); break;
				case WindowType.LiveConnectionDialog: window = new LoggonWindow(this); break;
				case WindowType.MapBuilder: if (cellarOpen) window = new MapBuilderWindow(this); break;
				case WindowType.MibeTo: window = new MibeToWindow(this); break;
				case WindowType.Navigator: window = new NavigatorWindow(this); break;
				case WindowType.NewCellar: window = new NewCellarWindow(this); break;
				case WindowType.Note: window = new NoteWindowEx(this, arg as Note); break;
				case WindowType.Map: if (cellarOpen) window = new MapWindow(this, arg as Map); break;
				case WindowType.Rack: if (cellarOpen) window = new RackWindow(this, arg as Rack); break;
				case WindowType.RackBuilder: if (cellarOpen) window = new RackBuilderWindow(this); break;
				case WindowType.Script:
					// Une seule fenêtre de scripts, partagée
					if (m_windows.GetWindows(WindowType.Script).Count > 0)
					{
						return m_windows.GetWindows(WindowType.Script)[0];
					}
					window = new ScriptWindow(this);
					break;
				case WindowType.Shell: window = new ShellWindow(this); break;
				case WindowType.Table: window = new TableWindow(this, arg as TableManager); break;
				// A missing or non-TableManager argument makes NotesWindow throw
				// ArgumentNullException before anything is recorded.
				case WindowType.Notes: window = new NotesWindow(this, arg as TableManager); break;
				case WindowType.WineList: if (cellarOpen) window = new WineListWindow(this); break;
				case WindowType.Trackers: window = new TrackersWindow(this); break;
				case WindowType.Tracker: window = new TrackerWindow(this, arg as TrackerBuilder); break;
				case WindowType.UpdateCenter: window = new UpdateCenterWindow(this); break;
				case WindowType.Wait: window = new WaitWindow(this); break;
				case WindowType.Welcome: window = new WelcomeWindow(this); break;
				case WindowType.Wine: window = new WineWindow(this, arg as Wine); break;
				case WindowType.WineTemplate: window = new TemplateWindow(this); break;
			}

			if (window != null)
			{
				// Only newly created windows are recorded and followed; NewWindow is raised after
				// the handlers are attached.
				m_windows.Add(window);
				window.Load += new EventHandler(OnWindowLoad);
				window.Activate += new EventHandler(OnWindowActivate);
				window._Close += new EventHandler(OnWindowClose);
				if (NewWindow != null) NewWindow(this, new WindowEventArgs(window));
			}
			return window;
		}

		private static object Argument(object[] args, int index)
		{
			// A null list or an index past its end gives null, which the as casts above pass on to
			// the constructors.
			return (args != null && args.Length > index) ? args[index] : null;
		}

		private void OnWindowLoad(object sender, EventArgs e)
		{
			if (LoadWindow != null) LoadWindow(this, new WindowEventArgs((IWindow)sender));
		}

		private void OnWindowActivate(object sender, EventArgs e)
		{
			// The sender becomes the active window before ActivateWindow is raised, so handlers
			// read the new value.
			m_activeWindow = (IWindow)sender;
			if (ActivateWindow != null) ActivateWindow(this, new WindowEventArgs(m_activeWindow));
		}

		private void OnWindowClose(object sender, EventArgs e)
		{
			IWindow window = (IWindow)sender;
			// The window leaves the collection before CloseWindow is raised; ActiveWindow is
			// cleared only if the closing window was the active one.
			m_windows.Remove(window);
			if (m_activeWindow == window)
			{
				m_activeWindow = null;
			}
			if (CloseWindow != null) CloseWindow(this, new WindowEventArgs(window));
		}

		#endregion
	}
}
