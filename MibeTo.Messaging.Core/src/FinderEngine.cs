/*
 * Performs one search request on a background thread, reporting Connecting, Retrieving, then
 * Finish or Error through the Progress event, and fills a fresh ResultCollection from the Result
 * elements of the XML response. Start creates the collection and thread under m_lock; ThreadRun
 * captures both and exits silently if it is no longer the current thread. Stop only clears
 * m_continue, which suppresses later progress stages, while Clear aborts the thread.
 */
using System;
using System.Net;
using System.Xml;
using System. Globalization;
using System.Threading;
using System.Configuration;

namespace MibeTo.Messaging.Core
{
	public sealed class FinderEngine
	{
		public event ProgressEventHandler Progress;

		private bool m_continue  = true;
		private object m_lock = new object();
		private Thread m_thread = null;
		/// <summary>
		/// Used as milliseconds by Thread.Sleep; steps wait one or two times this value.
		/// </summary>
		private int m_stepDelay = 1;
		private ResultCollection m_results = null;
		private string m_url = string.Empty;
		private string m_proxy = string.Empty;

		public FinderEngine(string url, int stepDelay, string proxy)
		{
			m_url = url;
			m_stepDelay = stepDelay;
			m_proxy = proxy;
		}

		private void FireProgress(ProgressEventArgs pea)
		{
			if (Progress != null)
			{
				Progress(this, pea);
			}
		}

		// PROPERTIES

		public ResultCollection Results
		{
			get
			{
				return m_results;
			}
		}

		// WORKER

		private void ThreadRun()
		{
			ResultCollection results;
			lock(m_lock)
			{
				// A worker replaced by a newer Start exits here, and later checks against m_thread
				// stop it from reporting into the new run.
				if (Thread.CurrentThread != m_thread)
				{
					return;
				}
				// Captured under the lock, so this worker adds only to the collection created for
				// its own run.
				results = m_results;
			}

			// IDENTIFICATION AU SERVEUR
			Thread.Sleep(500);
			ProgressEventArgs pea = new ProgressEventArgs(ProgressStatusType.Connecting, "Connexion au service...");
			FireProgress(pea);
			
			Thread.Sleep(m_stepDelay * 2);
			HttpWebRequest request = null;
			try
			{
				request = (HttpWebRequest)WebRequest.Create(m_url);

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
			catch (Exception ex)
			{
				pea = new ProgressEventArgs(ProgressStatusType.Error, "Debug " + ex.ToString());
				FireProgress(pea);
				return;
			}

			request.UserAgent = Constants.USER_AGENT;
			
			HttpWebResponse response = null;
			
			try
			{
				response = (HttpWebResponse)request.GetResponse();
				if (response.StatusCode == HttpStatusCode.OK)
				{
					Thread.Sleep(m_stepDelay);
					// Checked after the pause, so a Stop or a newer Start during it skips parsing
					// altogether.
					if (m_continue && Thread.CurrentThread == m_thread)
					{
						// RECUPERATION DES RESULTATS
						pea = new ProgressEventArgs(ProgressStatusType.Retrieving, "Recuperation des résultats");
						FireProgress(pea);

						XmlTextReader reader = null;

						try
						{
							bool error = false;
							reader = new XmlTextReader(response.GetResponseStream());
							reader.XmlResolver = null;

							while (reader.Read())	
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									// An Error element reports its text and ends parsing; results
									// already added stay in the collection.
									if (reader.Name == "Error")
									{
										pea = new ProgressEventArgs(ProgressStatusType.Error, reader.ReadString());
										FireProgress(pea);

										error = true;
										break;
									}
									else if (reader.Name == "Result")
									{
										// The result is added before its fields are filled, so it
										// appears in Results while still being populated.
										Result result = new Result();
										results.Add(result);

										FillResult(result, reader);
									}
								}
							} 

							if (!error)
							{
								// Finish is reported only if the run was neither stopped nor
								// replaced.
								if (m_continue && Thread.CurrentThread == m_thread)
								{
									Thread.Sleep(m_stepDelay * 2);
									pea = new ProgressEventArgs(ProgressStatusType.Finish, "Toutes les taches terminées.");
									FireProgress(pea);
								}
							}
						}
						catch
						{
							pea = new ProgressEventArgs(ProgressStatusType.Error, "Erreur lors de l'analyse des résultats.");
							FireProgress(pea);
						}
						finally	
						{
							if (reader != null)
							{
								reader.Close();
							}
						}
					}
				}
				else
				{
					pea = new ProgressEventArgs(ProgressStatusType.Error, "Status Code " + response.StatusCode.ToString() + " - pr " + m_proxy);
					FireProgress(pea);
				}
			} 
			catch (Exception ex)
			{
				pea = new ProgressEventArgs(ProgressStatusType.Error, "Debug " + ex.ToString());
				FireProgress(pea);
			}
			finally
			{
				if (response != null)
				{
					response.Close();
					response = null;
				}
			}
		}

