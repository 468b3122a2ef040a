using System;
using System.Collections;

namespace MibeTo.Application
{
	/// <summary>
	/// Keeps track of registered hotkeys
	/// </summary>
	public class HotKeyCollection
	{
		private ArrayList m_list = new ArrayList();

		public HotKeyCollection()
		{
		}

		/// <summary>
		/// Accessor for the hotkeys in the collection
		/// </summary>
		public IHotKey this[int index]
		{
			get
			{
				// Checked here so the caller gets ArgumentOutOfRangeException naming "index".
				if (index > -1 && index < m_list.Count)
				{
					return (IHotKey) m_list[index];
				}
				else
					throw new ArgumentOutOfRangeException("index");
			}
		}

		/// <summary>
		/// Tells how many hotkeys there are in the collection.
		/// </summary>
		public int Count
		{
			get { return m_list.Count; }
		}

		/// <summary>
		/// Adds a new hotkey to the collection
		/// </summary>
		/// <param name="hotkey">New hotkey</param>
		public bool Add(IHotKey hotkey)
		{
			// Contains uses Equals, so a hotkey equal to one already present is refused and false
			// is returned.
			if (!m_list.Contains(hotkey))
			{
				// Null is not rejected; one null entry can be stored.
				m_list.Add(hotkey);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Removes a hotkey from the list if it exists.
		/// </summary>
		/// <param name="hotkey">Hotkey message</param>
		public bool Remove(IHotKey hotkey)
		{
			// Returns false rather than throwing when the hotkey is absent.
			if (m_list.Contains(hotkey))
			{
				m_list.Remove(hotkey);
				return true;
			}

			return false;
		}
	}
}
