using System;

namespace MibeTo.Application.Charting
{
	/// <summary>
	/// Implémente une entête de graphique
	/// </summary>
	public class ChartHeader
	{
		private ChartHeaderCollection m_parent = null;
		private string m_name = null;

		/// <summary>
		/// Internal so headers are only made through ChartHeaderCollection.Add, which always passes
		/// itself as parent.
		/// </summary>
		internal ChartHeader(string name, ChartHeaderCollection parent)
		{
			if(name == null)
			{
				throw new ArgumentNullException("name");
			}

			if(parent == null)
			{
				throw new ArgumentNullException("parent");
			}

			m_parent = parent;
			m_name = name;
		}

		/// <summary>
		/// Retourne la liste d'entêtes propriétaire
		/// </summary>
		/// <value>La liste d'entêtes propriétaire</value>
		public ChartHeaderCollection Parent
		{
			get { return m_parent; }
		}

		/// <summary>
		/// Retourne le nom de l'entête
		/// </summary>
		/// <value>Le nom de l'entête</value>
		public string Name
		{
			get { return m_name; }
		}
	}
}
