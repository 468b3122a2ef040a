using System;
using System.Collections;

namespace MibeTo.Application
{
	/// <summary>
	/// Sections du fichier de paramètres, dans leur ordre de lecture ou de création
	/// </summary>
	public class SectionCollection : CollectionBase
	{
		/// <summary>
		/// Section par sa position
		/// </summary>
		public Section this[int index]
		{
			get { return (Section)List[index]; }
		}

		/// <summary>
		/// Section par son nom, null si elle n'existe pas
		/// </summary>
		public Section this[string name]
		{
			get
			{
				foreach(Section section in List)
				{
					if(section.Name == name)
						return section;
				}
				return null;
			}
		}

		/// <summary>
		/// Détecte si une section de ce nom existe
		/// </summary>
		public bool Contains(string name)
		{
			return this[name] != null;
		}

		/// <summary>
		/// Crée une section vide et l'ajoute à la collection
		/// </summary>
		/// <param name="name">Nom de la section</param>
		/// <returns>La section créée</returns>
		public Section Create(string name)
		{
			Section section = new Section(name);
			List.Add(section);
			return section;
		}

		/// <summary>
		/// Supprime la section de ce nom
		/// </summary>
		public void Remove(string name)
		{
			Section section = this[name];
			if(section != null)
				List.Remove(section);
		}

		/// <summary>
		/// Ajoute une section existante
		/// </summary>
		public void Set(Section section)
		{
			List.Add(section);
		}
	}
}
