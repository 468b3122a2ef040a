using System;
using System.Collections;
using System.IO;

namespace MibeTo.Application
{
	/// <summary>
	/// Installe les mises à jour choisies : chacune est téléchargée dans le dossier update puis
	/// copiée à la place des fichiers qu'elle remplace
	/// </summary>
	public class UpdateInstaller
	{
		private UpdateManager m_manager = null;
		private ArrayList m_list = new ArrayList();
		private UpdateFile m_current = null;
		private long m_downloadedBytes = 0;
		private bool m_working = false;

		public event EventHandler BeginInstall;
		public event EventHandler EndInstall;
		public event EventHandler ProgressChanged;
		public event EventHandler DownloadProgress;

		internal UpdateInstaller(UpdateManager manager)
		{
			m_manager = manager;
		}

		public int Count
		{
			get { return m_list.Count; }
		}

		public UpdateFile CurrentUpdate
		{
			get { return m_current; }
		}

		/// <summary>
		/// Octets reçus pour la mise à jour en cours
		/// </summary>
		public long DownloadedBytes
		{
			get { return m_downloadedBytes; }
		}

		internal bool IsWorking
		{
			get { return m_working; }
		}

		public void Add(UpdateFile file)
		{
			if (!m_list.Contains(file))
			{
				m_list.Add(file);
			}
		}

		public int IndexOf(UpdateFile file)
		{
			return m_list.IndexOf(file);
		}

		internal void AddDownloadedBytes(int count)
		{
			if (m_working)
			{
				m_downloadedBytes += count;
				if (DownloadProgress != null) DownloadProgress(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Télécharge puis installe chaque mise à jour de la liste, qui est vidée ensuite ; rend le
		/// nombre de mises à jour installées. Une mise à jour qui ne se télécharge pas ou dont un
		/// fichier ne peut être remplacé (verrouillé, protégé) n'est pas installée : son fichier
		/// téléchargé est effacé pour qu'elle reste proposée
		/// </summary>
		public int Install()
		{
			int installed = 0;
			m_working = true;
			if (BeginInstall != null) BeginInstall(this, EventArgs.Empty);
			string path = m_manager.Application.Path;
			try
			{
				for (int i = 0; i < m_list.Count; i++)
				{
					m_current = (UpdateFile)m_list[i];
					m_downloadedBytes = 0;
					if (ProgressChanged != null) ProgressChanged(this, EventArgs.Empty);
					if (m_current.Download())
					{
						string downloaded = path + "update\\" + Path.GetFileName(m_current.FilePath);
						try
						{
							for (int f = 0; f < m_current.Files.Count; f++)
							{
								string target = path + m_current.Files[f];
								Directory.CreateDirectory(Path.GetDirectoryName(target));
								File.Copy(downloaded, target, true);
							}
							installed++;
						}
						catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
						{
							EventLog.Write(e);
						}
						File.Delete(downloaded);
					}
				}
			}
			finally
			{
				m_list.Clear();
				m_current = null;
				m_working = false;
				if (EndInstall != null) EndInstall(this, EventArgs.Empty);
			}
			return installed;
		}
	}
}
