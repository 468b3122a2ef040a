using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;

namespace MibeTo.Application
{
	/// <summary>
	/// Gère les paramètres de l'application stockés dans un fichier XML
	/// </summary>
	public class ApplicationSettings
	{
		#region Variables internes
		/// <summary>
		/// The file sits next to the executing assembly, so that folder must be writable.
		/// </summary>
		private const string FILE_NAME = "Settings.xml";
		private SectionCollection m_sections;
		#endregion

		/// <summary>
		/// Constructeur
		/// </summary>
		public ApplicationSettings()
		{
			EnsureFileExist();
			Load();
		}

		/// <summary>
		/// Chemin complet du fichier de paramètres
		/// </summary>
		private string SettingsFilePath
		{
			get
			{
				// Load and EnsureFileExist must run in this order: the file is created empty
				// before it is read.
				return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + FILE_NAME;
			}
		}

		/// <summary>
		/// Sauvegarde les paramètres dans le fichier
		/// </summary>
		public void Save()
		{
			XmlTextWriter writer = null;

			try
			{
				// Encoding.Default is the machine's ANSI code page, so values saved on one machine
				// may read differently on another with another code page.
				writer = new XmlTextWriter(SettingsFilePath, Encoding.Default);
				writer.Formatting = Formatting.Indented;

				writer.WriteStartDocument();
				writer.WriteStartElement("ApplicationSettings");

				// Ecriture de chaque section
				for(int i=0; i<m_sections.Count; i++)
				{
					Section section = m_sections[i];

					writer.WriteStartElement("Section");
					writer.WriteAttributeString("Name", section.Name);

					// Ecriture des propriétés de la section
					IDictionaryEnumerator enumerator = section.GetEnumerator();
					while(enumerator.MoveNext())
					{
						writer.WriteStartElement("Property");
						writer.WriteAttributeString("Key", enumerator.Key.ToString());
						// A null value (a Property read without its Value) is written empty.
						writer.WriteAttributeString("Value", Convert.ToString(enumerator.Value));
						writer.WriteEndElement();
					}

					writer.WriteEndElement();
				}

				writer.WriteEndElement();
				writer.WriteEndDocument();
			}
			catch(Exception ex)
			{
				// Save errors are only written to the console; the caller is never told that
				// saving failed.
				Console.WriteLine(ex.ToString());
			}
			finally
			{
				if(writer!=null)
					writer.Close();
			}
		}

		/// <summary>
		/// Récupère une section par son nom
		/// </summary>
		/// <param name="name">Nom de la section</param>
		/// <returns>Instance de la section</returns>
		public Section Get(string name)
		{
			return m_sections[name];
		}

		/// <summary>
		/// Récupère ou crée une section par son nom
		/// </summary>
		public Section this[string name]
		{
			get
			{
				// The indexer never returns null: a missing section is created on first access.
				return CreateOrOpen(name);
			}
		}

		/// <summary>
		/// Ouvre une section existante ou la crée
		/// </summary>
		/// <param name="name">Nom de la section</param>
		/// <returns>Instance de la section</returns>
		public Section CreateOrOpen(string name)
		{
			if(m_sections.Contains(name))
				return Get(name);

			return m_sections.Create(name);
		}

		/// <summary>
		/// Détecte si une section existe
		/// </summary>
		/// <param name="name">Nom de la section</param>
		/// <returns>True si la section existe</returns>
		public bool Contains(string name)
		{
			return m_sections.Contains(name);
		}

		/// <summary>
		/// Supprime une section
		/// </summary>
		/// <param name="name">Nom de la section</param>
		public void Remove(string name)
		{
			if(Contains(name))
				m_sections.Remove(name);
		}

		/// <summary>
		/// Recharge les paramètres depuis le fichier
		/// </summary>
		public void ForceToRefresh()
		{
			Load();
		}

		/// <summary>
		/// Charge les paramètres depuis le fichier
		/// </summary>
		private void Load()
		{
			// The collection is replaced before reading, so a reload drops sections that were
			// added in memory but not saved.
			m_sections = new SectionCollection();

			Section section		= null;
			XmlTextReader reader	= null;

			try
			{
				reader = new XmlTextReader(SettingsFilePath);
				reader.DtdProcessing = DtdProcessing.Ignore;
				reader.WhitespaceHandling = WhitespaceHandling.None;

				// This is a flat scan: a Property belongs to the last Section met, and Property
				// elements before any Section are ignored.
				while(reader.Read())
				{
					if(reader.NodeType == XmlNodeType.Element)
					{
						if(reader.Name == "Section")
						{
							section = m_sections.Create(reader.GetAttribute("Name"));
						}
						else if(reader.Name == "Property" && section!=null)
						{
							section.Set(reader.GetAttribute("Key"), reader.GetAttribute("Value"));
						}
					}
				}
			}
			catch(Exception ex)
			{
				// A broken file leaves only the sections read before the error.
				Console.WriteLine(ex.ToString());
			}
			finally
			{
				if(reader!=null)
					reader.Close();
			}
		}

		/// <summary>
		/// Crée le fichier de paramètres s'il n'existe pas
		/// </summary>
		private void EnsureFileExist()
		{
			if(!File.Exists(SettingsFilePath))
			{
				// Passing null writes UTF-8, while Save writes Encoding.Default; the file holds
				// only the root element then, so this difference is harmless.
				XmlTextWriter writer = new XmlTextWriter(SettingsFilePath, null);
				writer.WriteStartDocument(true);
				writer.WriteStartElement("ApplicationSettings");
				writer.WriteEndElement();
				writer.WriteEndDocument();
				writer.Flush();
				writer.Close();
			}
		}

		/// <summary>
		/// Remplace ou ajoute une section
		/// </summary>
		/// <param name="section">Section source</param>
		internal void Set(Section section)
		{
			// Removing the old section first keeps one entry per name when it is replaced.
			if(Contains(section.Name))
				m_sections.Remove(section.Name);

			m_sections.Set(section);
		}
	}
}
