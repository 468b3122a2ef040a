/*
 * Bundles several root kits that each hook application startup, window or shutdown events to add
 * one behaviour. The behaviours are: pushing the active or hovered wine to rack and map windows,
 * showing a load animation, auto-connecting to Live, offering a bug report when debug.log exists,
 * restoring and switching cellar renderers, creating working folders, and removing a settings
 * section at shutdown. Each kit that overrides OnInitialize calls the base first, because
 * Application is only set there. Several kits cast Application to OCApplication to reach its
 * internal events and managers, so they rely on that concrete type.
 */
using System;
using System.IO;
using System.Windows.Forms;
using MibeTo.Framework;
using MibeTo.Framework.Core;
using MibeTo.Live;
using MibeTo.Live.Framework;
using MibeTo.Controls;

namespace MibeTo.Application
{
	/// <summary>
	/// Keeps m_activeWine as the wine of the most recently activated wine window and pushes it to
	/// every rack and map window. While the pointer is over a non-empty rack item, that item's wine
	/// is pushed instead, and m_activeWine is pushed again on leave.
	/// </summary>
	public sealed class RKActiveWine : DefaultRootKit
	{
		private Wine m_activeWine = null;
		/// <summary>
		/// Read from the General TrackRackItems setting (default true) when the MibeTo event fires;
		/// it stays false until then, so windows opened earlier get no hover handlers.
		/// </summary>
		private bool trackMenuItems = false;
		/// <summary>
		/// Item under the pointer, shared by the rack and map hover handlers; a non-null value
		/// means the leave handler must push m_activeWine back.
		/// </summary>
		private RackItem m_selectedItem = null;

		internal RKActiveWine()
		{
		}

		public override void OnInitialize(IApplication application)
		{
			base.OnInitialize (application);
			this.Application.MibeTo += new EventHandler(Application_MibeTo);
			this.Application.ActivateWindow += new WindowEventHandler(Application_ActivateWindow);
			this.Application.NewWindow += new WindowEventHandler(Application_NewWindow);
		}

		public override void OnUnInitialize()
		{
			base.OnUnInitialize();
		}
		
		/// <summary>
		/// Any non-wine window clears the active wine and broadcasts null, but only if a wine was
		/// active. A wine window broadcasts only when its wine differs from the current one, so
		/// re-activating the same window sends nothing.
		/// </summary>
		private void Application_ActivateWindow(object sender, WindowEventArgs e)
		{
			if (e.Window.Type == WindowType.Rack && m_activeWine != null)
			{
				m_activeWine = null;
				SendMessage(m_activeWine);
			}
			else if (e.Window.Type == WindowType.Map && m_activeWine != null)
			{
				m_activeWine = null;
				SendMessage(m_activeWine);
			}
			else if (e.Window.Type == WindowType.Wine)
			{
				Wine wine = ((IWineWindow) e.Window).Wine;
				if (wine != m_activeWine)
				{
					m_activeWine = wine;
					SendMessage(m_activeWine);
				}
			}
			else if (m_activeWine != null)
			{
				m_activeWine = null;
				SendMessage(m_activeWine);
			}
		}

		/// <summary>
		/// Pushes the given wine, which may be null, to every open rack window first and then to
		/// every map window.
		/// </summary>
		private void SendMessage(Wine active)
		{
			WindowsCollection collection = Application.Windows.GetWindows(WindowType.Rack);
			for(int i=0; i < collection.Count; i++)
				((IRackWindow) collection[i]).ActiveWine(active);

			collection = Application.Windows.GetWindows(WindowType.Map);
			for(int i=0; i < collection.Count; i++)
				((IMapWindow) collection[i]).ActiveWine(active);
		}

		private void Application_MibeTo(object sender, EventArgs e)
		{
			trackMenuItems = Utility.GetBool(Application.AppSettings["General"]["TrackRackItems"], true);
		}

		/// <summary>
		/// Rack and map windows get hover handlers plus a close handler that detaches those hover
		/// handlers again.
		/// </summary>
		private void Application_NewWindow(object sender, WindowEventArgs e)
		{
			IWindow window = e.Window;
			if (trackMenuItems && window.Type == WindowType.Rack)
			{
				((IRackWindow) window)._Close += new EventHandler(RKActiveWine__Close);
				CreateRackWindowEvents((IRackWindow) window);
			}
			else if (trackMenuItems && window.Type == WindowType.Map)
			{
				((IMapWindow) window)._Close += new EventHandler(RKActiveWine2__Close);
				CreateMapWindowEvents((IMapWindow) window);
			}
		}

		#region Map Window

		private void CreateMapWindowEvents(IMapWindow window)
		{
			window.RackItemEnter += new EventHandler(window_RackItemEnter2);
			window.RackItemLeave += new EventHandler(window_RackItemLeave2);
		}

