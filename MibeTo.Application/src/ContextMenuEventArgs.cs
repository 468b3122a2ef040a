/*
 * Event data that lets handlers build a context menu for a rack item, a wine or neither.
 * SetMainMenuText adds a new top-level entry to the supplied menu and makes it current. Register
 * then adds ContextMenuItem children under that current entry.
 */
using System;
using System.Windows.Forms;
using MibeTo.Framework.Core;
using MibeTo.Application.Component;

namespace MibeTo.Application
{
	public class ContextMenuEventArgs : EventArgs
	{
		private object m_item = null;
		private string m_menuText = null;
		private ContextMenu m_menu = null;
		private MenuItem m_current = null;

		internal ContextMenuEventArgs(RackItem item,ContextMenu menu)
		{
			m_item = item;
			m_menu = menu;
		}
	
		internal ContextMenuEventArgs(Wine item,ContextMenu menu)
		{
			m_item = item;
			m_menu = menu;
		}
	
		internal ContextMenuEventArgs(ContextMenu menu)
		{
			m_menu = menu;
		}
	
		public Wine Wine
		{
			get 
			{
				if (m_item is Wine)
					return (Wine)m_item;
				else return null; 
			}
		}

		/// <summary>
		/// Item and RackItem return the same value; each is null when a Wine or nothing was
		/// supplied.
		/// </summary>
		public RackItem Item
		{
			get 
			{
				if (m_item is RackItem)
					return (RackItem)m_item;
				else return null; 
			}
		}

		public RackItem RackItem
		{
			get 
			{
				if (m_item is RackItem)
					return (RackItem)m_item;
				else return null; 
			}
		}


		public void SetMainMenuText(string caption)
		{
			if (caption == null | caption == String.Empty)
				m_menuText = "";
			else m_menuText = caption;

			m_current = new MenuItem(m_menuText);
			m_menu.MenuItems.Add(m_current);
		}

		public void Register(string caption,EventHandler target)
		{
			// If Register runs before any SetMainMenuText call, it first creates a parent with
			// empty text so the item always has an entry to hang under.
			if (m_current == null)
			{
				SetMainMenuText(null);
			}

			string cap = "";
			if (caption != null && caption != String.Empty)
				cap = caption;

			ContextMenuItem menuItem = new ContextMenuItem(cap,target);
			m_current.MenuItems.Add(menuItem);
		}
	}
}
