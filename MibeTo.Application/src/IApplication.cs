/*
 * Host contract handed to plug-in code: IAddIn, IRootKit and IScript receive an IApplication in
 * their entry methods, and IExplorer and IEditControl through SetApplication. It exposes user
 * options, the active window, cellar and explorer, language and resource strings, message boxes,
 * cellar open and close, and the managers for commands, hot keys, templates, macros, reports,
 * legends, smart items and live services. Changes reach listeners through events such as
 * ExplorerChange, LanguageChange, the window lifecycle events and startup and shutdown.
 */
using System;
using System.Windows.Forms;
using MibeTo.Framework.Core;
using MibeTo.Controls;
using MibeTo.Live.Framework;

namespace MibeTo.Application
{
	public interface IApplication
	{
		#region properties..

		string OpenAtStartUp{get; set;}
		bool ShowLogoAtStartUp{get; set;}

		bool DisplayAlerts { get; set;}
		bool DisplayExplorerPane {get; set;}
		event EventHandler ExplorerPaneVisibilityChange;

		bool DisplayingModalDialog{get; set;}
		bool EnableSounds{get; set;}
		bool EnableAnimations{get; set;}
		bool EnableDebug {get; set;}

		#endregion

		#region methods..

		void WriteDebug(string message);

		void SetCursor(bool waitCursor);

		#region active..

		IWindow ActiveWindow {get;}

		Cellar ActiveCellar {get;}

		event EventHandler ExplorerChange;
		ExplorerType ActiveExplorer {get;set;}

		#endregion

		#region windows..

		/// <summary>
		/// args is a params array, so window-specific arguments can be passed after the type or
		/// left out entirely.
		/// </summary>
		IWindow GetWindow(WindowType windowType, params object[] args);

		#endregion

		#region language..

		event EventHandler LanguageChange;
		LanguageType Language {get;set;}
		string GetResourceString(string name);

		#endregion

		#region startup..

		void Start();
		void Quit();

		#endregion

		#region animations..

		void Animate(AnimationType animation, bool infinite);
		void StopAnimate();

		#endregion

		#region message..

		/// <summary>
		/// Returns the DialogResult of the pressed button, chosen from the set that buttons allows.
		/// </summary>
		DialogResult ShowMessage(string caption, string message, MessageBoxIcon icon, MessageBoxButtons buttons);

		/// <summary>
		/// The same message with the OK button alone.
		/// </summary>
		DialogResult ShowMessage(string caption, string message, MessageBoxIcon icon);

		#endregion

		#region Cellars

		/// <summary>
		/// Open loads the cellar at path and Close closes it, raising MibeTo and CloseCellar.
		/// </summary>
		void Open(string path);
		void Close();

		/// <summary>
		/// File path of the mibeto.
		/// </summary>
		string Path {get;}

		/// <summary>
		/// Window lifecycle events use WindowEventHandler, unlike the plain EventHandler events
		/// that follow.
		/// </summary>
		event WindowEventHandler NewWindow;
		event WindowEventHandler LoadWindow;
		event WindowEventHandler CloseWindow;
		event WindowEventHandler ActivateWindow;

		event EventHandler MibeTo;
		event EventHandler ReadOnlyChange;
		event EventHandler CloseCellar;

		event EventHandler ApplicationStartUp;
		event EventHandler ApplicationShutDown;

		#endregion

		#region collections..

		RecentFileCollection RecentFiles {get;}
		ApplicationSettings AppSettings {get;}

		WindowsCollection Windows {get;}
		LegendManager Legends {get;}

		#endregion

		#region run command..

		/// <summary>
		/// Takes a command by its string name, whereas IAddIn.OnCommand receives an integer
		/// command.
		/// </summary>
		bool Run(string commandName);

		#endregion

		#region command..

		CommandManager Commands  {get;}
		CommandBarManager MainCommandBars {get;}

		#endregion

		#region templates..

		WineTemplateManager WineTemplates {get;}
		#endregion
		
		#region macros..
		Macros Macros {get;}

		#endregion

		#region reports..

		IReportEngine ReportEngine {get;}
		
		/// <summary>
		/// A user report is registered as a display name plus an EventHandler callback, targetVoid.
		/// </summary>
		void RegisterUserReport(string friendlyName, EventHandler targetVoid);
		
		#endregion

		#region Live..
		ILiveManager LiveManager {get;}

		#endregion

		#region HotKeys..
		HotKeyManager HotKeys {get;}
		#endregion

		#region version..

		AppVersion ApplicationVersion {get;}
		#endregion

		#region smartitem..
		SmartItemManager SmartItemManager { get; }
		#endregion

		#region reports..

		/// <summary>
		/// Same name-plus-callback shape as RegisterUserReport, with a ReportItemType added.
		/// </summary>
		void RegisterReportCenterItem(ReportItemType reportItem, string friendlyName, EventHandler targetVoid);

		#endregion

		#region objecttree..

		ObjectTree ObjectTree { get;}

		#endregion

		#endregion


	}
}
