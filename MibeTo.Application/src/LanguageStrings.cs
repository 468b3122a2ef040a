using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;

namespace MibeTo.Application
{
	/// <summary>
	/// Textes de l'interface par clé. Le français est intégré au programme; une autre langue se lit
	/// dans Languages\&lt;langue&gt;.txt et remplace les textes qu'elle donne. Chaque ligne d'un
	/// fichier de langue est de la forme CLE=texte (UTF-8); les lignes vides et celles qui
	/// commencent par # sont ignorées.
	/// </summary>
	public class LanguageStrings
	{
		private const string FRENCH = "MibeTo.Application.Languages.French.txt";
		private Hashtable m_texts;

		/// <summary>
		/// Constructeur : charge les textes français
		/// </summary>
		public LanguageStrings()
		{
			using(Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(FRENCH))
			{
				m_texts = Read(stream);
			}
		}

		/// <summary>
		/// Charge un fichier de langue par-dessus les textes français
		/// </summary>
		/// <param name="fileName">Chemin du fichier Languages\&lt;langue&gt;.txt</param>
		public void Load(string fileName)
		{
			using(Stream stream = File.OpenRead(fileName))
			{
				foreach(DictionaryEntry entry in Read(stream))
					m_texts[entry.Key] = entry.Value;
			}
		}

		/// <summary>
		/// Texte d'une clé; une clé inconnue est rendue telle quelle
		/// </summary>
		public string GetString(string key)
		{
			string text = (string)m_texts[key];
			return text != null ? text : key;
		}

		/// <summary>
		/// Lit les lignes CLE=texte d'un fichier de langue
		/// </summary>
		/// <param name="stream">Contenu du fichier, en UTF-8</param>
		/// <returns>Les textes par clé</returns>
		public static Hashtable Read(Stream stream)
		{
			Hashtable texts = new Hashtable();
			StreamReader reader = new StreamReader(stream, Encoding.UTF8);
			string line;
			while((line = reader.ReadLine()) != null)
			{
				int index = line.IndexOf('=');
				if(line.Length == 0 || line[0] == '#' || index < 1)
					continue;

				texts[line.Substring(0, index).Trim()] = line.Substring(index + 1);
			}
			return texts;
		}
	}
}
