// Stand-in for the Live web service (LiveMibeTo.asmx) that the program's SOAP proxy
// LiveService.LiveMibeTo calls: SOAP 1.1, document/literal, wrapped, in the service namespace.
// Connect signs in a user of live/users.xml and hands out a credential; a session ends with
// Disconnect or after 30 minutes without a call. The services are those of live/services.xml; each
// user's subscriptions start as users.xml lists them and are then kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace MibeTo.Stubs
{
	internal sealed class LiveService
	{
		private const string NS = "http://wineservices.example/webservices/";
		private const string SOAP_NS = "http://schemas.xmlsoap.org/soap/envelope/";
		private static readonly TimeSpan SESSION_TIMEOUT = TimeSpan.FromMinutes(30);

		private sealed class Session
		{
			public string Email;
			public DateTime LastCall;
		}

		/// <summary>An error the service reports as a SOAP fault.</summary>
		private sealed class SoapFault : Exception
		{
			public readonly string Code;

			public SoapFault(string code, string message) : base(message)
			{
				Code = code;
			}
		}

		private readonly string m_directory;
		private readonly object m_lock = new object();
		private readonly Dictionary<string, Session> m_sessions = new Dictionary<string, Session>();
		private Dictionary<string, List<string>> m_subscriptions;
		private XmlDocument m_users;
		private XmlDocument m_services;

		public LiveService(string directory)
		{
			m_directory = directory;
		}

		public StubResponse Answer(StubRequest request)
		{
			if (request.Method != "POST")
				return StubResponse.Text(405, "text/plain", "The Live service answers SOAP posts only.");
			try
			{
				XmlDocument envelope = new XmlDocument();
				try
				{
					envelope.LoadXml(request.BodyText);
				}
				catch (XmlException ex)
				{
					throw new SoapFault("soap:Client", "Unreadable SOAP envelope: " + ex.Message);
				}
				XmlNamespaceManager ns = new XmlNamespaceManager(envelope.NameTable);
				ns.AddNamespace("soap", SOAP_NS);
				ns.AddNamespace("w", NS);
				XmlElement call = envelope.SelectSingleNode("/soap:Envelope/soap:Body/w:*", ns) as XmlElement;
				if (call == null)
					throw new SoapFault("soap:Client", "No call of the service namespace in the SOAP body.");
				string action = request.Headers["SOAPAction"] == null ? string.Empty : request.Headers["SOAPAction"].Trim('"');
				if (action.Length > 0 && action != NS + call.LocalName)
					throw new SoapFault("soap:Client", "Server did not recognize the value of HTTP Header SOAPAction: " + action + ".");
				lock (m_lock)
				{
					Load();
					return Call(call, request.LocalAddress);
				}
			}
			catch (SoapFault fault)
			{
				return Envelope(500, delegate(XmlWriter writer)
				{
					writer.WriteStartElement("soap", "Fault", SOAP_NS);
					writer.WriteElementString("faultcode", fault.Code);
					writer.WriteElementString("faultstring", fault.Message);
					writer.WriteElementString("detail", string.Empty);
					writer.WriteEndElement();
				});
			}
		}

		private StubResponse Call(XmlElement call, string localAddress)
		{
			string name = call.LocalName;
			string credential = Argument(call, "credential");
			switch (name)
			{
				case "Connect":
					return Result(name, Connect(Argument(call, "email"), Argument(call, "password")));
				case "Disconnect":
					m_sessions.Remove(credential ?? string.Empty);
					return Result(name, null);
				case "KeepSessionAlive":
					UserOf(credential);
					return Result(name, null);
				case "KeepSessionAliveEx":
					return Result(name, SessionOf(credential) != null ? "true" : "false");
				case "GetServices":
					UserOf(credential);
					return Services(name, Services(null), localAddress);
				case "GetSubscription":
					return Services(name, Services(m_subscriptions[UserOf(credential)]), localAddress);
				case "GetService":
					UserOf(credential);
					string guid = Argument(call, "guid");
					return Services(name, Services(new List<string>(new string[] { guid ?? string.Empty })), localAddress);
				case "Subscribe":
				case "SubscribeEx":
				case "Unsubscribe":
				case "UnsubscribeEx":
					List<string> subscribed = m_subscriptions[UserOf(credential)];
					string systemId = ServiceOf(call);
					bool changed;
					if (name.StartsWith("Subscribe"))
					{
						changed = !subscribed.Contains(systemId);
						if (changed)
							subscribed.Add(systemId);
					}
					else
					{
						changed = subscribed.Remove(systemId);
					}
					return Result(name, name.EndsWith("Ex") ? (changed ? "true" : "false") : null);
				default:
					throw new SoapFault("soap:Client", "Server did not recognize the value of HTTP Header SOAPAction: " + NS + name + ".");
			}
		}

		/// <summary>
		/// Signs a user in: the address (any case) and the password (exactly) of users.xml give a
		/// new credential; anything else is refused.
		/// </summary>
		private string Connect(string email, string password)
		{
			foreach (XmlElement user in m_users.DocumentElement.SelectNodes("User"))
			{
				if (email != null && password != null
					&& user.GetAttribute("Email").Equals(email.Trim(), StringComparison.OrdinalIgnoreCase)
					&& user.GetAttribute("Password") == password)
				{
					Session session = new Session();
					session.Email = user.GetAttribute("Email").ToLowerInvariant();
					session.LastCall = DateTime.Now;
					string credential = Guid.NewGuid().ToString("N");
					m_sessions[credential] = session;
					return credential;
				}
			}
			throw new SoapFault("soap:Client", "Adresse électronique ou mot de passe incorrect.");
		}

		/// <summary>The open session of a credential, renewed by this call; null when there is none.</summary>
		private Session SessionOf(string credential)
		{
			Session session;
			if (credential == null || !m_sessions.TryGetValue(credential, out session))
				return null;
			if (DateTime.Now - session.LastCall > SESSION_TIMEOUT)
			{
				m_sessions.Remove(credential);
				return null;
			}
			session.LastCall = DateTime.Now;
			return session;
		}

		private string UserOf(string credential)
		{
			Session session = SessionOf(credential);
			if (session == null)
				throw new SoapFault("soap:Client", "Session inconnue ou expirée : reconnectez-vous.");
			return session.Email;
		}

		/// <summary>The SystemId of the ServiceDescription argument, which must name a service of the list.</summary>
		private string ServiceOf(XmlElement call)
		{
			XmlElement service = Child(call, "service");
			string systemId = service == null ? null : Argument(service, "SystemId");
			if (systemId == null || Services(new List<string>(new string[] { systemId })).Count == 0)
				throw new SoapFault("soap:Client", "Service inconnu : " + systemId);
			return systemId;
		}

		/// <summary>The services of the list in its order, all of them or those whose SystemId is given.</summary>
		private List<XmlElement> Services(List<string> systemIds)
		{
			List<XmlElement> services = new List<XmlElement>();
			foreach (XmlElement service in m_services.DocumentElement.SelectNodes("Service"))
			{
				if (systemIds == null || systemIds.Contains(service.GetAttribute("SystemId")))
					services.Add(service);
			}
			return services;
		}

		private void Load()
		{
			if (m_users != null)
				return;
			m_users = new XmlDocument();
			m_users.Load(Path.Combine(m_directory, "users.xml"));
			m_services = new XmlDocument();
			m_services.Load(Path.Combine(m_directory, "services.xml"));
			m_subscriptions = new Dictionary<string, List<string>>();
			foreach (XmlElement user in m_users.DocumentElement.SelectNodes("User"))
			{
				List<string> subscribed = new List<string>();
				foreach (XmlElement subscription in user.SelectNodes("Subscription"))
					subscribed.Add(subscription.GetAttribute("SystemId"));
				m_subscriptions[user.GetAttribute("Email").ToLowerInvariant()] = subscribed;
			}
		}

		/// <summary>
		/// The file of a listed service (data folder live/services/), which the service's FilePath names.
		/// </summary>
		public StubResponse ServiceFile(string name)
		{
			lock (m_lock)
			{
				Load();
				foreach (XmlElement service in Services(null))
				{
					string file = Path.Combine(Path.Combine(m_directory, "services"), service.GetAttribute("File"));
					if (service.GetAttribute("File").Equals(name, StringComparison.OrdinalIgnoreCase) && File.Exists(file))
						return new StubResponse(200, "application/octet-stream", File.ReadAllBytes(file));
				}
			}
			return StubResponse.Text(404, "text/plain", "No such service file: " + name);
		}

		private static XmlElement Child(XmlElement parent, string name)
		{
			foreach (XmlNode node in parent.ChildNodes)
			{
				if (node is XmlElement && node.LocalName == name && node.NamespaceURI == NS)
					return (XmlElement)node;
			}
			return null;
		}

		private static string Argument(XmlElement call, string name)
		{
			XmlElement argument = Child(call, name);
			return argument == null ? null : argument.InnerText;
		}

		/// <summary>The response of a call, with its result element when it returns a value.</summary>
		private static StubResponse Result(string name, string value)
		{
			return Envelope(200, delegate(XmlWriter writer)
			{
				writer.WriteStartElement(name + "Response", NS);
				if (value != null)
					writer.WriteElementString(name + "Result", NS, value);
				writer.WriteEndElement();
			});
		}

		/// <summary>
		/// The response of a call returning services: an array of ServiceDescription, or for
		/// GetService one service (none when the guid is unknown). Size and FilePath come from the
		/// service's file: its length, and its URL on the stand-in.
		/// </summary>
		private StubResponse Services(string name, List<XmlElement> services, string localAddress)
		{
			return Envelope(200, delegate(XmlWriter writer)
			{
				writer.WriteStartElement(name + "Response", NS);
				bool single = name == "GetService";
				if (!single)
					writer.WriteStartElement(name + "Result", NS);
				foreach (XmlElement service in services)
				{
					writer.WriteStartElement(single ? name + "Result" : "ServiceDescription", NS);
					FileInfo file = new FileInfo(Path.Combine(Path.Combine(m_directory, "services"), service.GetAttribute("File")));
					WriteField(writer, "SystemId", service.GetAttribute("SystemId"));
					WriteField(writer, "Name", service.GetAttribute("Name"));
					WriteField(writer, "Description", service.GetAttribute("Description"));
					WriteField(writer, "Size", file.Exists ? file.Length.ToString() : "0");
					WriteField(writer, "Author", service.GetAttribute("Author"));
					WriteField(writer, "SupportUrl", service.GetAttribute("SupportUrl"));
					WriteField(writer, "Version", service.GetAttribute("Version"));
					WriteField(writer, "FilePath", "http://" + localAddress + "/wslive/services/" + Uri.EscapeDataString(service.GetAttribute("File")));
					WriteField(writer, "Assembly", service.GetAttribute("Assembly"));
					WriteField(writer, "Class", service.GetAttribute("Class"));
					writer.WriteEndElement();
				}
				if (!single)
					writer.WriteEndElement();
				writer.WriteEndElement();
			});
		}

		private static void WriteField(XmlWriter writer, string name, string value)
		{
			if (value.Length > 0)
				writer.WriteElementString(name, NS, value);
		}

		private static StubResponse Envelope(int status, Action<XmlWriter> body)
		{
			StringBuilder sb = new StringBuilder();
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Encoding = Encoding.UTF8;
			XmlWriter writer = XmlWriter.Create(new StringWriterUtf8(sb), settings);
			writer.WriteStartDocument();
			writer.WriteStartElement("soap", "Envelope", SOAP_NS);
			writer.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
			writer.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
			writer.WriteStartElement("soap", "Body", SOAP_NS);
			body(writer);
			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.Close();
			return StubResponse.Text(status, "text/xml; charset=utf-8", sb.ToString());
		}

		/// <summary>A StringWriter whose XML declaration says utf-8, the encoding the body is sent in.</summary>
		private sealed class StringWriterUtf8 : StringWriter
		{
			public StringWriterUtf8(StringBuilder sb) : base(sb)
			{
			}

			public override Encoding Encoding
			{
				get { return Encoding.UTF8; }
			}
		}
	}
}
