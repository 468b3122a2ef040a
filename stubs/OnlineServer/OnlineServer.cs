// Stand-in for the program's online service, which can't be had here: a small local HTTP server
// bound to 127.0.0.1 that serves messages60.xml, banners.xml and the banner images from a data
// folder, and answers Finder.aspx?Search=&Year= by searching the offers file (offers.xml) of that
// folder. Start: mono MibeTo.Stubs.OnlineServer.exe <port> [data folder]
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace MibeTo.Stubs
{
	public sealed class OnlineServer
	{
		private readonly HttpListener m_listener = new HttpListener();
		private readonly string m_dataDirectory;
		private Thread m_thread;

		public OnlineServer(int port, string dataDirectory)
		{
			m_dataDirectory = Path.GetFullPath(dataDirectory);
			m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		}

		public static int Main(string[] args)
		{
			if (args.Length < 1)
			{
				Console.Error.WriteLine("usage: MibeTo.Stubs.OnlineServer <port> [data folder]");
				return 2;
			}
			string data = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
			OnlineServer server = new OnlineServer(int.Parse(args[0]), data);
			server.Start();
			Console.WriteLine("Online service stand-in on http://127.0.0.1:" + args[0] + "/ serving " + data);
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}

		public void Start()
		{
			m_listener.Start();
			m_thread = new Thread(Run);
			m_thread.IsBackground = true;
			m_thread.Start();
		}

		public void Stop()
		{
			m_listener.Close();
		}

		private void Run()
		{
			while (m_listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = m_listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				try
				{
					Answer(context);
				}
				catch (Exception ex)
				{
					Send(context.Response, 500, "text/plain", Encoding.UTF8.GetBytes(ex.Message));
				}
			}
		}

		private void Answer(HttpListenerContext context)
		{
			string name = Uri.UnescapeDataString(context.Request.Url.AbsolutePath.TrimStart('/'));
			if (name.Equals("Finder.aspx", StringComparison.OrdinalIgnoreCase))
			{
				byte[] body = Encoding.UTF8.GetBytes(Find(context.Request.QueryString["Search"], context.Request.QueryString["Year"]));
				Send(context.Response, 200, "text/xml; charset=utf-8", body);
				return;
			}
			string path = Path.GetFullPath(Path.Combine(m_dataDirectory, name));
			if (name.Length == 0 || !path.StartsWith(m_dataDirectory + Path.DirectorySeparatorChar) || !File.Exists(path))
			{
				Send(context.Response, 404, "text/plain", Encoding.UTF8.GetBytes("Not found: " + name));
				return;
			}
			string type = path.EndsWith(".xml", StringComparison.OrdinalIgnoreCase) ? "text/xml" : "application/octet-stream";
			Send(context.Response, 200, type, File.ReadAllBytes(path));
		}

		/// <summary>
		/// Returns the offers whose name holds the searched text (any case) and, when a year is
		/// given, whose year is that one, as a Results document; an empty search is an Error.
		/// </summary>
		private string Find(string search, string year)
		{
			StringBuilder sb = new StringBuilder();
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.OmitXmlDeclaration = true;
			XmlWriter writer = XmlWriter.Create(sb, settings);
			if (search == null || search.Trim().Length == 0)
			{
				writer.WriteElementString("Error", "Aucun vin à rechercher.");
				writer.Close();
				return sb.ToString();
			}
			XmlDocument offers = new XmlDocument();
			offers.Load(Path.Combine(m_dataDirectory, "offers.xml"));
			writer.WriteStartElement("Results");
			foreach (XmlElement offer in offers.DocumentElement.SelectNodes("Result"))
			{
				bool nameMatches = offer.GetAttribute("Name").IndexOf(search.Trim(), StringComparison.OrdinalIgnoreCase) >= 0;
				bool yearMatches = year == null || year.Trim().Length == 0 || offer.GetAttribute("Year") == year.Trim();
				if (nameMatches && yearMatches)
				{
					offer.WriteTo(writer);
				}
			}
			writer.WriteEndElement();
			writer.Close();
			return sb.ToString();
		}

		private static void Send(HttpListenerResponse response, int status, string contentType, byte[] body)
		{
			response.StatusCode = status;
			response.ContentType = contentType;
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
			response.Close();
		}
	}
}
