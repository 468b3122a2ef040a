using System;

namespace MibeTo.Application.Charting
{
	/// <summary>
	/// Implémente une entrée de graphique
	/// </summary>
	public sealed class ChartItem
	{
		private ChartItemCollection m_parent = null;
		private float m_value = 0;

		/// <summary>
		/// Only created internally with a known owning row; the parent cannot be changed later.
		/// </summary>
		internal ChartItem(float value, ChartItemCollection parent)
		{
			if(parent == null)
			{
				throw new ArgumentNullException("parent");
			}

			m_parent = parent;
			// Negative input is stored as its magnitude, so -3.5 becomes 3.5 and Value is never
			// negative.
			m_value = Math.Abs(value);
		}

		/// <summary>
		/// Retourne la liste d'entrées de graphique propriétaire
		/// </summary>
		/// <value>La liste d'entrées de graphique propriétaire</value>
		public ChartItemCollection Parent
		{
			get { return m_parent; }
		}

		/// <summary>
		/// Retourne la valeur de l'entrée de graphique
		/// </summary>
		/// <value>La valeur de l'entrée de graphique</value>
		public float Value
		{
			get { return m_value; }
		}
	}
}
