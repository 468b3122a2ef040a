using System;
using System.Data;

namespace MibeTo.Application {
	/// <summary>
	/// The Sorting class.
	/// </summary>
	public class Sorting {
		private TableManager m_parent = null;
		private DataColumn m_column = null;
		private SortingType m_sortingType = SortingType.Asc;

		/// <summary>
		/// The constructor of the Sorting class.
		/// </summary>
		/// <param name="parent">The DataTable manager.</param>
		/// <param name="column">The datacolumn.</param>
		public Sorting(TableManager parent, DataColumn column) {
			if (parent == null) {
				throw new ArgumentNullException("parent");
			}

			if (column == null) {
				throw new ArgumentNullException("column");
			}

			this.m_parent = parent;
			this.m_column = column;
		}

		/// <summary>
		/// Indicate the DataTable manager.
		/// </summary>
		public TableManager Parent {
			get { 
				return m_parent;
			}
		}

		/// <summary>
		/// Indicate the Datacolumn.
		/// </summary>
		public DataColumn Column {
			get {
				return m_column;
			}
		}

		/// <summary>
		/// The type of the sorting.
		/// </summary>
		public SortingType SortingType {
			get {
				return m_sortingType;
			}

			// The manager is refreshed only when the direction actually changes, so setting the
			// same value again costs nothing.
			set {
				if (m_sortingType != value) {
					m_sortingType = value;

					// Update
					this.Parent.Update();
				}
			}
		}

		/// <summary>
		/// Display the Sorting to string.
		/// </summary>
		/// <returns>A string object.</returns>
		public override string ToString() {
			// This gives text such as "[Date] desc", in the bracketed form that a DataView Sort
			// expression accepts.
			return "[" + this.Column.ColumnName + "]" + ((this.SortingType == SortingType.Asc) ? " asc" : " desc");
		}
	}
}
