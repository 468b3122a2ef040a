using System;
using System.Data;
using System.Text;

namespace MibeTo.Application
{
	/// <summary>
	/// Modèle d'une grille : une DataTable, ses filtres et ses tris.
	/// Update reporte les filtres valides sur DataSource.DefaultView.RowFilter (chaque IFilter
	/// donne son fragment par ToString, relié au précédent par son Expression) et les tris sur
	/// DefaultView.Sort, puis lève PropertyChanged. Entre BeginUpdate et EndUpdate, Update ne fait
	/// rien : l'appelant relance Update quand ses changements sont faits.
	/// </summary>
	public class TableManager
	{
		#region Variables
		private IApplication m_application = null;
		private DataTable m_dataSource = null;
		private FilterCollection m_filters = null;
		private SortingCollection m_sorts = null;
		/// <summary>
		/// Nombre de BeginUpdate en attente de leur EndUpdate.
		/// </summary>
		private int m_updateCount = 0;
		#endregion

		#region Constructeur
		public TableManager(IApplication application)
		{
			if (application == null)
				throw new ArgumentNullException("application");

			m_application = application;
			m_filters = new FilterCollection();
			m_sorts = new SortingCollection(this);

			// Ajout, retrait ou effacement d'un filtre : la vue est recalculée.
			m_filters.ListChanged += new EventHandler(m_filters_ListChanged);
		}
		#endregion

		#region Propriétés
		public IApplication Application
		{
			get { return m_application; }
		}

		/// <summary>
		/// Table affichée. La remplacer réapplique les filtres et les tris (hors BeginUpdate).
		/// </summary>
		public DataTable DataSource
		{
			get { return m_dataSource; }
			set
			{
				m_dataSource = value;
				Update();
			}
		}

		public FilterCollection Filters
		{
			get { return m_filters; }
		}

		public SortingCollection Sorts
		{
			get { return m_sorts; }
		}
		#endregion

		#region Evènements
		/// <summary>
		/// Levé après chaque Update appliqué : les pages y relisent le résumé des filtres et tris.
		/// </summary>
		public event EventHandler PropertyChanged;

		protected virtual void OnPropertyChanged()
		{
			if (PropertyChanged != null)
				PropertyChanged(this, EventArgs.Empty);
		}
		#endregion

		#region Mise à jour
		/// <summary>
		/// Retient les mises à jour jusqu'au EndUpdate correspondant.
		/// </summary>
		public void BeginUpdate()
		{
			m_updateCount++;
		}

		public void EndUpdate()
		{
			if (m_updateCount > 0)
				m_updateCount--;
		}

		/// <summary>
		/// Applique les filtres et les tris à la vue par défaut de la table.
		/// </summary>
		public void Update()
		{
			if (m_updateCount > 0 || m_dataSource == null)
				return;

			DataView view = m_dataSource.DefaultView;
			view.RowFilter = GetRowFilter();
			view.Sort = m_sorts.GetSortExpression();

			OnPropertyChanged();
		}

		/// <summary>
		/// Expression de filtre de la vue : les filtres invalides (valeur absente ou de mauvais
		/// type, colonne hors de la table) sont ignorés. Le premier filtre retenu ne prend pas
		/// d'opérateur ; chaque suivant est relié par son propre Expression (And / Or).
		/// </summary>
		internal string GetRowFilter()
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < m_filters.Count; i++)
			{
				IFilter filter = m_filters[i];
				if (!filter.IsValid)
					continue;

				if (sb.Length > 0)
					sb.Append(filter.Expression == ExpressionType.Or ? " OR " : " AND ");

				sb.Append("(" + filter.ToString() + ")");
			}
			return sb.ToString();
		}

		private void m_filters_ListChanged(object sender, EventArgs e)
		{
			Update();
		}
		#endregion
	}
}
