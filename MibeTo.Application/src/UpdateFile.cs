/*
 * Describes one downloadable update and its state on the local disk. Internal setters fill in the
 * name, path, size, description, type, version and the list of files it installs, and the public
 * methods then check the disk. IsInstalled compares the listed files under the application path
 * against Version. Download fetches FilePath into the application's "update" folder when the
 * update is not installed, and IsWaitingForInstall reports whether that downloaded copy is
 * present.
 */
using System;
using System.IO;
using System.Diagnostics;

namespace MibeTo.Application
{
	public class UpdateFile
	{
		private UpdateManager		m_parent	= null;
		/// <summary>
		/// Holds the construction time until SetDateTime replaces it.
		/// </summary>
		private DateTime			m_date		= DateTime.Now;									
		private UpdateType			m_updateType= UpdateType.General;							
		private string				m_name		= string.Empty;											
		private	string				m_filePath	= System.String.Empty;											
		private int					m_size		= 0;												
		private string				m_description = System.String.Empty;								
		private System.Collections.Specialized.StringCollection		
			m_files						= new System.Collections.Specialized.StringCollection();		
		private UpdateVersion		m_version	= null;

		/// <summary>
		/// Every instance needs an owner, because the disk checks and the download reach the
		/// application path and the downloader through Parent.
		/// </summary>
		internal UpdateFile(UpdateManager parent)
		{
			if(parent == null)
			{
				throw new ArgumentNullException("parent");
			}
			m_parent = parent;
		}

		public UpdateManager Parent
		{
			get
			{
				return m_parent;
			}
		}

		public DateTime Date
		{
			get
			{
				return m_date;
			}			
		}

		internal void SetDateTime(DateTime date)
		{
			m_date = date;
		}

		public bool IsWaitingForInstall()
		{
			// This is the same target path that Download writes to, so a successful Download makes
			// this return true for as long as that file exists.
			string waitingPath = Parent.Application.Path 
								 + "update\\"
								 + Path.GetFileName(FilePath);

			if(File.Exists(waitingPath) == true)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Stops at the first listed file that exists and matches. An existing .ocs file, or any
		/// file that carries no version (texts, pictures), counts without a version check. Other
		/// files must match Major, Minor and Build of their file version, so a differing fourth
		/// part is ignored. With no listed files the result is false.
		/// </summary>
		public bool IsInstalled()
		{			
			bool ret = false;
			// Walks the file list from the last entry back to the first.
			for(int ic = m_files.Count -1; ic > -1; ic--)
			{				
				// List entries are appended directly to the application path.
				string cPath = Parent.Application.Path + m_files[ic];
				if(File.Exists(cPath) == true)
				{					
					if(cPath.ToLower().EndsWith(".ocs") == true)
					{						
						ret = true;
						break;
					}
					else
					{
						FileVersionInfo info = null;
						UpdateVersion filever = null;
						try
						{							
							info = FileVersionInfo.GetVersionInfo(cPath);
							if(info.FileVersion == null || info.FileVersion == string.Empty)
							{
								ret = true;
								break;
							}
							filever = new UpdateVersion(info.FileVersion);
							if(filever.Major == Version.Major &&
								filever.Minor == Version.Minor &&
								filever.Build == Version.Build)
							{
								ret = true;
								break;
							}
						}
						catch(Exception)
						{
							EventLog.Write("UpdateFile :: IsInstalled -> Error :: FileVersionInfo | UpdateVersion");
						}
					}
				}
			}

			return ret;

		}

		public UpdateType UpdateType
		{
			get
			{
				return m_updateType;
			}	
		}

		internal void SetUpdateType(string ut)
		{			
			// Each one-letter code maps to a type. Any other value leaves the current type
			// unchanged, which is General by default.
			if(ut == "G")
			{
				m_updateType = UpdateType.General;
				return;
			}

			if(ut == "A")
			{
				m_updateType = UpdateType.Addin;
				return;
			}

			if(ut == "S")
			{
				m_updateType = UpdateType.Script;				
				return;
			}

			if(ut == "U")
			{
				m_updateType = UpdateType.UserSpecific;
				return;
			}
		}

		public string Name
		{
			get
			{
				return m_name;
			}
		}

		internal void SetName(string name)
		{
			m_name = name;
		}

		public string FilePath
		{
			get
			{
				return m_filePath;
			}
		}

		internal void SetFilePath(string filePath)
		{
			m_filePath = filePath;
		}

		public int Size
		{
			get
			{
				return m_size;
			}
		}

		internal void SetSize(int size)
		{
			m_size = size;
		}

		public string Description
		{
			get
			{
				return m_description;
			}
		}

		internal void SetDescription(string description)
		{
			m_description = description;
		}

		internal void AddFile(string file)
		{
			m_files.Add(file);
		}

		internal System.Collections.Specialized.StringCollection Files
		{
			get
			{
				return m_files;
			}
		}

		internal void SetStringVersion(string ver)
		{
			m_version = new UpdateVersion(ver);
		}

		public UpdateVersion Version
		{
			get
			{
				return m_version;
			}
		}

		public bool Download()
		{
			bool ret = false;
			
			// Nothing is fetched when the update is already installed, and the result is true only
			// when the download call reports success.
			if(IsInstalled() == false)
			{				
				if(Parent.DownloadWebFile(FilePath, 
										  Parent.Application.Path 
										  + "update\\"+ Path.GetFileName(FilePath), 
										  true) == true)
				{					
					ret = true;
				}
			}

			return ret;
		}
	}
}
