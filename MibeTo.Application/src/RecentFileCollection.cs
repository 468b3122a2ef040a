using System;
using System.Collections;

namespace MibeTo.Application
{
	/// <summary>
	/// Liste des caves ouvertes récemment (MRU), la plus récente en premier.
	/// The list is kept in the "RecentFiles" section of the application settings (keys File0,
	/// File1, ...), so it lasts across runs once ApplicationSettings.Save has run at shutdown.
	/// </summary>
	public class RecentFileCollection
	{
		#region Constants

		private const string SECTION = "RecentFiles";
		private const string KEY_PREFIX = "File";

		/// <summary>
		/// Nombre maximal de fichiers retenus; the oldest entry is dropped beyond it.
		/// </summary>
		internal const int MAX_FILES = 8;

		#endregion

		#region Members

		private IApplication m_application = null;
		private ArrayList m_list = null;

		#endregion

		#region Constructor

		/// <summary>
		/// Reads the list from the settings; AppSettings must already be loaded.
		/// </summary>
		internal RecentFileCollection(IApplication application)
		{
			m_application = application;
			m_list = new ArrayList();

			Section section = m_application.AppSettings[SECTION];
			for (int i = 0; i < MAX_FILES; i++)
			{
				string path = section[KEY_PREFIX + i.ToString()];
				// Keys are written without gaps, so the first missing one ends the list. A path
				// already read (same file, other case) is not taken twice.
				if (path == null || path.Length == 0)
				{
					break;
				}
				if (IndexOf(path) == -1)
				{
					m_list.Add(new RecentFile(m_application, this, path));
				}
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Nombre de fichiers dans la liste
		/// </summary>
		public int Count
		{
			get { return m_list.Count; }
		}

		/// <summary>
		/// Fichier à la position donnée, 0 étant le plus récent
		/// </summary>
		public RecentFile this[int index]
		{
			get { return (RecentFile)m_list[index]; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Met le fichier en tête de liste. A path already listed moves to the top instead of being
		/// added twice; the list is then cut to MAX_FILES.
		/// </summary>
		internal void Add(string path)
		{
			if (path == null || path.Trim().Length == 0)
			{
				return;
			}

			int index = IndexOf(path);
			if (index > -1)
			{
				m_list.RemoveAt(index);
			}
			m_list.Insert(0, new RecentFile(m_application, this, path));

			while (m_list.Count > MAX_FILES)
			{
				m_list.RemoveAt(m_list.Count - 1);
			}

			Store();
		}

		/// <summary>
		/// Retire le fichier de la liste (RecentFile.Delete)
		/// </summary>
		public void Remove(RecentFile file)
		{
			if (m_list.Contains(file))
			{
				m_list.Remove(file);
				Store();
			}
		}

		/// <summary>
		/// File paths are compared without regard to case, as Windows does.
		/// </summary>
		private int IndexOf(string path)
		{
			for (int i = 0; i < m_list.Count; i++)
			{
				if (string.Compare(((RecentFile)m_list[i]).FilePath, path, true) == 0)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Rewrites the whole section: a Section cannot drop a key, so the section is removed and
		/// created again, which also clears the keys of entries that left the list.
		/// </summary>
		private void Store()
		{
			m_application.AppSettings.Remove(SECTION);
			Section section = m_application.AppSettings[SECTION];
			for (int i = 0; i < m_list.Count; i++)
			{
				section[KEY_PREFIX + i.ToString()] = ((RecentFile)m_list[i]).FilePath;
			}
		}

		#endregion
	}
}
