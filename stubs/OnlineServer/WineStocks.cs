// Stand-in for Global Wine Stocks, the wine stock service of GWSWrapper: account creation
// (registration.asp), activation (activation.asp) and the wine query (winequery.asp), answered in
// the service's "key=value" lines, and the label pictures of the wines. The accounts are those of
// gws/accounts.xml, with the ones created here kept in memory; the query searches gws/stock.xml
// and answers in VinoXML, the pictures come from gws/pictures/.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace MibeTo.Stubs
{
	internal sealed class WineStocks
	{
		private const string VINO_NS = "http://www.vinoxml.org/XMLschema";

		// Response codes (the status line of activation and query).
		private const int SUCCESS = 0;
		private const int REQUIRED_FIELD = 1;
		private const int INVALID_XML = 3;
		private const int INVALID_XML_QUERY = 4;
		private const int INVALID_EMAIL = 10;
		private const int INVALID_PASSWORD = 11;
		private const int INVALID_GWS_KEY = 15;
		private const int GWS_KEY_NOT_FOUND = 16;
		private const int AVAILABLE_WINE_RESULT = 21;
		private const int AVAILABLE_WINE_BATCH_RESULT = 22;
		private const int EMPTY_RESULT = 23;

		// A year of 0, or the 9999 the program sends for a year it could not read, means any year.
		private const int ANY_YEAR = 9999;

		private readonly string m_directory;
		private readonly object m_lock = new object();
		private XmlDocument m_accounts;

		public WineStocks(string directory)
		{
			m_directory = directory;
		}

		/// <summary>
		/// Creates an account: "01" for an address that is not one, "11" for an address already
		/// registered, else "10" followed by the password the service gives the account (the program
		/// sends a placeholder), with which the account is then activated.
		/// </summary>
		public StubResponse Register(StubRequest request)
		{
			NameValueCollection form = request.Form;
			string email = (form["email"] ?? string.Empty).Trim();
			lock (m_lock)
			{
				Load();
				if (!IsEmail(email))
					return Plain("01");
				if (AccountOf("Email", email) != null)
					return Plain("11");
				string password = NewSecret(4);
				XmlElement account = m_accounts.CreateElement("Account");
				account.SetAttribute("Email", email);
				account.SetAttribute("Password", password);
				account.SetAttribute("FirstName", form["firstname"] ?? string.Empty);
				account.SetAttribute("LastName", form["lastname"] ?? string.Empty);
				account.SetAttribute("Language", form["language"] ?? string.Empty);
				m_accounts.DocumentElement.AppendChild(account);
				return Plain("10" + password);
			}
		}

		/// <summary>
		/// Activates an account: the software fields, the address and the password are required;
		/// an unknown address or a wrong password is refused; else the account's key (given at its
		/// first activation) comes back.
		/// </summary>
		public StubResponse Activate(StubRequest request)
		{
			NameValueCollection form = request.Form;
			if (Missing(form, "softwarename", "softwareid", "softwareversion", "email", "password"))
				return Status(REQUIRED_FIELD, "Champ obligatoire manquant.", null);
			lock (m_lock)
			{
				Load();
				XmlElement account = AccountOf("Email", form["email"].Trim());
				if (account == null)
					return Status(INVALID_EMAIL, "Adresse inconnue.", null);
				if (account.GetAttribute("Password") != form["password"])
					return Status(INVALID_PASSWORD, "Mot de passe incorrect.", null);
				if (account.GetAttribute("Key").Length == 0)
					account.SetAttribute("Key", NewSecret(16));
				return Status(SUCCESS, null, "gwskey=" + account.GetAttribute("Key"));
			}
		}

		/// <summary>
		/// Answers a wine query: the key of an activated account, and a VinoXML query whose item
		/// names the wine (every word of the name, any case and accents) or its GWS reference, the
		/// year and the currency; the continent field narrows it. One wine comes back as a wine
		/// document, several as a wineBatch, none as an empty result.
		/// </summary>
		public StubResponse Query(StubRequest request)
		{
			NameValueCollection form = request.Form;
			string key = form["gwskey"];
			if (key == null || key.Trim().Length == 0)
				return Status(GWS_KEY_NOT_FOUND, "Clé GWS absente.", null);
			lock (m_lock)
			{
				Load();
				if (AccountOf("Key", key.Trim()) == null)
					return Status(INVALID_GWS_KEY, "Clé GWS inconnue.", null);
			}
			if (Missing(form, "softwarename", "softwareid", "softwareversion", "vinoxml"))
				return Status(REQUIRED_FIELD, "Champ obligatoire manquant.", null);

			XmlDocument query = new XmlDocument();
			try
			{
				query.LoadXml(form["vinoxml"]);
			}
			catch (XmlException ex)
			{
				return Status(INVALID_XML, ex.Message, null);
			}
			XmlNamespaceManager ns = new XmlNamespaceManager(query.NameTable);
			ns.AddNamespace("vino", VINO_NS);
			XmlNode item = query.SelectSingleNode("/vino:query/vino:queryitem", ns);
			XmlNode name = item == null ? null : item.SelectSingleNode("vino:name", ns);
			XmlNode reference = item == null ? null : item.SelectSingleNode("vino:vintage/vino:bottle/vino:refcode[@source='gws']", ns);
			XmlNode yearNode = item == null ? null : item.SelectSingleNode("vino:vintage/vino:year", ns);
			XmlNode currencyNode = item == null ? null : item.SelectSingleNode("vino:vintage/vino:bottle/vino:price/vino:currencycode", ns);
			int year = 0;
			if (name == null || (yearNode != null && !int.TryParse(yearNode.InnerText, out year)))
				return Status(INVALID_XML_QUERY, "Requête sans vin.", null);
			int continent = 0;
			if (form["continent"] != null && !int.TryParse(form["continent"], out continent))
				return Status(INVALID_XML_QUERY, "Continent illisible.", null);

			XmlDocument stock = new XmlDocument();
			stock.Load(Path.Combine(m_directory, "stock.xml"));
			string currency = currencyNode == null ? "EUR" : currencyNode.InnerText.Trim();
			decimal rate = 1m;
			if (currency != "EUR" && !decimal.TryParse(stock.DocumentElement.GetAttribute(currency), NumberStyles.Number, CultureInfo.InvariantCulture, out rate))
				return Status(INVALID_XML_QUERY, "Devise inconnue : " + currency, null);

			List<XmlElement> wines = new List<XmlElement>();
			foreach (XmlElement wine in stock.DocumentElement.SelectNodes("Wine"))
			{
				bool matches = reference != null
					? wine.GetAttribute("Id") == reference.InnerText.Trim()
					: HasEveryWord(wine.GetAttribute("Name"), name.InnerText);
				matches &= year == 0 || year == ANY_YEAR || wine.GetAttribute("Year") == year.ToString();
				matches &= continent == 0 || wine.GetAttribute("Continent") == continent.ToString();
				if (matches)
					wines.Add(wine);
			}
			if (wines.Count == 0)
				return Status(EMPTY_RESULT, null, null);

			StringBuilder sb = new StringBuilder();
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.OmitXmlDeclaration = true;
			XmlWriter writer = XmlWriter.Create(sb, settings);
			if (wines.Count > 1)
				writer.WriteStartElement("wineBatch", VINO_NS);
			foreach (XmlElement wine in wines)
				WriteWine(writer, wines.Count > 1 ? "batchitem" : "wine", wine, currency, rate, request.LocalAddress);
			if (wines.Count > 1)
				writer.WriteEndElement();
			writer.Close();
			return Status(wines.Count > 1 ? AVAILABLE_WINE_BATCH_RESULT : AVAILABLE_WINE_RESULT, null, "vinoxml=" + sb);
		}

		/// <summary>A label picture of the stock (gws/pictures/).</summary>
		public StubResponse Picture(string name)
		{
			string file = Path.Combine(Path.Combine(m_directory, "pictures"), name);
			if (name.Length == 0 || name.IndexOfAny(new char[] { '/', '\\' }) >= 0 || !File.Exists(file))
				return StubResponse.Text(404, "text/plain", "No such picture: " + name);
			return new StubResponse(200, name.EndsWith(".png", StringComparison.OrdinalIgnoreCase) ? "image/png" : "image/jpeg", File.ReadAllBytes(file));
		}

		/// <summary>
		/// One wine of the stock in VinoXML, on one line (the program reads the answer line by
		/// line), its price turned into the asked currency.
		/// </summary>
		private static void WriteWine(XmlWriter writer, string element, XmlElement wine, string currency, decimal rate, string localAddress)
		{
			writer.WriteStartElement(element, VINO_NS);
			Write(writer, "name", wine.GetAttribute("Name"));
			writer.WriteStartElement("winetype", VINO_NS);
			Write(writer, "winetype", wine.GetAttribute("Type"));
			writer.WriteEndElement();
			writer.WriteStartElement("origin", VINO_NS);
			writer.WriteStartElement("country", VINO_NS);
			Write(writer, "name", wine.GetAttribute("Country"));
			writer.WriteEndElement();
			Write(writer, "geographicregion", wine.GetAttribute("Region"));
			Write(writer, "wineregion", wine.GetAttribute("Appellation"));
			writer.WriteEndElement();
			writer.WriteStartElement("producer", VINO_NS);
			Write(writer, "name", wine.GetAttribute("Producer"));
			writer.WriteStartElement("address", VINO_NS);
			Write(writer, "street1", wine.GetAttribute("Street"));
			Write(writer, "postalcode", wine.GetAttribute("PostalCode"));
			Write(writer, "city", wine.GetAttribute("City"));
			writer.WriteEndElement();
			writer.WriteStartElement("communication", VINO_NS);
			Write(writer, "telephone", wine.GetAttribute("Phone"));
			Write(writer, "faxsimile", wine.GetAttribute("Fax"));
			Write(writer, "email", wine.GetAttribute("Email"));
			Write(writer, "website", wine.GetAttribute("WebSite"));
			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.WriteStartElement("vintage", VINO_NS);
			Write(writer, "year", wine.GetAttribute("Year"));
			writer.WriteStartElement("bottle", VINO_NS);
			Write(writer, "size", "750ml");
			writer.WriteStartElement("price", VINO_NS);
			Write(writer, "pricetype", "marketValue");
			Write(writer, "currencycode", currency);
			decimal price = decimal.Parse(wine.GetAttribute("Price"), CultureInfo.InvariantCulture) * rate;
			Write(writer, "pricevalue", price.ToString("0.00", CultureInfo.InvariantCulture));
			writer.WriteEndElement();
			writer.WriteStartElement("refcode", VINO_NS);
			writer.WriteAttributeString("source", "gws");
			writer.WriteString(wine.GetAttribute("Id"));
			writer.WriteEndElement();
			writer.WriteEndElement();
			if (wine.GetAttribute("Picture").Length > 0)
			{
				writer.WriteStartElement("bottlelabel", VINO_NS);
				Write(writer, "imageurl", "http://" + localAddress + "/gws/pictures/" + Uri.EscapeDataString(wine.GetAttribute("Picture")));
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		private static void Write(XmlWriter writer, string name, string value)
		{
			if (value.Length > 0)
				writer.WriteElementString(name, VINO_NS, value);
		}

		private static bool HasEveryWord(string text, string words)
		{
			CompareInfo compare = CultureInfo.InvariantCulture.CompareInfo;
			string[] parts = words.Split(new char[] { ' ', '\t', '-', '\'' }, StringSplitOptions.RemoveEmptyEntries);
			foreach (string word in parts)
			{
				if (compare.IndexOf(text, word, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace) < 0)
					return false;
			}
			return parts.Length > 0;
		}

		private static bool Missing(NameValueCollection form, params string[] names)
		{
			foreach (string name in names)
			{
				if (form[name] == null || form[name].Trim().Length == 0)
					return true;
			}
			return false;
		}

		private static bool IsEmail(string email)
		{
			int at = email.IndexOf('@');
			return at > 0 && at == email.LastIndexOf('@') && email.IndexOf('.', at) > at + 1
				&& !email.EndsWith(".") && email.IndexOfAny(new char[] { ' ', ',', ';' }) < 0;
		}

		private XmlElement AccountOf(string attribute, string value)
		{
			foreach (XmlElement account in m_accounts.DocumentElement.SelectNodes("Account"))
			{
				if (account.GetAttribute(attribute).Equals(value, StringComparison.OrdinalIgnoreCase))
					return account;
			}
			return null;
		}

		private void Load()
		{
			if (m_accounts != null)
				return;
			m_accounts = new XmlDocument();
			m_accounts.Load(Path.Combine(m_directory, "accounts.xml"));
		}

		/// <summary>A random password or key: so many bytes, in hexadecimal.</summary>
		private static string NewSecret(int bytes)
		{
			byte[] random = new byte[bytes];
			using (RandomNumberGenerator generator = RandomNumberGenerator.Create())
				generator.GetBytes(random);
			return BitConverter.ToString(random).Replace("-", string.Empty);
		}

		/// <summary>The answer lines: status=NN, error= when there is one, and one more line.</summary>
		private static StubResponse Status(int status, string error, string line)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("status=").Append(status.ToString("00")).Append("\r\n");
			if (error != null)
				sb.Append("error=").Append(error.Replace('\r', ' ').Replace('\n', ' ')).Append("\r\n");
			if (line != null)
				sb.Append(line).Append("\r\n");
			return Plain(sb.ToString());
		}

		private static StubResponse Plain(string text)
		{
			return StubResponse.Text(200, "text/plain; charset=utf-8", text);
		}
	}
}