		private void FillResult(Result result, XmlTextReader reader)
		{
			result.SetName(reader.GetAttribute("Name"));
			
			result.SetSystemUid(reader.GetAttribute("Uid"));
			result.SetVendor(reader.GetAttribute("Vendor"));
			result.SetUnitType(reader.GetAttribute("UnitType"));

			// Rank and PageRank fall back to 1 when the attribute cannot be converted; a missing
			// attribute gives 0, since Convert.ToInt32 of a null string returns 0.
			int iRank = 0;
			try
			{
				iRank = Convert.ToInt32(reader.GetAttribute("Rank"));
			}
			catch
			{
				iRank = 1;
			}
			finally
			{
				result.SetRank(iRank);
			}

			int iPageRank = 0;
			try
			{
				iPageRank = Convert.ToInt32(reader.GetAttribute("PageRank"));
			}
			catch
			{
				iPageRank = 1;
			}
			finally
			{
				result.SetPageRank(iPageRank);
			}

			float fUnitPrice = 0F;
			try
			{
				fUnitPrice = TryParse(reader.GetAttribute("UnitPrice"), 0F);
			}
			catch
			{
				fUnitPrice = 0F;
			}
			finally
			{
				result.SetUnitPrice(fUnitPrice);
			}

			// A non-numeric year or one outside 0 to 65535 falls back to 0.
			ushort sYear = 0;
			try
			{
				sYear = Convert.ToUInt16(reader.GetAttribute("Year"));
			}
			catch
			{
				sYear = 0;
			}
			finally
			{
				result.SetYear(sYear);
			}
		}

		// START / STOP

		public void Start()
		{
			// Stop only flags the previous worker; the identity checks in ThreadRun keep it from
			// reporting Retrieving or Finish once m_thread changes.
			Stop();
			
			lock(m_lock)
			{
				m_results = new ResultCollection();

				m_thread = new Thread(new ThreadStart(ThreadRun));
				m_thread.IsBackground = true;
				m_continue = true;
			}
			// The thread starts outside the lock because ThreadRun takes the same lock on entry.
			m_thread.Start();
		}

		public void Stop()
		{
			lock(m_lock)
			{
				m_continue = false;
			}
		}

		public void Clear()
		{
			if (m_thread != null)
			{
				try
				{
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

		private float TryParse(string source, float defaultValue)
		{
			float dest = defaultValue;
			try	
			{
				// Spaces are stripped and a comma becomes the decimal point before an
				// invariant-culture parse: "1 234,5" becomes "1234.5" and parses to 1234.5; null
				// or unparsable input returns defaultValue.
				source = source.Replace(" ", "");
				source = source.Replace(",", ".");
				dest = float.Parse(source, CultureInfo.InvariantCulture);
			}
			catch
			{
			}
			return dest;
		}
	}
}
