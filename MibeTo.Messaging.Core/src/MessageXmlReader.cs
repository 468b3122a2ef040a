/*
 * Parses messages60.xml from the working directory, mapping each Message element's attributes onto
 * a Message and its Type text onto MessageType.
 */
using System;
using System.IO;
using System.Xml;

namespace MibeTo.Messaging.Core
{
	internal class MessageXmlReader
	{
		private const string FILE_NAME = "messages60.xml";
		private string m_workingDirectory = string.Empty;
		private MessageCollection m_messages = null;

		public MessageXmlReader(string workingDirectory)
		{
			m_workingDirectory = workingDirectory;
		}

		public MessageCollection Messages
		{
			get
			{
				return m_messages;
			}
		}

		public bool Parse()
		{
			bool parsed = false;

			// Returns false without a collection when the file is absent.
			if (File.Exists(m_workingDirectory + FILE_NAME))
			{
				XmlTextReader reader = null;

				try
				{
					reader = new XmlTextReader(m_workingDirectory + FILE_NAME);
					reader.XmlResolver = null;
					reader.WhitespaceHandling = WhitespaceHandling.None;

					while (reader.Read())
					{
						if (reader.NodeType == XmlNodeType.Element)
						{
							// Created on the first element of any kind, so a well-formed file with
							// no Message elements still yields an empty collection.
							if (m_messages == null)
							{
								m_messages = new MessageCollection();
							}

							if (reader.Name == "Message")
							{
								MessageType type = MessageType.Unknow;
								// Type is matched case-sensitively; any other value, or a missing
								// attribute, leaves Unknow.
								if (reader.GetAttribute("Type") == "Link")
								{
									type = MessageType.Link;
								}
								else if (reader.GetAttribute("Type") == "News")
								{
									type = MessageType.News;
								}
								else if (reader.GetAttribute("Type") == "Update")
								{
									type = MessageType.Update;
								}
								else if (reader.GetAttribute("Type") == "MetaMail")
								{
									type = MessageType.MetaMail;
								}
								Message message = new Message(reader.GetAttribute("Uid"), type);
								message.SetStringValues(reader.GetAttribute("Title"), reader.GetAttribute("Body"));
								// A missing Date gives DateTime.MinValue, while an unparsable one
								// throws, so Parse returns false and the engine ignores every
								// message in the file.
								message.SetCreation(Convert.ToDateTime(reader.GetAttribute("Date")));
								// Duplicate Uids are dropped by the collection.
								m_messages.Add(message);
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
