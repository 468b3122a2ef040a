using System;

namespace MibeTo.Application.Charting
{
	/// <summary>
	/// Implémente un graphique
	/// </summary>
	public class Chart
	{
		/// <summary>
		/// Bar is the default only for the field; the constructor always overwrites it with the
		/// caller's type.
		/// </summary>
		private ChartType m_chartType = ChartType.Bar;
		private ChartHeaderCollection m_headers = null;
		private ChartData m_data = null;
		private string m_name = null;

		/// <summary>
		/// Constructeur
		/// </summary>
		/// <param name="name">Nom du graphique</param>
		/// <param name="chartType">Type du graphique</param>
		/// <exception cref="ArgumentNullException">Le paramètre Name est une référence nulle</exception>
		public Chart(string name, ChartType chartType)
		{
			// Name is the only required argument; an empty string is accepted.
			if(name == null)
			{
				throw new ArgumentNullException("name");
			}

			m_name = name;
			m_chartType = chartType;
		}

		/// <summary>
		/// Retourne le type du graphique
		/// </summary>
		/// <value>Le type du graphique</value>
		public ChartType ChartType
		{
			get { return m_chartType; }
		}

		/// <summary>
		/// Retourne la liste d'entêtes nécessaire à l'utilisation du graphique
		/// </summary>
		/// <value>La liste d'entêtes nécessaire à l'utilisation du graphique</value>
		public ChartHeaderCollection Headers
		{
			get
			{
				// Created on first read, so a chart nobody adds headers to never allocates the
				// list, and callers never see null.
				if(m_headers == null)
				{
					m_headers = new ChartHeaderCollection();
				}

				return m_headers;
			}
		}

		/// <summary>
		/// Retourne la liste de données du graphique
		/// </summary>
		/// <value>La liste de données du graphique</value>
		public ChartData Data
		{
			get
			{
				if(m_data == null)
				{
					// Passing this makes every data list point back to its chart; rows added later
					// inherit that same chart as their parent.
					m_data = new ChartData(this);
				}

				return m_data;
			}
		}

		/// <summary>
		/// Retourne le nom du graphique
		/// </summary>
		/// <value>Le nom du graphique</value>
		public string Name
		{
			get { return m_name; }
		}
	}
}
