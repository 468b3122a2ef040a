using System;
using System.Collections;

namespace MibeTo.Application.Charting
{
	/// <summary>
	/// Implémente une liste d'entêtes
	/// </summary>
	public class ChartHeaderCollection
	{
		/// <summary>
		/// Stores ChartHeader objects only, built by Add; duplicate names are kept as separate
		/// entries.
		/// </summary>
		private ArrayList m_list = new ArrayList();

		/// <summary>
		/// Constructeur
		/// </summary>
		public ChartHeaderCollection()
		{}

		/// <summary>
		/// Retourne le nombre d'entrées dans la liste
		/// </summary>
		/// <value>Le nombre d'entrées dans la liste</value>
		public int Count
		{
			get { return m_list.Count; }
		}

		/// <summary>
		/// Ajoute une entrée à la liste
		/// </summary>
		/// <param name="name">Le nom de l'entrée à ajouter</param>
		/// <exception cref="ArgumentNullException">Le paramètre Name est une référence nulle</exception>
		public void Add(string name)
		{
			if(name == null)
			{
				throw new ArgumentNullException("name");
			}

			// The header is stamped with this collection as its owner at creation time.
			ChartHeader c = new ChartHeader(name, this);
			m_list.Add(c);
		}

		/// <summary>
		/// Retourne l'entrée à l'index donné
		/// </summary>
		/// <value>L'entrée à l'index donné</value>
		/// <remarks>index doit être compris entre 0 et la valeur retournée par la propriété Count</remarks>
		/// <exception cref="ArgumentOutOfRangeException">index n'est pas dans les limites adéquates: soit strictement inférieur à 0, soit supérieur ou égal à la valeur retournée par la propriété Count</exception>
		public ChartHeader this[int index]
		{
			get
			{
				// Accepts 0 to Count minus one; anything else, including any index on an empty
				// list, throws.
				if(index > -1 && index < m_list.Count)
				{
					return (ChartHeader)m_list[index];
				}

				throw new ArgumentOutOfRangeException("index");
			}
		}
	}
}
