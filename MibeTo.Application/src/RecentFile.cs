using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	/// <summary>
	/// Description résumée de RecentFile.
	/// </summary>
	public class RecentFile
	{
		private IApplication m_application = null;
		private RecentFileCollection m_parent = null;
		private string m_path = null;

		/// <summary>
		/// The parent must be the collection that holds this entry, since Delete removes it from
		/// there.
		/// </summary>
		internal RecentFile(IApplication application, RecentFileCollection parent, string path)
		{
			m_application = application;
			m_parent = parent;
			m_path = path;
		}

		#region Property

		/// <summary>
		/// Retourne une référence à l'objet APPLICATION
		/// </summary>
		public IApplication Application
		{
			get
			{
				return m_application;
			}
		}

		/// <summary>
		/// Retourne le chemin physique du fichier
		/// </summary>
		public string FilePath
		{
			get
			{
				return m_path;
			}
		}

		#endregion


		#region Public Method

		/// <summary>
		/// Ouvre le fichier
		/// </summary>
		public void Open()
		{
			m_application.Open(m_path);
		}

		/// <summary>
		/// Supprime le fichier dans la liste MRU
		/// </summary>
		public void Delete()
		{
			m_parent.Remove(this);
		}

		#endregion
	}
}
