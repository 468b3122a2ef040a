using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;

namespace MibeTo.Application
{
	/// <summary>
	/// Le rapport en grille que bâtit l'assistant : la table d'une fenêtre (ses lignes avec ses
	/// filtres), les colonnes choisies avec leur largeur, la colonne de tri et le nom du rapport.
	/// Une colonne est désignée par son titre, suivi de son nom interne entre parenthèses quand
	/// deux colonnes de la table ont le même titre.
	/// </summary>
	public class GridReportWrapper
	{
		private const string SYSTEM_COLUMN_NAME = "SysId";

		private IApplication m_application = null;
		private ITableWindow m_selectedWindow = null;
		private TableManager m_table = null;
		private GridColumnPrefCollection m_selectedColumns = null;
		private string m_name = string.Empty;
		private string m_sortBy = string.Empty;

		public GridReportWrapper(IApplication application)
		{
			if (application == null)
				throw new ArgumentNullException("application");

			m_application = application;
			m_selectedColumns = new GridColumnPrefCollection(this);
		}

		#region Properties
		public IApplication Application
		{
			get { return m_application; }
		}

		/// <summary>
		/// Nom du rapport, titre de sa première page et nom de son fichier
		/// </summary>
		public string Name
		{
			get { return m_name; }
			set { m_name = (value == null ? string.Empty : value.Trim()); }
		}

		/// <summary>
		/// Colonne de tri, vide pour garder l'ordre de la fenêtre
		/// </summary>
		public string SortBy
		{
			get { return m_sortBy; }
			set { m_sortBy = (value == null ? string.Empty : value); }
		}

		public GridColumnPrefCollection SelectedColumns
		{
			get { return m_selectedColumns; }
		}

		/// <summary>
		/// La fenêtre table dont le rapport reprend les lignes ; en changer vide le choix des
		/// colonnes et du tri, et nomme le rapport comme elle s'il n'a pas de nom.
		/// </summary>
		public ITableWindow SelectedWindow
		{
			get { return m_selectedWindow; }
			set
			{
				if (value == m_selectedWindow)
					return;

				m_selectedWindow = value;
				Table = (value == null ? null : value.Table);
				if (value != null && m_name == string.Empty)
					Name = value.Caption;
			}
		}

		/// <summary>
		/// La table du rapport : celle de la fenêtre choisie, ou celle qu'un script a bâtie
		/// </summary>
		public TableManager Table
		{
			get { return m_table; }
			set
			{
				if (value == m_table)
					return;

				m_table = value;
				m_selectedColumns.Clear();
				m_sortBy = string.Empty;
			}
		}

		/// <summary>
		/// Les colonnes de la table qui ne sont pas choisies, dans l'ordre de la table
		/// </summary>
		public StringCollection AvailableColumns
		{
			get
			{
				StringCollection result = new StringCollection();
				if (m_table == null || m_table.DataSource == null)
					return result;

				DataColumnCollection columns = m_table.DataSource.Columns;
				for (int i = 0; i < columns.Count; i++)
				{
					string name = GetColumnName(columns[i]);
					if (name != null && !m_selectedColumns.Contains(name))
						result.Add(name);
				}
				return result;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Index dans la table de la colonne de ce nom, ou -1
		/// </summary>
		public int GetColumnIndex(string name)
		{
			if (m_table == null || m_table.DataSource == null)
				return -1;

			DataColumnCollection columns = m_table.DataSource.Columns;
			for (int i = 0; i < columns.Count; i++)
			{
				if (GetColumnName(columns[i]) == name)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Les lignes du rapport : celles que montrent les filtres de la table, dans l'ordre de la
		/// colonne de tri, sinon dans celui de la table. La vue de la fenêtre n'est pas touchée.
		/// </summary>
		public DataView GetRows()
		{
			DataTable table = m_table.DataSource;
			string sort = table.DefaultView.Sort;
			int sortIndex = GetColumnIndex(m_sortBy);
			if (sortIndex != -1)
				sort = "[" + table.Columns[sortIndex].ColumnName + "] asc";

			return new DataView(table, table.DefaultView.RowFilter, sort, DataViewRowState.CurrentRows);
		}

		/// <summary>
		/// Crée le rapport dans le dossier des rapports, sous le nom du rapport, puis l'ouvre ;
		/// rend le chemin du fichier.
		/// </summary>
		public string Print()
		{
			string name = (m_name == string.Empty ? m_table.DataSource.TableName : m_name);
			string fileName = Utility.GetUniqueFileName(m_application.Path + "Reports\\", name, null);

			ArrayList datasource = new ArrayList();
			datasource.Add(this);
			m_application.ReportEngine.GetSystemReport(PredefinedReport.Grid).Create(datasource, fileName);

			IShellWindow window = (IShellWindow)m_application.GetWindow(WindowType.Shell, null);
			window.Start(fileName);
			return fileName;
		}

		/// <summary>
		/// Nom d'une colonne dans le rapport : null pour la colonne système des identifiants.
		/// </summary>
		private string GetColumnName(DataColumn column)
		{
			if (column.ColumnName == SYSTEM_COLUMN_NAME)
				return null;

			DataColumnCollection columns = column.Table.Columns;
			for (int i = 0; i < columns.Count; i++)
			{
				if (columns[i] != column && columns[i].Caption == column.Caption)
					return column.Caption + " (" + column.ColumnName + ")";
			}
			return column.Caption;
		}
		#endregion
	}
}
