/*
 * Fetches the messages list once per Start on a background thread. After the initial delay in
 * seconds it downloads the file into the working directory and parses it with MessageXmlReader. It
 * then raises ReadComplete, or Error when no collection was produced. Unlike the banner engine, it
 * loads nothing further and does not loop; Start aborts any earlier worker first.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Configuration;

namespace MibeTo.Messaging.Core
{
	public sealed class MessageEngine
	{
		private const string MESSAGES_URL = "messages60.xml";

		public event EventHandler ReadComplete;
		public event EventHandler Error;

		private object m_lock = new object();
		private Thread m_thread = null;
		private int m_initialDelay = 2;

		private string m_workingDirectory = string.Empty;
		private MessageCollection m_messages = null;
		private string m_baseUrl = string.Empty;
		private string m_proxy = string.Empty;

		public MessageEngine(string workingDirectory, string baseUrl, int initalDelay, string proxy)
		{
			m_baseUrl = baseUrl;
			m_initialDelay = initalDelay;
			m_workingDirectory = workingDirectory;
			m_proxy = proxy;
		}

		private void FireReadComplete()
		{
			if (ReadComplete != null)
			{
				ReadComplete(this, EventArgs.Empty);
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
		/// A failed download is ignored; a copy left in the working directory from an earlier run
		/// is still parsed.
		/// </summary>
		private void DownloadXmlFile()
		{
			// BASE_URL + MESSAGES_URL
			DownloadWebFile(m_baseUrl + MESSAGES_URL, m_workingDirectory + MESSAGES_URL);
		}

		private bool DownloadWebFile(string url, string localPath)
		{
			bool downloaded = false;
			HttpWebRequest request = null;
			try
			{
				request = (HttpWebRequest)WebRequest.Create(url);

				// Proxy credentials are taken from the ProxyUserName and ProxyPassword application
				// settings only when the user name is non-empty; the password may be null.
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

				if (response.StatusCode == HttpStatusCode.OK)
				{
					// The old file is deleted only after a 200 response, so a failed request
					// leaves the previous copy in place.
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
			MessageXmlReader reader = new MessageXmlReader(m_workingDirectory);

			// m_messages is replaced only on success, so a failed parse keeps the collection from
			// an earlier run, and ThreadRun then raises ReadComplete rather than Error.
			if (reader.Parse())
			{
				m_messages = reader.Messages;
			}
			reader = null;
		}

		// PROPERTIES

		public MessageCollection Messages
		{
			get
			{
				return m_messages;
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

			// SIGNAL
			if (m_messages == null)
			{
				FireError();
				return;
			}
			FireReadComplete();
		}

		// START / STOP

		public void Start()
		{
			Stop();
			
			m_thread = new Thread(new ThreadStart(ThreadRun));
			m_thread.IsBackground = true;
			m_thread.Start();
		}

		public void Stop()
		{
			if (m_thread != null)
			{
				try
				{
					// Aborting stops a worker that is still sleeping or downloading; exceptions
					// from Abort are swallowed.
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
