// Stand-in for the update center's server: the manifest of the updates (update/manifest.xml) and
// the update files (update/<file>). The updates are the files of the updates/ folder that its
// catalogue updates.xml describes (name, type code G/A/S/U, version, date, description and the
// files each one installs); the manifest lists those present, with their size and their URL here.
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace MibeTo.Stubs
{
	internal sealed class UpdateCenter
	{
		private const string CATALOGUE = "updates.xml";

		private readonly string m_directory;

		public UpdateCenter(string directory)
		{
			m_directory = directory;
		}

		/// <summary>
		/// The manifest: one Update element an update file present, with the attributes Name,
		/// Type, Version (four parts), Date (yyyy-MM-dd), Size (bytes), FilePath (its URL) and
		/// Description, and one File element each file it installs (a path under the program's
		/// folder).
		/// </summary>
		public StubResponse Manifest(StubRequest request)
		{
			StringBuilder sb = new StringBuilder();
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.OmitXmlDeclaration = true;
			XmlWriter writer = XmlWriter.Create(sb, settings);
			writer.WriteStartElement("Manifest");
			foreach (XmlElement update in Catalogue().DocumentElement.SelectNodes("Update"))
			{
				FileInfo file = new FileInfo(Path.Combine(m_directory, update.GetAttribute("File")));
				if (!file.Exists)
					continue;
				writer.WriteStartElement("Update");
				writer.WriteAttributeString("Name", update.GetAttribute("Name"));
				writer.WriteAttributeString("Type", update.GetAttribute("Type"));
				writer.WriteAttributeString("Version", update.GetAttribute("Version"));
				writer.WriteAttributeString("Date", update.GetAttribute("Date"));
				writer.WriteAttributeString("Size", file.Length.ToString());
				writer.WriteAttributeString("FilePath", "http://" + request.LocalAddress + "/update/" + Uri.EscapeDataString(file.Name));
				writer.WriteAttributeString("Description", update.GetAttribute("Description"));
				foreach (XmlElement installed in update.SelectNodes("Install"))
					writer.WriteElementString("File", installed.InnerText);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
			writer.Close();
			return StubResponse.Text(200, "text/xml; charset=utf-8", sb.ToString());
		}

		/// <summary>An update file the catalogue lists.</summary>
		public StubResponse File(string name)
		{
			foreach (XmlElement update in Catalogue().DocumentElement.SelectNodes("Update"))
			{
				string file = Path.Combine(m_directory, update.GetAttribute("File"));
				if (update.GetAttribute("File").Equals(name, StringComparison.OrdinalIgnoreCase) && System.IO.File.Exists(file))
					return new StubResponse(200, "application/octet-stream", System.IO.File.ReadAllBytes(file));
			}
			return StubResponse.Text(404, "text/plain", "No such update: " + name);
		}

		private XmlDocument Catalogue()
		{
			XmlDocument catalogue = new XmlDocument();
			catalogue.Load(Path.Combine(m_directory, CATALOGUE));
			return catalogue;
		}
	}
}
