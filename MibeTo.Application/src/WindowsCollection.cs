using System;
using System.Collections;

namespace MibeTo.Application
{
	/// <summary>
	/// Classe permettant de gérer un ensemble des fenêtres.
	/// </summary>
	public class WindowsCollection
	{
		private ArrayList m_list = null;
		private IApplication m_application = null;

		/// <summary>
		/// Constructeur.
		/// </summary>
		internal WindowsCollection(IApplication application)
		{
			m_application = application;
			m_list = new ArrayList();
		}

		/// <summary>
		/// Obtient l'application associée à la liste des fenêtres.
		/// </summary>
		public IApplication Application
		{
			get { return m_application; }
		}

		/// <summary>
		/// Obtient le nombre d'éléments de la liste.
		/// </summary>
		public int Count
		{
			get { return m_list.Count; }
		}

		/// <summary>
		/// Obtient une instance de la fenêtre dont l'index est passé en paramètre.
		/// </summary>
		public IWindow this[int index]
		{
			get
			{
				// Out-of-range indexes, including negative ones, return null instead of throwing,
				// so callers must check the result.
				if (index > -1 && index < m_list.Count)
				{
					return (IWindow) m_list[index];
				}
				else
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Ajoute une nouvelle fenêtre à la liste.
		/// </summary>
		internal void Add(IWindow window)
		{
			// A window is stored at most once; adding the same instance twice leaves the list
			// unchanged.
			if (!m_list.Contains(window))
			{
				m_list.Add(window);
			}
		}

		/// <summary>
		/// Obtient les fenêtres de l'application appliquant au filtre passé en paramètre.
		/// </summary>
		public WindowsCollection GetWindows(WindowType windowType)
		{
			// The result is a new collection sharing the same application; removing from it does
			// not affect this list.
			WindowsCollection windows = new WindowsCollection(this.Application);

			for(int index = 0; index < this.Count; index++)
			{
				IWindow window = this[index];
				if (window.Type == windowType)
				{
					windows.Add(window);
				}
			}

			return windows;
		}

		/// <summary>
		/// Ferme toutes les fenêtres de la liste.
		/// </summary>
		public void CloseAll()
		{
			// Count is re-read on every pass, so if Close removes the window from this list the
			// next window shifts down and gets skipped.
			for(int index = 0; index < this.Count; index++)
			{
				this[index].Close();
			}
		}

		/// <summary>
		/// Supprime une fenêtre de cette instance.
		/// </summary>
		internal void Remove(IWindow window)
		{
			// Removing a window that is not in the list does nothing.
			if (m_list.Contains(window))
			{
				m_list.Remove(window);
			}
		}
	}
}
