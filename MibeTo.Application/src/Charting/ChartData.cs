using System;
using System.Collections;

namespace MibeTo.Application.Charting
{
	/// <summary>
	/// Implémente une liste de données de graphique
	/// </summary>
	public class ChartData
	{
		/// <summary>
		/// Holds ChartItemCollection rows only; Add is the single way in, so the cast in the
		/// indexer always succeeds.
		/// </summary>
		private ArrayList m_list = new ArrayList();
		private Chart m_parent = null;

		internal ChartData(Chart parent)
		{
			// Only Chart.Data creates this list, always passing itself.
			if(parent == null)
			{
				throw new ArgumentNullException("parent");
			}

			m_parent = parent;
		}

		/// <summary>
		/// Retourne le graphique propriétaire
		/// </summary>
		/// <value>Le graphique propriétaire</value>
		public Chart Parent
		{
			get { return m_parent; }
		}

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
		/// <param name="value">La liste d'objets formant l'entre à ajouter</param>
		/// <exception cref="ArgumentNullException">Le paramètre value est une référence nulle</exception>
		public void Add(ChartItemCollection value)
		{
			if(value == null)
			{
				throw new ArgumentNullException("value");
			}

			// Re-parenting on add ties the row to this chart; adding the same row to another
			// chart's data moves its parent there.
			value.m_parent = Parent;
			m_list.Add(value);
		}

		/// <summary>
		/// Retourne l'entrée à l'index donné
		/// </summary>
		/// <value>L'entrée à l'index donné</value>
		/// <remarks>index doit être compris entre 0 et la valeur retournée par la propriété Count</remarks>
		/// <exception cref="ArgumentOutOfRangeException">index n'est pas dans les limites adéquates: soit strictement inférieur à 0, soit supérieur ou égal à la valeur retournée par la propriété Count</exception>
		public ChartItemCollection this[int index]
		{
			get
			{
				// Valid range is 0 to Count minus one; on an empty list every index throws.
				if(index > -1 && index < m_list.Count)
				{
					return (ChartItemCollection)m_list[index];
				}

				throw new ArgumentOutOfRangeException("index");
			}
		}
	}
}
