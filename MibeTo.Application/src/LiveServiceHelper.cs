/*
 * Saves a service description as a small XML file, reads it back, and downloads files over HTTP.
 * SetServiceConfig writes the description's fields as attributes of a Service element inside a
 * Services root. The file is named after the service's FilePath with a .ver extension.
 * GetServiceConfig parses such a file into a new description. Download builds a local path from
 * the URL's last segment and passes it to DownloadWebFile, which streams the response body to
 * disk. Most I/O and parse errors are caught and become a false or null result, or are ignored.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using System.Xml;

namespace MibeTo.Application 
{
	public sealed class LiveServiceHelper
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		internal LiveServiceHelper()
		{
		}

		/// <summary>
		/// 保存服务的配置
		/// </summary>
		/// <param name="service"></param>
		/// <param name="directory"></param>
		public void SetServiceConfig(LiveService.ServiceDescription service,string directory)
		{
			if(service == null)
				throw new ArgumentNullException("service");
		
			// directory is prefixed as given, so it must end with a path separator; e.g. "C:\svc\"
			// and FilePath "bin\Chat.dll" give "C:\svc\Chat.ver".
			string configFile = directory + System.IO.Path.GetFileNameWithoutExtension(service.FilePath) + ".ver";

			// Set to true only when deleting the old file fails; writing is then skipped and the
			// existing file is left unchanged.
			bool noError = false;

			if(File.Exists(configFile))
			{
				try
				{
					File.Delete(configFile);
				}
				catch//有可能被别的线程侦听,无法删除
				{
					noError = true;
				}
			}

			if(noError == false)
			{
				XmlTextWriter document = null;

				// Any failure while creating or writing the file is swallowed, so the caller
				// cannot tell whether it was written.
				try
				{
					document = new XmlTextWriter(configFile,Encoding.Default);
					document.Formatting = System.Xml.Formatting.Indented;

					document.WriteStartDocument();
					document.WriteStartElement("Services");
					document.WriteStartElement("Service");
					document.WriteAttributeString("SystemId",service.SystemId);
					document.WriteAttributeString("Assembly",service.Assembly);
					document.WriteAttributeString("Author",service.Author);
					document.WriteAttributeString("Class",service.Class);
					document.WriteAttributeString("Description",service.Description);
					document.WriteAttributeString("FilePath",service.FilePath);
					document.WriteAttributeString("Name",service.Name);
					// Size and Version are written as decimal text; GetServiceConfig parses them
					// back with Convert.ToInt32 and Convert.ToByte.
					document.WriteAttributeString("Size",service.Size.ToString());
					document.WriteAttributeString("SupportUrl",service.SupportUrl);
					document.WriteAttributeString("Version",service.Version.ToString());
					document.WriteEndElement();
					document.WriteEndElement();
					document.WriteEndDocument();
				}
				catch(Exception)
				{
				}
				finally
				{
					// Closing flushes the buffered XML; if an exception stopped the writes midway,
					// a partial file can remain.
					if(document != null)
						document.Close();
				}
			}
		}

		public LiveService.ServiceDescription GetServiceConfig(string fileName)
		{
			// Stays null when the file is missing or holds no Service element.
			LiveService.ServiceDescription service = null;

			if(File.Exists(fileName))
			{
				XmlTextReader document = null;

				try
				{
					document = new XmlTextReader(fileName);
					// With no resolver, external DTDs or entities are not fetched while reading.
					document.XmlResolver = null;
					document.WhitespaceHandling = WhitespaceHandling.None;

					while(document.Read())
					{
						if(document.NodeType == XmlNodeType.Element)
						{
							if(document.Name == "Service")
							{
								// If there are several Service elements, the same object is reused
								// and the last element's attributes win.
								if(service == null)
									service = new LiveService.ServiceDescription();

								service.SystemId = document.GetAttribute("SystemId");
								service.Assembly = document.GetAttribute("Assembly");
								service.Author = document.GetAttribute("Author");
								service.Class = document.GetAttribute("Class");
								service.Description = document.GetAttribute("Description");
								service.FilePath = document.GetAttribute("FilePath");
								service.Name = document.GetAttribute("Name");
								service.SupportUrl = document.GetAttribute("SupportUrl");
								try
								{
									// Non-numeric or out-of-range Size text falls back to 0.
									service.Size = Convert.ToInt32(document.GetAttribute("Size"));
								}
								catch
								{
									service.Size = 0;
								}

								try
								{
									// Version must fit in a byte: "300" overflows and becomes 0.
									service.Version = Convert.ToByte(document.GetAttribute("Version"));
								}
								catch
								{
									service.Version = 0;
								}
							}
						}
					}
				}
				catch(Exception)
				{
				}
				finally
				{
					if(document != null)
						document.Close();
				}
			}

			return service;
		}

		/// <summary>
		/// Download file via Http
		/// </summary>
		/// <param name="proxy"></param>
		/// <param name="url"></param>
		/// <param name="directory"></param>
		/// <returns></returns>
		public bool Download(string proxy,string url,string directory)
		{
			string fileName = Path.GetFileName(url);
			string filePath = directory + fileName;

			return DownloadWebFile(proxy,url,filePath);
		}
		private bool DownloadWebFile(string proxy,string url,string localPath) 
		{
			bool ret=false;

			// Created outside the try, so a malformed url throws to the caller instead of
			// returning false.
			HttpWebRequest ReqIn = (HttpWebRequest) HttpWebRequest.Create(url);

			// A blank proxy leaves the request's default proxy in place.
			if(proxy != null && proxy.Trim() != string.Empty)
			{
				ReqIn.Proxy = new WebProxy(proxy);
				Utility.SetHttpRequestProxy(ReqIn);
			}

			ReqIn.UserAgent="MibeTo-0.51";
			
			HttpWebResponse ResIn=null;

			try
			{
				ResIn=(HttpWebResponse)ReqIn.GetResponse();
				if(ResIn.StatusCode == HttpStatusCode.OK)
				{
					// The old file is deleted first because FileMode.CreateNew throws if the path
					// exists.
					if(File.Exists(localPath))
						File.Delete(localPath);

					Stream instream = ResIn.GetResponseStream();
			
					FileStream fs=new FileStream(localPath,FileMode.CreateNew);
					// 写出, local 为你本地创建的文件名
			
					byte[] b=new byte[256];
					// Copies 256-byte chunks until Read returns 0 at end of stream.
					int rd=instream.Read(b,0,256);
					while(rd>0) 
					{
						fs.Write(b,0,rd);
						rd=instream.Read(b,0,256);
					}

					fs.Close();
					instream=null;
					ret=true;
				}
			}
			catch(Exception)
			{
				// Network errors, HTTP error statuses thrown by GetResponse, and file errors all
				// give false.
				ret = false;
			}
			finally
			{
				if(ResIn != null)
				{
					// Closing the response releases its connection whether or not the copy
					// succeeded.
					ResIn.Close();
					ResIn = null;
				}
			}

			return ret;
		}
	}
}
