/*
 * Keeps the add-in menu entries registered by command id, plus one main-menu caption; internal
 * code reads the entries back through Count and the indexer.
 */
using System.Collections;

namespace MibeTo.Application
{
	public class AddInMenus
	{
		private ArrayList m_list		= new ArrayList();
		private string m_caption		= string.Empty;

		internal AddInMenus()
		{			
		}

		public void SetMainMenuCaption(string caption)
		{
			m_caption = caption;
		}

		internal string MainMenuCaption
		{
			get
			{
				return m_caption;
			}
		}

		/// <summary>
		/// Searches the existing entries in order; a command id that is already present is ignored,
		/// so the first caption registered for it stays.
		/// </summary>
		public void Register(int command, string caption)
		{			
			bool found = false;
			for(int ic = 0; ic < m_list.Count; ic++)
			{
				if(((InternalAddInMenu)m_list[ic]).Command == command)
				{
					found = true;
					break;
				}
			}

			if(found == false)
			{				
				InternalAddInMenu m = new InternalAddInMenu();
				m.Command = command;
				m.Text = caption;
				m_list.Add(m);						
			}
		}
		
		internal InternalAddInMenu this[int index]
		{
			get
			{
				return (InternalAddInMenu)m_list[index];
			}
		}

		internal int Count
		{
			get
			{
				return m_list.Count;
			}
		}
	}

	/// <summary>
	/// Pairs a command id with its menu text.
	/// </summary>
	internal class InternalAddInMenu
	{		
		public string Text;
		public int Command;
	}
}