		/// <summary>
		/// Removing with newly created delegates works because C# delegate removal matches on
		/// target and method, not on the delegate instance.
		/// </summary>
		private void RemoveMapWindowEvents(IMapWindow window)
		{
			window.RackItemEnter -= new EventHandler(window_RackItemEnter2);
			window.RackItemLeave -= new EventHandler(window_RackItemLeave2);
		}

		/// <summary>
		/// An empty hovered item still sets m_selectedItem without broadcasting, so the following
		/// leave still re-sends m_activeWine; only a null selection makes leave send nothing.
		/// </summary>
		private void window_RackItemEnter2(object sender, EventArgs e)
		{
			m_selectedItem = ((IMapWindow) sender).SelectedItem;
			if (m_selectedItem != null && !m_selectedItem.IsEmpty)
				SendMessage(m_selectedItem.Wine);			
		}

		private void window_RackItemLeave2(object sender, EventArgs e)
		{
			if (m_selectedItem != null)
				SendMessage(m_activeWine);
			m_selectedItem = null;
		}

		private void RKActiveWine2__Close(object sender, EventArgs e)
		{
			this.RemoveMapWindowEvents((IMapWindow) sender);
		}
		#endregion

		#region Rack Window
		private void CreateRackWindowEvents(IRackWindow window)
		{
			window.RackItemEnter += new EventHandler(window_RackItemEnter);
			window.RackItemLeave += new EventHandler(window_RackItemLeave);
		}

		private void RemoveRackWindowEvents(IRackWindow window)
		{
			window.RackItemEnter -= new EventHandler(window_RackItemEnter);
			window.RackItemLeave -= new EventHandler(window_RackItemLeave);
		}

		private void RKActiveWine__Close(object sender, EventArgs e)
		{
			this.RemoveRackWindowEvents((IRackWindow) sender);
		}

		/// <summary>
		/// Same as the map version: the hovered item's wine temporarily replaces the active wine in
		/// all rack and map windows.
		/// </summary>
		private void window_RackItemEnter(object sender, EventArgs e)
		{
			m_selectedItem = ((IRackWindow) sender).SelectedItem;
			if (m_selectedItem != null && !m_selectedItem.IsEmpty)
				SendMessage(m_selectedItem.Wine);			
		}

		private void window_RackItemLeave(object sender, EventArgs e)
		{
			if (m_selectedItem != null)
				SendMessage(m_activeWine);
			m_selectedItem = null;
		}
		#endregion
	}


	public class RKAnimateOnOpen : DefaultRootKit
	{
		internal RKAnimateOnOpen()
		{
		}

		/// <summary>
		/// Shows the wait cursor and load animation between InternalBeginMibeTo and
		/// InternalEndMibeTo; OnUnInitialize detaches both handlers again.
		/// </summary>
		public override void OnInitialize(IApplication application)
		{
			base.OnInitialize (application);
			((OCApplication) this.Application).InternalBeginMibeTo += new EventHandler(RKAnimateOnOpen_InternalBeginMibeTo);
			((OCApplication) this.Application).InternalEndMibeTo += new EventHandler(RKAnimateOnOpen_InternalEndMibeTo);
		}

		public override void OnUnInitialize()
		{
			base.OnUnInitialize();
			((OCApplication) this.Application).InternalBeginMibeTo -= new EventHandler(RKAnimateOnOpen_InternalBeginMibeTo);
			((OCApplication) this.Application).InternalEndMibeTo -= new EventHandler(RKAnimateOnOpen_InternalEndMibeTo);
		}

		private void RKAnimateOnOpen_InternalBeginMibeTo(object sender, EventArgs e)
		{
			Application.SetCursor(true);
			Application.Animate(AnimationType.Load, true);
		}

		private void RKAnimateOnOpen_InternalEndMibeTo(object sender, EventArgs e)
		{
			// Stops the animation before restoring the cursor, the reverse of the start order.
			Application.StopAnimate();
			Application.SetCursor(false);
		}
	}

	public class RKAutoConnect : DefaultRootKit
	{
		internal RKAutoConnect()
		{
		}

		/// <summary>
		/// Connects during initialization with the stored Live login and password, with the wait
		/// cursor shown, but only when the Live AutoConnect setting is true (default false).
		/// </summary>
		public override void OnInitialize(IApplication application)
		{
			base.OnInitialize(application);
			string login = application.AppSettings["Live"]["Login"];
			string password = application.AppSettings["Live"]["Password"];
			bool autoConnect = Utility.GetBool(application.AppSettings["Live"]["AutoConnect"], false);
			if (autoConnect)
			{
				application.SetCursor(true);
				// DisplayAlert is forced to "0" only around the Connect call and then set to "1",
				// whatever its earlier value was.
				application.AppSettings["Live"]["DisplayAlert"] = "0";
				((LiveManager) this.Application.LiveManager).Connect(login, password);
				application.AppSettings["Live"]["DisplayAlert"] = "1";
				application.SetCursor(false);
			}
		}
	}

