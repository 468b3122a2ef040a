using System;
using System.Collections;
using System.Drawing;

namespace MibeTo.Application.Charting
{
	/// <summary>
	/// Implémente une série de valeurs d'un graphique : un nom, une couleur et ses valeurs
	/// </summary>
	public class ChartItemCollection
	{
		/// <summary>
		/// Holds ChartItem objects only; Add is the single way in.
		/// </summary>
		private ArrayList m_list = new ArrayList();
		private string m_name = null;
		private Color m_color = Color.Empty;

		/// <summary>
		/// Set by ChartData.Add when the row is added to a chart.
		/// </summary>
		internal Chart m_parent = null;

		/// <summary>
		/// Constructeur
		/// </summary>
		/// <param name="name">Nom de la série</param>
		/// <param name="color">Couleur de la série</param>
		/// <exception cref="ArgumentNullException">Le paramètre name est une référence nulle</exception>
		public ChartItemCollection(string name, Color color)
		{
			if(name == null)
			{
				throw new ArgumentNullException("name");
			}

			m_name = name;
			m_color = color;
		}

		/// <summary>
		/// Retourne le graphique propriétaire, null tant que la série n'est pas ajoutée
		/// </summary>
		public Chart Parent
		{
			get { return m_parent; }
		}

		/// <summary>
		/// Retourne le nom de la série
		/// </summary>
		public string Name
		{
			get { return m_name; }
		}

		/// <summary>
		/// Retourne la couleur de la série
		/// </summary>
		public Color Color
		{
			get { return m_color; }
		}

		/// <summary>
		/// Retourne le nombre de valeurs
		/// </summary>
		public int Count
		{
			get { return m_list.Count; }
		}

		/// <summary>
		/// Ajoute une valeur à la série; une valeur négative est gardée en valeur absolue
		/// </summary>
		/// <param name="value">La valeur à ajouter</param>
		public void Add(float value)
		{
			m_list.Add(new ChartItem(value, this));
		}

		/// <summary>
		/// Retourne la valeur à l'index donné
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">index n'est pas compris entre 0 et Count - 1</exception>
		public ChartItem this[int index]
		{
			get
			{
				if(index > -1 && index < m_list.Count)
				{
					return (ChartItem)m_list[index];
				}

				throw new ArgumentOutOfRangeException("index");
			}
		}
	}
}
