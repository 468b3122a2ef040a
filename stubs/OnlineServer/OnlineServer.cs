// Stand-in for the program's online services, which can't be had here: a small HTTP server bound
// to 127.0.0.1 that answers from its data folder. It serves messages60.xml, banners.xml and the
// banner images of that folder, answers Finder.aspx?Search=&Year= from offers.xml, the Live web
// service (LiveService.cs), Global Wine Stocks (WineStocks.cs), the update center (UpdateCenter.cs)
// and stores the bug reports posted to it. The program's proxy settings point its requests for the
// fixed hosts here, so a request line may name the whole URL (proxy form) as well as a path.
// Start: mono MibeTo.Stubs.OnlineServer.exe <port> [data folder]
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml;

namespace MibeTo.Stubs
{
	public sealed class OnlineServer
	{
		private const string LIVE_HOST = "www.cellar-live.example";
		private const string GWS_HOST = "www.globalwinestocks.com";
		private const string VINOXML_HOST = "vinoxml.globalwinestocks.com";

		private readonly TcpListener m_listener;
		private readonly string m_dataDirectory;
		private readonly LiveService m_live;
		private readonly WineStocks m_stocks;
		private readonly UpdateCenter m_updates;
		private Thread m_thread;
		private int m_reports;

		public OnlineServer(int port, string dataDirectory)
		{
			m_dataDirectory = Path.GetFullPath(dataDirectory);
			m_listener = new TcpListener(IPAddress.Loopback, port);
			m_live = new LiveService(Path.Combine(m_dataDirectory, "live"));
			m_stocks = new WineStocks(Path.Combine(m_dataDirectory, "gws"));
			m_updates = new UpdateCenter(Path.Combine(m_dataDirectory, "updates"));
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
			Console.WriteLine("Online services stand-in on http://127.0.0.1:" + args[0] + "/ (also as a proxy) serving " + data);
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
			m_listener.Stop();
		}

