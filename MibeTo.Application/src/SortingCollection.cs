using System;
using System.Collections;
using System.Text;

namespace MibeTo.Application
{
	/// <summary>
	/// Tris d'un TableManager, dans l'ordre où ils s'appliquent : le premier ajouté est la clé
	/// principale. Une colonne n'a qu'un tri ; chaque changement relance TableManager.Update.
	/// </summary>
	public class SortingCollection
	{
		private TableManager m_parent = null;
		private ArrayList m_list = new ArrayList();

		internal SortingCollection(TableManager parent)
		{
			m_parent = parent;
		}

		#region Opérations
		/// <summary>
		/// Ajoute un tri ; celui qui existait sur la même colonne est remplacé.
		/// </summary>
		public void Add(Sorting sorting)
		{
			if (sorting == null)
				throw new ArgumentNullException("sorting");

			int index = IndexOf(sorting.Column.ColumnName);
			if (index > -1)
				m_list.RemoveAt(index);

			m_list.Add(sorting);
			m_parent.Update();
		}

		/// <summary>
		/// Retire le tri de la colonne ; sans tri sur cette colonne, rien ne change.
		/// </summary>
		public void Remove(string column)
		{
			int index = IndexOf(column);
			if (index > -1)
			{
				m_list.RemoveAt(index);
				m_parent.Update();
			}
		}

		public bool Contains(string column)
		{
			return IndexOf(column) > -1;
		}

		public void Clear()
		{
			m_list.Clear();
			m_parent.Update();
		}

		public int Count
		{
			get { return m_list.Count; }
		}

		public Sorting this[int index]
		{
			get { return (Sorting)m_list[index]; }
		}

		/// <summary>
		/// Sens du tri de la colonne ; Asc quand la colonne n'est pas triée.
		/// </summary>
		public SortingType GetSortingType(string column)
		{
			int index = IndexOf(column);
			if (index > -1)
				return ((Sorting)m_list[index]).SortingType;
			return SortingType.Asc;
		}
		#endregion

		#region Expressions
		/// <summary>
		/// Expression de DataView.Sort, par exemple "[Year] desc, [Name] asc". Les tris dont la
		/// colonne n'est plus dans la table affichée sont ignorés.
		/// </summary>
		internal string GetSortExpression()
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < m_list.Count; i++)
			{
				Sorting sorting = (Sorting)m_list[i];
				if (m_parent.DataSource == null || !m_parent.DataSource.Columns.Contains(sorting.Column.ColumnName))
					continue;

				if (sb.Length > 0)
					sb.Append(", ");
				sb.Append(sorting.ToString());
			}
			return sb.ToString();
		}

		/// <summary>
		/// Libellés des colonnes triées, pour le résumé affiché sous la grille ("Nom, Année").
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < m_list.Count; i++)
			{
				if (sb.Length > 0)
					sb.Append(", ");
				sb.Append(((Sorting)m_list[i]).Column.Caption);
			}
			return sb.ToString();
		}

		private int IndexOf(string column)
		{
			for (int i = 0; i < m_list.Count; i++)
			{
				if (((Sorting)m_list[i]).Column.ColumnName == column)
					return i;
			}
			return -1;
		}
		#endregion
	}
}
