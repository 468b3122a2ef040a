/*
 * Runs a background thread that waits the initial delay, downloads the banner list into the
 * working directory, parses it, then fetches or loads each banner image. It then raises
 * BannerChange in an endless loop, advancing Current by one banner each refresh period. Paths and
 * URLs are joined by plain concatenation, so the working directory and base URL must end with
 * their separators. Banners whose image fails or whose Uid resolves outside the working directory
 * are dropped; if none remain, Error fires once and the thread ends.
 */
using System;
using System.IO;
using System.Net;
using System.Drawing;
using System.Threading;
using System.Collections;
using System.Configuration;

namespace MibeTo.Messaging.Core
{
	public sealed class BannerEngine
	{
		private const string BANNERS_URL = "banners.xml";
		private const int DEFAULT_REFRESH_TIME		= 60;
		private const int MINIMUM_REFRESH_TIME		= 2;

		public event EventHandler BannerChange;
		public event EventHandler Error;

		private int m_refreshTime = 0;
		private bool m_continue  = true;
		private object m_lock = new object();
		private Thread m_thread = null;
		private int m_index = 0;
		private int m_initialDelay = 2;

		private string m_workingDirectory = string.Empty;
		private BannerCollection m_banners = null;
		private string m_baseUrl = string.Empty;
		private string m_proxy = string.Empty;

		public BannerEngine(string workingDirectory, string baseUrl, int refreshTime, int initalDelay, string proxy)
		{
			// Any refresh time below 2 seconds, including zero or negative, falls back to 60; for
			// example 1 becomes 60, while 2 is kept.
			if (refreshTime < MINIMUM_REFRESH_TIME)
			{
				m_refreshTime = DEFAULT_REFRESH_TIME;
			}
			else
			{
				m_refreshTime = refreshTime;
			}
			m_baseUrl = baseUrl;
			m_initialDelay = initalDelay;
			m_workingDirectory = workingDirectory;
			m_proxy = proxy;
		}

		private void FireBannerChange()
		{
			if (BannerChange != null)
			{
				BannerChange(this, EventArgs.Empty);
			}
		}

