/*
 * Reads banners.xml from the working directory and turns each Banner element's Uid and Title
 * attributes into a Banner.
 */
using System;
using System.IO;
using System.Xml;

namespace MibeTo.Messaging.Core
{
	internal class BannerXmlReader
	{
		private const string FILE_NAME = "banners.xml";
		private string m_workingDirectory = string.Empty;
		private BannerCollection m_banners = null;

		public BannerXmlReader(string workingDirectory)
		{
			m_workingDirectory = workingDirectory;
		}

		public BannerCollection Banners
		{
			get
			{
				return m_banners;
			}
		}

		public bool Parse()
		{
			bool parsed = false;

			// A missing file returns false without creating a collection.
			if (File.Exists(m_workingDirectory + FILE_NAME))
			{
				XmlTextReader reader = null;

				try
				{
					reader = new XmlTextReader(m_workingDirectory + FILE_NAME);
					// A null XmlResolver stops the reader from fetching external entities or DTDs.
					reader.XmlResolver = null;
					reader.WhitespaceHandling = WhitespaceHandling.None;

					while (reader.Read())
					{
						if (reader.NodeType == XmlNodeType.Element)
						{
							// The collection is created at the first element of any name, so a
							// file holding only a root element yields an empty collection and
							// Parse still returns true.
							if (m_banners == null)
							{
								m_banners = new BannerCollection();
							}

							if (reader.Name == "Banner")
							{
								Banner banner = new Banner(reader.GetAttribute("Uid"));
								banner.SetTitle(reader.GetAttribute("Title"));
								m_banners.Add(banner);
							}
						}
					}
					parsed = true;
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex.ToString());
					parsed = false;
				}
				finally
				{
					if (reader != null)
					{
						reader.Close();
					}
				}
			}

			return parsed;
		}
	}
}
