/*
 * Holds an ordered list of items whose names are unique regardless of case. It asks the owning
 * CommandBarManager to redo layout whenever the list, the bar's visibility or an item's properties
 * change. The manager attaches itself through SetParent; before that, changes are only recorded.
 * Lookups return null when nothing matches, and adds or removes with an out-of-range index or
 * unknown name are silently ignored.
 */
using System;
using System.Collections;
using MibeTo.Controls.Interface;

namespace MibeTo.Controls
{
	public class CommandBar
	{
		private CommandBarManager m_parent;
		private string m_name;
		private ArrayList m_items = new ArrayList();
		private bool m_isVisible = true;

		/// <summary>
		/// CommandBar
		/// </summary>
		public CommandBar(string name)
		{
			m_name = name;
		}

		public string Name
		{
			get
			{return m_name;}
		}

		internal void SetParent(CommandBarManager manager)
		{m_parent = manager;}

		public int Count
		{
			get
			{return m_items.Count;}
		}

		public bool Visible
		{
			get{return m_isVisible;}
			set
			{
				if (value != m_isVisible)
				{
					m_isVisible = value;
					if (m_parent != null)
						m_parent.PerformLayout();
				}
			}
		}

		public ICommandBarItem GetItem(int index)
		{
			if (IsValidIndex(index))
			{
				return (ICommandBarItem)m_items[index];
			}
			return null;
		}

		public ICommandBarItem GetItem(string name)
		{
			int index = GetIndex(name);
			if (index > -1)
			{
				return (ICommandBarItem)m_items[index];
			}
			return null;
		}

		public void AddItem(ICommandBarItem item)
		{
			Add(item, -1);
		}

		/// <summary>
		/// The index must already lie in 0..Count-1, so this overload cannot append. Inserting at
		/// index 2 in a three-item bar places the new item before the current third one.
		/// </summary>
		public void AddItem(ICommandBarItem item, int index)
		{
			if (IsValidIndex(index))
			{
				Add(item, index);
			}
		}

		public void RemoveItem(string name)
		{
			int index = GetIndex(name);
			if (index > -1)
			{
				Remove(index);
			}
		}

		public void RemoveItem(int index)
		{
			if (IsValidIndex(index))
			{
				Remove(index);
			}
		}

		public int GetIndex(string name)
		{
			return GetItemIndex(name);
		}

		private int GetItemIndex(string name)
		{
			int index = -1;
			for (int i = 0; i < m_items.Count; i++)
			{
				// Both names are lowercased, so "Save" and "SAVE" match. The first match wins.
				if (((ICommandBarItem)m_items[i]).Name.ToLower() == name.ToLower())
				{
					index = i;
					break;
				}
			}
			return index;
		}

		private void Remove(int index)
		{
			ICommandBarItem cbi = (ICommandBarItem)m_items[index];
			if (cbi != null)
			{
				RemoveHandlers(cbi);
				m_items.RemoveAt(index);
				if (m_parent != null)
					m_parent.PerformLayout();
			}
		}

		/// <summary>
		/// A duplicate name is dropped without error. The property-change handler is attached only
		/// to items actually stored, matching RemoveHandlers on removal.
		/// </summary>
		private void Add(ICommandBarItem item, int index)
		{
			int exist = GetItemIndex(item.Name);
			if (exist == -1)
			{
				if (index == -1)
					m_items.Add(item);
				else
					m_items.Insert(index, item);
				AddHandlers(item);
				if (m_parent != null)
					m_parent.PerformLayout();
			}
		}

		private bool IsValidIndex(int index)
		{
			return index > -1 && index < m_items.Count;
		}

		private void AddHandlers(ICommandBarItem item)
		{
			item.PropertyChange += new System.ComponentModel.PropertyChangedEventHandler(item_PropertyChange);
		}

		private void RemoveHandlers(ICommandBarItem item)
		{
			try
			{
				// Any exception while unsubscribing is swallowed so the item is still removed from
				// the list.
				item.PropertyChange -= new System.ComponentModel.PropertyChangedEventHandler(item_PropertyChange);
			}
			catch {};
		}

		/// <summary>
		/// Any property change reported by an item triggers a full relayout of every bar in the
		/// manager.
		/// </summary>
		private void item_PropertyChange(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (m_parent != null)
				m_parent.PerformLayout();
		}
	}
}
