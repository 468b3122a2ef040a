using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Collections;

namespace MibeTo.Application
{
	/// <summary>
	/// GWSDownloader represents a wine image downloader.
	/// </summary>
	public class GWSDownloader
	{
		private const int MAX_THREADS = 2;
		private const int BUFFER_SIZE = 1024;
		private const string USER_AGENT = "MibeTo";

		private string workingDir;
		private ArrayList list = new ArrayList();		
		private ArrayList threads = new ArrayList();
		private object lockWrite = new object();

		/// <summary>
		/// Initialize a new instance of GWSDownloader class with a specified working directory.
		/// </summary>
		/// <param name="workingDir">The destination folder of the files.</param>
		public GWSDownloader(string workingDir)
		{
			if(workingDir == null || workingDir == string.Empty)
				throw new ArgumentNullException("workingDir");

			// Ensures a trailing separator so file names can be appended directly, for example
			// "C:\img" becomes "C:\img\" (the system's own: the label is opened by GDI+, which
			// reads the path as given).
			if(workingDir[workingDir.Length - 1] != Path.DirectorySeparatorChar)
				this.workingDir = workingDir + Path.DirectorySeparatorChar;
			else
				this.workingDir = workingDir;
		}

		/// <summary>
		/// Returns the working directory destination folder.
		/// </summary>
		public string WorkingDir
		{
			get { return workingDir; }
		}

		/// <summary>
		/// Adds a new download request for a specified wine.
		/// </summary>
		/// <param name="wine"></param>
		public void Add(GWSWine wine)
		{	
			if(wine == null)
				throw new ArgumentNullException("wine");

			// Wines without an image are dropped without notice.
			if(wine.HasImage)
			{
				lock(lockWrite)
					list.Add(wine);
			}
		}
		
		/// <summary>
		/// Starts the downloader.
		/// </summary>
		public void Start()
		{	
			// Each call adds two more threads. Workers exit as soon as the queue is empty, so
			// wines added after that need another Start.
			for(int i = 0; i < MAX_THREADS; i++)
			{
				Thread thr = new Thread(new ThreadStart(ThreadVoid));
				thr.IsBackground = true;
				this.threads.Add(thr);
				thr.Start();
			}
		}

		/// <summary>
		/// Internal thread member.
		/// </summary>
		private void ThreadVoid()
		{
			while(true)
			{
				GWSWine wine = null;

				// The queue is shared by the workers and Cancel, so items are taken under this
				// lock.
				lock(lockWrite)
				{
					if(list.Count > 0)
					{
						wine = (GWSWine)list[0];
						list.RemoveAt(0);
					}
				}

				// An empty queue ends this worker.
				if(wine == null) break;

				string url = wine.ImageUrl;
				// Only the URL's file name is kept, so two URLs with the same name map to one
				// local file. The second is then served by the File.Exists check.
				string destFile = workingDir + Path.GetFileName(url);

				bool complete = this.Download(url, destFile);
				if(complete)
				{
					// OnDownloadComplete runs on this worker thread, not the UI thread.
					wine.LocalPath = destFile;
					wine.OnDownloadComplete();
				}
			}
		}

		/// <summary>
		/// Downloads a url specified wine image file.
		/// </summary>
		/// <param name="url"></param>
		/// <param name="destFile"></param>
		/// <returns></returns>
		private bool Download(string url, string destFile)
		{
			// Si le fichier existe déjà
			if(File.Exists(destFile)) return true;	

			bool complete = true;
			HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
			req.UserAgent = USER_AGENT;
			// Same proxy as the other Global Wine Stocks requests (GWSUtility.SendHttpRequest).
			string proxy = System.Configuration.ConfigurationSettings.AppSettings["Proxy"];
			if(proxy != null && proxy != string.Empty)
				req.Proxy = new WebProxy(proxy);
			Utility.SetHttpRequestProxy(req);
			// Timeout of 90 000 ms, which is 90 seconds.
			req.Timeout = 1000 * 90;

			HttpWebResponse res = null;
			FileStream fs = null;
			try
			{
				res = (HttpWebResponse)req.GetResponse();
				if((int)res.StatusCode == 200)
				{					
					Stream stream = res.GetResponseStream();
					fs = new FileStream(destFile, FileMode.Create);
					
					byte[] buffer = new byte[BUFFER_SIZE];
					int count = stream.Read(buffer, 0, BUFFER_SIZE);
					while(count > 0)
					{	
						fs.Write(buffer, 0, count);
						count = stream.Read(buffer, 0, BUFFER_SIZE);
					}

					fs.Close();

					stream = null;
				}
			}
			catch
			{
				// Any exception during the request or the write reports the download as not
				// complete.
				complete = false;
				if(fs != null)
				{
					// A partly written file is removed so it is not taken as a finished image later.
					try { fs.Close(); } catch {}
					try { File.Delete(destFile); } catch {}
				}
			}
			finally
			{
				if(res != null)
				{
					res.Close();
					res = null;
				}
			}

			return complete;
		}

		/// <summary>
		/// Cancel any download operations.
		/// </summary>
		public void Cancel()
		{	
			// Only pending requests are removed. Downloads already running finish, and their
			// threads then exit.
			lock(lockWrite)
				list.Clear();			
		}
	}
}
