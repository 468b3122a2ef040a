using System;
using System.Collections;

namespace MibeTo.Application
{
	/// <summary>
	/// Section nommée du fichier de paramètres : une liste de clés et de valeurs texte
	/// </summary>
	public class Section
	{
		private string		m_name;
		private Hashtable	m_properties;

		/// <summary>
		/// Constructeur
		/// </summary>
		/// <param name="name">Nom de la section</param>
		internal Section(string name)
		{
			m_name			= name;
			m_properties	= new Hashtable();
		}

		/// <summary>
		/// Nom de la section
		/// </summary>
		public string Name
		{
			get { return m_name; }
		}

		/// <summary>
		/// Valeur d'une clé; une clé absente se lit comme une chaîne vide
		/// </summary>
		public string this[string key]
		{
			get { return Get(key, string.Empty); }
			set { Set(key, value); }
		}

		/// <summary>
		/// Valeur d'une clé, ou la valeur par défaut si la clé est absente
		/// </summary>
		/// <param name="key">Clé</param>
		/// <param name="defaultValue">Valeur rendue si la clé est absente</param>
		public string Get(string key, string defaultValue)
		{
			if(m_properties.ContainsKey(key))
				return (string)m_properties[key];

			return defaultValue;
		}

		/// <summary>
		/// Ajoute ou remplace la valeur d'une clé
		/// </summary>
		/// <param name="key">Clé</param>
		/// <param name="value">Valeur</param>
		public void Set(string key, string value)
		{
			m_properties[key] = value;
		}

		/// <summary>
		/// Enumère les clés et leurs valeurs
		/// </summary>
		public IDictionaryEnumerator GetEnumerator()
		{
			return m_properties.GetEnumerator();
		}
	}
}
