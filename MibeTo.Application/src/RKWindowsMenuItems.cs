/*
 * Keeps the Windows menu in step with the open windows: once initialised, it adds a WindowMenuItem
 * for each new window that has a form of its own, removes that entry when the window closes, and
 * checks only the entry of the activated window.
 */
using System;
using System.Windows.Forms;
using MibeTo.Application.Component;

namespace MibeTo.Application
{
	/// <summary>
	/// Tient le menu Fenêtres à jour : une entrée par fenêtre ouverte, cochée pour la fenêtre
	/// active
	/// </summary>
	public sealed class RKWindowsMenuItems : DefaultRootKit
	{
		private MenuItem m_menu = null;

		internal RKWindowsMenuItems()
		{
		}

		public override void OnInitialize(IApplication application)
		{
			base.OnInitialize(application);
			m_menu = ((OCApplication)application).MainMenuManager.Windows;
			application.NewWindow += new WindowEventHandler(OnNewWindow);
			application.CloseWindow += new WindowEventHandler(OnCloseWindow);
			application.ActivateWindow += new WindowEventHandler(OnActivateWindow);
		}

		/// <summary>
		/// Skips entries that are not WindowMenuItem, such as the separator, and returns null when
		/// no entry holds the window.
		/// </summary>
		private WindowMenuItem Find(IWindow window)
		{
			for (int i = 0; i < m_menu.MenuItems.Count; i++)
			{
				WindowMenuItem item = m_menu.MenuItems[i] as WindowMenuItem;
				if (item != null && item.Window == window)
				{
					return item;
				}
			}
			return null;
		}

		private void OnNewWindow(object sender, WindowEventArgs e)
		{
			// Les dialogues et les fenêtres sans forme propre n'ont pas d'entrée
			WindowType type = e.Window.Type;
			if (e.Window is IDialogWindow || type == WindowType.Wait || type == WindowType.Shell
				|| type == WindowType.ExplorerPane || type == WindowType.Navigator || type == WindowType.ConfirmDialog)
			{
				return;
			}
			// A window reported twice still gets only one entry.
			if (Find(e.Window) == null)
			{
				// While only the first three entries exist, a separator is added before the first
				// window entry.
				if (m_menu.MenuItems.Count == 3)
				{
					m_menu.MenuItems.Add("-");
				}
				m_menu.MenuItems.Add(new WindowMenuItem(e.Window));
			}
		}

		private void OnCloseWindow(object sender, WindowEventArgs e)
		{
			WindowMenuItem item = Find(e.Window);
			if (item != null)
			{
				m_menu.MenuItems.Remove(item);
				// Four entries left means the separator at index 3 follows no window entry, so it
				// goes too.
				if (m_menu.MenuItems.Count == 4)
				{
					m_menu.MenuItems.RemoveAt(3);
				}
			}
		}

		private void OnActivateWindow(object sender, WindowEventArgs e)
		{
			for (int i = 0; i < m_menu.MenuItems.Count; i++)
			{
				WindowMenuItem item = m_menu.MenuItems[i] as WindowMenuItem;
				if (item != null)
				{
					// Assigning on every entry also unchecks the previously active one.
					item.Checked = item.Window == e.Window;
				}
			}
		}
	}
}
