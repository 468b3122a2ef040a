namespace MibeTo.Application.Component
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Entrée des menus de filtres d'une grille. Sous "Ajouter un filtre", elle porte un type de
	/// filtre et la colonne sur laquelle le menu a été ouvert ; sous "Filtres", elle porte un
	/// filtre appliqué, que son clic retire.
	/// </summary>
	public class FilterMenuItem : MenuItem
	{
		private string m_columnName = string.Empty;
		private IFilter m_filter = null;
		private FilterType m_filterType = FilterType.None;

		/// <summary>
		/// Entrée d'un type de filtre ; la colonne est fixée à chaque ouverture du menu.
		/// </summary>
		public FilterMenuItem(string text, FilterType filterType) : base(text)
		{
			m_filterType = filterType;
		}

		/// <summary>
		/// Entrée d'un filtre appliqué, avec sa colonne et son type.
		/// </summary>
		public FilterMenuItem(IFilter filter)
		{
			if (filter == null)
				throw new ArgumentNullException("filter");

			m_filter = filter;
			m_filterType = filter.FilterType;
			m_columnName = filter.Column.ColumnName;
		}

		#region Properties
		public string ColumnName
		{
			get { return m_columnName; }
			set { m_columnName = value; }
		}

		public IFilter Filter
		{
			get { return m_filter; }
		}

		public FilterType FilterType
		{
			get { return m_filterType; }
		}
		#endregion
	}
}