		private void FireError()
		{
			if (Error != null)
			{
				Error(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The result is ignored: if the download fails, ParseFile still reads any copy already on
		/// disk.
		/// </summary>
		private void DownloadXmlFile()
		{
			// BASE_URL + BANNERS_URL
			DownloadWebFile(m_baseUrl + BANNERS_URL, m_workingDirectory + BANNERS_URL);
		}

		private void DownloadResources()
		{
			if (m_banners == null)
			{
				return;
			}

			// Failed banners are collected first and removed after the loop, since removing inside
			// it would shift the indices being walked.
			ArrayList inError = new ArrayList();

			for (int i = 0; i < m_banners.Count; i++)
			{
				// A Uid that resolves outside the working directory is rejected before any file is
				// read or written.
				if (!IsInWorkingDirectory(m_workingDirectory + m_banners[i].Uid))
				{
					inError.Add(m_banners[i]);
					continue;
				}

				// An image already on disk is reused as a cache; only a missing one is downloaded
				// first.
				if (!File.Exists(m_workingDirectory + m_banners[i].Uid))
				{
					// BASE_URL + m_banners[i].Uid
					if (DownloadWebFile(m_baseUrl + m_banners[i].Uid, m_workingDirectory + m_banners[i].Uid))
					{
						try
						{
							Image image = Image.FromFile(m_workingDirectory + m_banners[i].Uid);

							// SET Image
							m_banners[i].SetImage(image);
						}
						catch
						{
							inError.Add(m_banners[i]);
						}
					}
					else
					{
						inError.Add(m_banners[i]);
					}
				}
				else
				{
					try
					{
						Image image = Image.FromFile(m_workingDirectory + m_banners[i].Uid);

						// SET Image
						m_banners[i].SetImage(image);
					}
					catch
					{
						inError.Add(m_banners[i]);
					}
				}
			}

			for (int i = 0; i < inError.Count; i++)
			{
				m_banners.Remove((Banner)inError[i]);
			}
			inError.Clear();
			inError = null;

			// With nothing left, m_banners becomes null, which ThreadRun treats as the error
			// signal.
			if (m_banners.Count == 0)
			{
				m_banners = null;
			}
		}

		private bool IsInWorkingDirectory(string localPath)
		{
			try
			{
				string baseDir = Path.GetDirectoryName(Path.GetFullPath(m_workingDirectory + BANNERS_URL));
				if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
				{
					baseDir += Path.DirectorySeparatorChar;
				}
				string fullPath = Path.GetFullPath(localPath);
				// The length check rejects the directory itself; with a base of C:\w\, C:\w\a.gif
				// passes and C:\x\a.gif fails, compared case-insensitively.
				return fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase) && fullPath.Length > baseDir.Length;
			}
			catch
			{
				return false;
			}
		}

		private bool DownloadWebFile(string url, string localPath)
		{
			bool downloaded = false;
			HttpWebRequest request = null;
			try
			{
				request = (HttpWebRequest)WebRequest.Create(url);

				// Proxy credentials come from the ProxyUserName and ProxyPassword application
				// settings and are applied only when a user name is set.
				if (m_proxy != null && m_proxy.Trim() != string.Empty)
				{
					request.Proxy = new WebProxy(m_proxy);

					string pUserName = System.Configuration.ConfigurationSettings.AppSettings["ProxyUserName"];
					string pPassword = System.Configuration.ConfigurationSettings.AppSettings["ProxyPassword"];

					if (pUserName != null && pUserName != string.Empty)
					{
						request.Proxy.Credentials = new NetworkCredential(pUserName, pPassword);
					}
				}
			}
			catch (Exception)
			{
				return false;
			}

			request.UserAgent = Constants.USER_AGENT;

			HttpWebResponse response = null;
			
			try
			{
				response = (HttpWebResponse)request.GetResponse();

				// Only a 200 response is written; any other status leaves the existing local file
				// untouched and returns false.
				if (response.StatusCode == HttpStatusCode.OK)
				{
					if (File.Exists(localPath))
					{
						File.Delete(localPath);
					}

					Stream inStream = response.GetResponseStream();
					FileStream outStream = new FileStream(localPath, FileMode.Create);
					
					byte[] buff	= new byte[256];
			
					int byteRead = inStream.Read(buff, 0, 256);
					while (byteRead > 0)
					{
						outStream.Write(buff, 0, byteRead);
						byteRead = inStream.Read(buff, 0, 256);
					}
					outStream.Close();
					inStream = null;
					downloaded = true;
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.ToString());
				downloaded = false;
			}
			finally
			{
				if (response != null)
				{
					response.Close();
					response = null;
				}
			}

			return downloaded;
		}

		private void ParseFile()
		{
			BannerXmlReader reader = new BannerXmlReader(m_workingDirectory);

			if (reader.Parse())
			{
				m_banners = reader.Banners;
			}
			reader = null;
		}

		// PROPERTIES

		public Banner Current
		{
			get
			{
				// Returns whichever banner the worker's index points to at the moment, so
				// BannerChange handlers see the banner just selected.
				return m_banners[m_index];
			}
		}

		// WORKER

		private void ThreadRun()
		{
			// LE TEMPS DE LA BOUCLE DE DEMARRAGE DE L'APPLI
			Thread.Sleep(m_initialDelay * 1000);

			// TELECHARGEMENT
			DownloadXmlFile();

			// PARSING
			ParseFile();

			// TELECHARGEMENT DES BANNIERES
			DownloadResources();

			if (m_banners == null)
			{
				FireError();
				return;
			}

			// LANCEMENT DU TIMER
			while (true)
			{
				// AFFICHAGE DE LA BANNIERE
				FireBannerChange();

				// ATTENTE QUE LE THREAD SOIT ARRETE
				if (!m_continue)
				{
					break;
				}

				// LE TEMPS ENTRE CHAQUE AFFICHAGE DE LA BANNIERE
				Thread.Sleep(m_refreshTime * 1000);

				// BOUGE TOUTE A SEULEMENT AFFICHE BANNIERE EN CONTINUE
				m_index ++;
				if (m_index == m_banners.Count)
				{
					m_index = 0;
				}
			}
		}

		// START / STOP

		public void Start()
		{
			// Any previous worker is aborted before a new one starts.
			Stop();
			
			m_index = 0;

			m_thread = new Thread(new ThreadStart(ThreadRun));
			m_thread.IsBackground = true;
			m_continue = true;
			m_thread.Start();
		}

		public void Stop()
		{
			lock(m_lock)
			{
				m_continue = false;
			}

			if (m_thread != null)
			{
				try
				{
					// Any exception from Abort is swallowed and the field is cleared regardless.
					m_thread.Abort();
				}
				catch
				{
				}
				finally
				{
					m_thread = null;
				}
			}
		}
	}
}