		private void Run()
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = m_listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(Serve, client);
			}
		}

		/// <summary>
		/// One request a connection: reads it, answers it and closes the connection.
		/// </summary>
		private void Serve(object state)
		{
			TcpClient client = (TcpClient)state;
			try
			{
				Stream stream = client.GetStream();
				StubResponse response;
				StubRequest request = null;
				try
				{
					request = StubRequest.Read(stream, (IPEndPoint)client.Client.LocalEndPoint);
				}
				catch (FormatException ex)
				{
					Write(stream, StubResponse.Text(400, "text/plain", ex.Message));
					return;
				}
				if (request == null)
					return;
				try
				{
					response = Answer(request);
				}
				catch (Exception ex)
				{
					response = StubResponse.Text(500, "text/plain", ex.Message);
				}
				Write(stream, response);
				client.Client.Shutdown(SocketShutdown.Send);
			}
			catch (IOException)
			{
				// The client went away: nothing left to answer.
			}
			catch (SocketException)
			{
			}
			finally
			{
				client.Close();
			}
		}

		/// <summary>
		/// Picks the answer by host and path. The fixed hosts the program names answer only their
		/// own paths; the same paths also answer on the stand-in's own address (a direct call).
		/// The Url setting's pages (messages, banners, Finder) and the update center answer on any host.
		/// </summary>
		private StubResponse Answer(StubRequest request)
		{
			string path = request.Path;
			if (IsFor(request, LIVE_HOST) && path.EndsWith("/LiveMibeTo.asmx", StringComparison.OrdinalIgnoreCase))
				return m_live.Answer(request);
			if (IsFor(request, LIVE_HOST) && path.StartsWith("/wslive/services/", StringComparison.OrdinalIgnoreCase))
				return m_live.ServiceFile(path.Substring("/wslive/services/".Length));
			if (IsFor(request, LIVE_HOST) && path.Equals("/__ocbugreport.aspx", StringComparison.OrdinalIgnoreCase))
				return StoreBugReport(request);
			if (IsFor(request, GWS_HOST) && path.Equals("/mibeTo/registration.asp", StringComparison.OrdinalIgnoreCase))
				return m_stocks.Register(request);
			if (IsFor(request, VINOXML_HOST) && path.Equals("/partners/activation.asp", StringComparison.OrdinalIgnoreCase))
				return m_stocks.Activate(request);
			if (IsFor(request, VINOXML_HOST) && path.Equals("/partners/winequery.asp", StringComparison.OrdinalIgnoreCase))
				return m_stocks.Query(request);
			if (path.StartsWith("/gws/pictures/", StringComparison.OrdinalIgnoreCase))
				return m_stocks.Picture(path.Substring("/gws/pictures/".Length));
			if (path.Equals("/update/manifest.xml", StringComparison.OrdinalIgnoreCase))
				return m_updates.Manifest(request);
			if (path.StartsWith("/update/", StringComparison.OrdinalIgnoreCase))
				return m_updates.File(path.Substring("/update/".Length));

			string name = path.TrimStart('/');
			if (name.Equals("Finder.aspx", StringComparison.OrdinalIgnoreCase))
			{
				NameValueCollection query = request.Query;
				return StubResponse.Text(200, "text/xml; charset=utf-8", Find(query["Search"], query["Year"]));
			}
			// The data folder's own files, not its subfolders (the services' tables live there).
			string file = Path.Combine(m_dataDirectory, name);
			if (name.Length == 0 || name.IndexOfAny(new char[] { '/', '\\' }) >= 0 || !File.Exists(file))
				return StubResponse.Text(404, "text/plain", "Not found: " + request.Url);
			string type = file.EndsWith(".xml", StringComparison.OrdinalIgnoreCase) ? "text/xml" : "application/octet-stream";
			return new StubResponse(200, type, File.ReadAllBytes(file));
		}

		/// <summary>
		/// A request is for a fixed host when it names that host, or the stand-in itself.
		/// </summary>
		private static bool IsFor(StubRequest request, string host)
		{
			return request.Url.IsLoopback || request.Url.Host.Equals(host, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Keeps a posted bug report (the form field "bug", URL-encoded) as a file of the data
		/// folder's bugreports/; a post without it is refused.
		/// </summary>
		private StubResponse StoreBugReport(StubRequest request)
		{
			string report = request.Form["bug"];
			if (request.Method != "POST" || string.IsNullOrEmpty(report))
				return StubResponse.Text(400, "text/plain", "No bug report.");
			string folder = Path.Combine(m_dataDirectory, "bugreports");
			Directory.CreateDirectory(folder);
			string file = Path.Combine(folder, DateTime.Now.ToString("yyyyMMdd-HHmmss") + "-" + Interlocked.Increment(ref m_reports) + ".log");
			File.WriteAllText(file, report, new UTF8Encoding(false));
			return StubResponse.Text(200, "text/plain", "Report stored.");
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

		private static void Write(Stream stream, StubResponse response)
		{
			string head = "HTTP/1.1 " + response.Status + " " + HttpWorkerRequest.GetStatusDescription(response.Status) + "\r\n"
				+ "Content-Type: " + response.ContentType + "\r\n"
				+ "Content-Length: " + response.Body.Length + "\r\n"
				+ "Connection: close\r\n\r\n";
			byte[] bytes = Encoding.ASCII.GetBytes(head);
			stream.Write(bytes, 0, bytes.Length);
			stream.Write(response.Body, 0, response.Body.Length);
			stream.Flush();
		}
	}

	/// <summary>
	/// One HTTP request as received. Its Url is absolute either way: a request sent through a proxy
	/// names the whole URL on its request line, a direct one names the path and the Host header
	/// the server.
	/// </summary>
	internal sealed class StubRequest
	{
		private const int MAX_HEAD = 65536;

		public string Method;
		public Uri Url;
		public readonly NameValueCollection Headers = new NameValueCollection(StringComparer.OrdinalIgnoreCase);
		public byte[] Body = new byte[0];
		/// <summary>The address the stand-in answers on ("127.0.0.1:port"), for the URLs it hands out.</summary>
		public string LocalAddress;

		public string Path
		{
			get { return Uri.UnescapeDataString(Url.AbsolutePath); }
		}

		public NameValueCollection Query
		{
			get { return HttpUtility.ParseQueryString(Url.Query); }
		}

		/// <summary>The body as an application/x-www-form-urlencoded form (UTF-8).</summary>
		public NameValueCollection Form
		{
			get { return HttpUtility.ParseQueryString(BodyText); }
		}

		public string BodyText
		{
			get { return Encoding.UTF8.GetString(Body); }
		}

		/// <summary>
		/// Reads the request line, the headers and a Content-Length body (answering an
		/// "Expect: 100-continue" first); null when the connection closes before a request.
		/// </summary>
		public static StubRequest Read(Stream stream, IPEndPoint local)
		{
			string head = ReadHead(stream);
			if (head == null)
				return null;
			string[] lines = head.Split(new string[] { "\r\n" }, StringSplitOptions.None);
			string[] parts = lines[0].Split(' ');
			if (parts.Length != 3 || !parts[2].StartsWith("HTTP/"))
				throw new FormatException("Bad request line: " + lines[0]);

			StubRequest request = new StubRequest();
			request.Method = parts[0];
			request.LocalAddress = local.ToString();
			for (int i = 1; i < lines.Length; i++)
			{
				int colon = lines[i].IndexOf(':');
				if (colon > 0)
					request.Headers[lines[i].Substring(0, colon).Trim()] = lines[i].Substring(colon + 1).Trim();
			}
			string target = parts[1];
			string host = request.Headers["Host"] != null ? request.Headers["Host"] : request.LocalAddress;
			if (!Uri.TryCreate(target.StartsWith("/") ? "http://" + host + target : target, UriKind.Absolute, out request.Url)
				|| request.Url.Scheme != Uri.UriSchemeHttp)
				throw new FormatException("Bad request target: " + target);

			int length = 0;
			if (request.Headers["Content-Length"] != null && (!int.TryParse(request.Headers["Content-Length"], out length) || length < 0))
				throw new FormatException("Bad Content-Length.");
			if (length > 0 && "100-continue".Equals(request.Headers["Expect"], StringComparison.OrdinalIgnoreCase))
			{
				byte[] go = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
				stream.Write(go, 0, go.Length);
			}
			request.Body = new byte[length];
			for (int read = 0; read < length; )
			{
				int count = stream.Read(request.Body, read, length - read);
				if (count == 0)
					throw new IOException("Body cut short.");
				read += count;
			}
			return request;
		}

		/// <summary>
		/// The bytes up to the empty line that ends the headers, read one by one so that the body
		/// stays in the stream.
		/// </summary>
		private static string ReadHead(Stream stream)
		{
			StringBuilder head = new StringBuilder();
			while (true)
			{
				int b = stream.ReadByte();
				if (b < 0)
				{
					if (head.Length == 0)
						return null;
					throw new IOException("Headers cut short.");
				}
				if (head.Length >= MAX_HEAD)
					throw new FormatException("Headers too long.");
				head.Append((char)b);
				if (b == '\n' && head.Length >= 4 && head.ToString(head.Length - 4, 4) == "\r\n\r\n")
					return head.ToString(0, head.Length - 4);
			}
		}
	}

	internal sealed class StubResponse
	{
		public readonly int Status;
		public readonly string ContentType;
		public readonly byte[] Body;

		public StubResponse(int status, string contentType, byte[] body)
		{
			Status = status;
			ContentType = contentType;
			Body = body;
		}

		public static StubResponse Text(int status, string contentType, string text)
		{
			return new StubResponse(status, contentType, Encoding.UTF8.GetBytes(text));
		}
	}
}