	public class RKBugReport : DefaultRootKit
	{
		internal RKBugReport()
		{
		}

		public override void OnInitialize(IApplication application)
		{
			base.OnInitialize (application);
			((OCApplication) application).InternalStartUp += new EventHandler(OnStartUp);
		}

		public override void OnUnInitialize()
		{
			base.OnUnInitialize();
		}

		/// <summary>
		/// Runs at startup unless disable_bug_report is "1", and only when debug.log exists.
		/// Answering No deletes the log. Answering Yes sends a BugReport, shows the success or
		/// error message, then deletes the log, so each log is offered once.
		/// </summary>
		private void OnStartUp(object sender, EventArgs e)
		{
			if (this.Application.AppSettings["global"]["disable_bug_report"] == "1")
				return;

			// Application.Path is concatenated directly, so it must end with a path separator.
			string file = this.Application.Path + "debug.log";
			if (! File.Exists(file))
				return;

			// Shows the cursor and processes pending window messages so the screen is current
			// before the modal prompt appears.
			System.Windows.Forms.Cursor.Show();
			System.Windows.Forms.Application.DoEvents();

			if (this.Application.ShowMessage("MibeTo", this.Application.GetResourceString("MSG_RK_BUG_REPORT"), MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.No)
			{
				Utility.TryDelete(file);
				return;
			}

			BugReport report = new BugReport();
			bool result = report.Send();
			
			if (result)
				this.Application.ShowMessage("MibeTo", this.Application.GetResourceString("MSG_RK_BUG_REPORT_SUCCESS"), MessageBoxIcon.Information, MessageBoxButtons.OK);
			else
				this.Application.ShowMessage("MibeTo", this.Application.GetResourceString("MSG_RK_BUG_REPORT_ERROR"), MessageBoxIcon.Warning, MessageBoxButtons.OK);

			Utility.TryDelete(file);
		}
	}

	public class RKCellarRenderers : DefaultRootKit
	{
		internal RKCellarRenderers()
		{
		}

		/// <summary>
		/// Restore runs here so a renderer is already selected before startup; it runs again once
		/// the menu has been built.
		/// </summary>
		public override void OnInitialize(IApplication application)
		{
			base.OnInitialize(application);

			this.Restore();
			((OCApplication) application).InternalStartUp += new EventHandler(RKWinePreviews_InternalStartUp);
		}

		public override void OnUnInitialize()
		{
			base.OnUnInitialize();
			((OCApplication) this.Application).InternalStartUp -= new EventHandler(RKWinePreviews_InternalStartUp);
		}

		/// <summary>
		/// Builds one menu item per renderer and checks the selected one, or disables the Renderers
		/// menu when there are none. The Change handler is attached only after the second Restore,
		/// so that restored selection is not handled by CellarRendererManager_Change.
		/// </summary>
		private void RKWinePreviews_InternalStartUp(object sender, EventArgs e)
		{
			CellarRendererManager manager = ((OCApplication) this.Application).CellarRendererManager;
			if (manager.Count > 0)
			{
				for (int i=0; i < manager.Count; i++)
				{
					MenuItem item = new MibeTo.Application.Component.CellarRendererMenuItem(manager[i]);
					((OCApplication) this.Application).MainMenuManager.Renderers.MenuItems.Add(item);
					item.Click += new EventHandler(menu_Click);
					if (manager[i] == manager.Selected)
						item.Checked = true;
				}

				this.Restore();
			}
			else
				((OCApplication) this.Application).MainMenuManager.Renderers.Enabled = false;

			((OCApplication) this.Application).CellarRendererManager.Change += new EventHandler(CellarRendererManager_Change);
		}

		/// <summary>
		/// Selects the renderer whose full type name matches the saved Active value. A missing
		/// value ("NULL") or an unmatched name falls back to the first renderer, and with no
		/// renderers nothing is selected. Example: a saved name of a renderer that is no longer
		/// loaded selects manager[0].
		/// </summary>
		private void Restore()
		{
			Section section = this.Application.AppSettings.CreateOrOpen("Renderer");
			string active = section.Get("Active", "NULL");

			if (active != "NULL")
			{
				CellarRendererManager manager = ((OCApplication) this.Application).CellarRendererManager;
				bool bFound = false;
				for(int i=0; i < manager.Count; i++)
				{
					if (manager[i].GetType().ToString() == active)
					{
						manager.Selected = manager[i];
						bFound = true;
						break;
					}
				}
				if (! bFound && manager.Count > 0)
					manager.Selected = manager[0];
			}
			else
			{
				CellarRendererManager manager = ((OCApplication) this.Application).CellarRendererManager;
				if (manager.Count > 0)
					manager.Selected = manager[0];
			}
		}

		/// <summary>
		/// Stores the selected renderer's full type name, or "NULL" when there are no renderers or
		/// none is selected; this is the same format Restore reads.
		/// </summary>
		private void SaveActiveRenderer()
		{
			Section section = this.Application.AppSettings.CreateOrOpen("Renderer");
			CellarRendererManager manager = ((OCApplication) this.Application).CellarRendererManager;
			if (manager.Count > 0)
			{
				ICellarRenderer renderer = manager.Selected;
				if (renderer != null)
					section.Set("Active", renderer.GetType().ToString());
				else
					section.Set("Active", "NULL");
			}
			else
				section.Set("Active", "NULL");			
		}

		/// <summary>
		/// Only assigns the selection; the menu checks and the saved setting are updated in
		/// CellarRendererManager_Change.
		/// </summary>
		private void menu_Click(object sender, EventArgs e)
		{
			((OCApplication) this.Application).CellarRendererManager.Selected = ((MibeTo.Application.Component.CellarRendererMenuItem) sender).Renderer;
		}

		/// <summary>
		/// Every item in the Renderers menu is cast to CellarRendererMenuItem, so that menu must
		/// hold only such items; Checked is written only when its value differs.
		/// </summary>
		private void CheckMenuItems()
		{
			MenuItem renderers = ((OCApplication) this.Application).MainMenuManager.Renderers;
			ICellarRenderer selected = ((OCApplication) this.Application).CellarRendererManager.Selected;
			for (int i=0; i < renderers.MenuItems.Count; i++)
			{
				MibeTo.Application.Component.CellarRendererMenuItem item = (MibeTo.Application.Component.CellarRendererMenuItem) renderers.MenuItems[i];
				if (item.Renderer == selected)
				{
					if (! item.Checked)
						item.Checked = true;
				}
				else if (item.Checked)
					item.Checked = false;
			}
		}

		/// <summary>
		/// Changing renderer saves it, and an mibeto is closed and reopened from its path so
		/// the new renderer takes effect.
		/// </summary>
		private void CellarRendererManager_Change(object sender, EventArgs e)
		{
			this.CheckMenuItems();
			this.SaveActiveRenderer();
			if (this.Application.ActiveCellar != null)
			{
				this.Application.ShowMessage(this.Application.GetResourceString("DEFAULT_MSG_CAPTION"), this.Application.GetResourceString("MSG_CLOSE_MIBETO"), MessageBoxIcon.Information, MessageBoxButtons.OK);
				// The path is read before Close so the same cellar can be reopened afterwards.
				string file = this.Application.ActiveCellar.FilePath;
				this.Application.Close();
				this.Application.Open(file);
			}
		}
	}

	public class RKCreateDirectory : DefaultRootKit
	{
		internal RKCreateDirectory()
		{
		}

		/// <summary>
		/// Creates each working folder under Application.Path if it is absent, then clears Cache,
		/// which therefore exists by the time ClearCache runs.
		/// </summary>
		public override void OnInitialize(IApplication application)
		{
			base.OnInitialize (application);
			EnsureDirectory("Reports");	
			EnsureDirectory("Online");	
			EnsureDirectory("Update");
			EnsureDirectory("Template");	
			EnsureDirectory("AddIns");	
			EnsureDirectory("Wizards");	
			EnsureDirectory("Options");	
			EnsureDirectory("Cache");	
			EnsureDirectory("Backup");
			EnsureDirectory("Previews");
			EnsureDirectory("Languages");
			EnsureDirectory("Scripts");
			EnsureDirectory("Renderers");
			EnsureDirectory("Live");

			// Clears Cache
			ClearCache clearCache = new ClearCache(application.Path + "Cache\\");
			clearCache.Run();
		}

		public override void OnUnInitialize()
		{
			base.OnUnInitialize();
		}

		/// <summary>
		/// The name is appended to Application.Path without a separator, so Path must end with one.
		/// </summary>
		private void EnsureDirectory(string name)
		{
			string dir = this.Application.Path;
			if (! Directory.Exists(dir + name))
				Directory.CreateDirectory(dir + name);
		}
	}

	/// <summary>
	/// Removes the ConfirmWindow settings section when the application uninitializes.
	/// </summary>
	public class RKDeleteConfirmOptions : DefaultRootKit
	{
		internal RKDeleteConfirmOptions()
		{
		}

		public override void OnUnInitialize()
		{
			base.OnUnInitialize ();
			this.Application.AppSettings.Remove("ConfirmWindow");
		}
	}
}
