/*
 * Builds and reorders a simple in-memory report table. ReportTable owns a column collection and a
 * row collection, and each ReportRow holds one string cell per column that existed when the row
 * was made. ReportTableManager.CreateDefault fills a five-column table from the active cellar's
 * wines. Sort and Group take semicolon-separated patterns: SortParser turns "index-direction"
 * pairs into a SortCollection that RowComparer applies, and GroupByParser turns column indexes
 * into the list that ReportRowCollection.GroupBy uses. Add columns before creating rows, and sort
 * before grouping, because grouping only blanks values repeated in adjacent rows.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	#region GroupByParser
	public class GroupByParser
	{
		public GroupByParser(ReportTable table, string pattern)
		{
			if(table==null)
				throw new ArgumentNullException("table");
			if(pattern==null || pattern==string.Empty)
				throw new ArgumentNullException("pattern");

			m_table = table;
			m_pattern = pattern;
		}

		public ArrayList Parse()
		{
			ArrayList list = new ArrayList();
			string pattern = this.m_pattern;
			// Each element must be a whole column index. For example, with five columns, "4;x;0;9"
			// yields [4, 0]. Here "x" fails Convert and keeps index at -1, and 9 is out of range,
			// so both are dropped silently. An empty element also fails Convert and is dropped,
			// while a duplicate index is kept.
			string[] elements = pattern.Split(char.Parse(";"));
			if (elements!=null)
			{
				for (int i=0;i<elements.Length;i++)
				{
					string columnString = elements[i];
					int index = -1;
					try 
					{
						index = Convert.ToInt32(columnString);
					}
					catch {}
					if (index>-1 && index<m_table.Columns.Count)
					{
						list.Add(index);
					}
				}
			}
			return list;
		}
		private string m_pattern = string.Empty;
		private ReportTable m_table = null;
	}
	#endregion

	#region ReportColumn
	
	public class ReportColumn
	{
		public ReportColumn(string name)
		{
			if(name==null)
				throw new ArgumentNullException("name");
			if(name==string.Empty)
				throw new ArgumentNullException("name");

			m_name = name;
		}

		public string Name
		{
			get
			{
				return m_name;
			}
			
		}

		public ReportContentAlignment ContentAlignment
		{
			get
			{
				return m_alignment;		
			}
			set
			{
				if(m_alignment!=value)
				{
					m_alignment = value;
				}
			}
		}

		public int Size
		{
			get
			{
				return m_size;
			}
			set
			{
				// Only positive widths are accepted. Zero or a negative value throws, so an unset
				// column keeps the initial 0.
				if(value>0)
				{
					m_size = value;
				}
				else
					throw new ArgumentOutOfRangeException("value");
			}
		}

		
		public ReportColumnType DataType
		{
			get
			{
				return m_columnType;
			}
			set
			{
				if(m_columnType!=value)
				{
					m_columnType = value;
				}
			}
		}

		public bool Visible
		{
			get
			{
				return m_visible;
			}
			set
			{
				if(m_visible!=value)
				{
					m_visible=value;
				}
			}
		}

		private string m_name = string.Empty;
		private ReportContentAlignment m_alignment = ReportContentAlignment.Left;
		private int m_size = 0;
		private ReportColumnType m_columnType = ReportColumnType.String;
		
		private bool m_visible = true;
	}
	#endregion

	#region ReportColumnCollection
	
	/// <summary>
	/// Liste des colonnes du tableau du report.
	/// </summary>
	public class ReportColumnCollection
	{
		private ArrayList m_list = new ArrayList();

		/// <summary>
		/// Nombre d'element de la collection de colonnes.
		/// </summary>
		public int Count
		{
			get
			{
				return m_list.Count;
			}
		}

		/// <summary>
		/// Accés à une colonne données par index.
		/// </summary>
		public ReportColumn this[int index]
		{
			get
			{
				if(index>-1 && index <m_list.Count)
				{
					return (ReportColumn)m_list[index];
				}
				else
				{
					throw new ArgumentOutOfRangeException("index");
				}
			}
		}

		/// <summary>
		/// Ajouter une colonne à une ligne.
		/// </summary>
		/// <param name="column">Colonne à ajouter.</param>
		internal void Add(ReportColumn column)
		{
			if(column==null)
				throw new ArgumentNullException("column");

			m_list.Add(column);
		}
	}

	#endregion

	#region ReportRow

	/// <summary>
	/// Ligne du tableau de données
	/// </summary>
	public class ReportRow
	{
		#region CTOR

		public ReportRow(ReportTable parent)
		{
			if(parent==null)
				throw new ArgumentNullException("parent");

			m_parent = parent;
			// The row gets exactly one empty cell per column present now. Columns added to the
			// table later get no cell in this row, and the indexer's range check uses the row's
			// own cell count.
			for(int i=0;i<m_parent.Columns.Count;i++)
				m_cells.Add(string.Empty);
		}
		#endregion

		#region Interface
		public object Tag
		{
			set
			{
				m_tag = value;
			}
			get
			{
				return m_tag;
			}
		}

		public ReportTable ReportTable
		{
			get
			{
				return m_parent;
			}
		}

		public string this[int index]
		{
			set
			{
				if(index>-1 && index < m_cells.Count)
				{	
					// Assigning null is ignored and the cell keeps its old text. Together with the
					// constructor, this keeps every cell a non-null string, which RowComparer
					// relies on when it calls CompareTo and compares with string.Empty.
					if(value != null)
					{
						this.m_cells[index] = value;
					}
				}
				else
				{
					throw new ArgumentOutOfRangeException("index");
				}
			}
			get
			{
				if(index>-1 && index < m_cells.Count)
				{
					return this.m_cells[index];
				}
				else
				{
					throw new ArgumentOutOfRangeException("index");
				}
			}
		}
		#endregion

		#region members
		private StringCollection m_cells = new StringCollection();
		private object m_tag = null;
		private ReportTable m_parent = null;
		#endregion
	}
	#endregion

	#region ReportRowCollection

	/// <summary>
	/// Collection de lignes de données du tableau.
	/// </summary>
	public class ReportRowCollection
	{
		#region CTOR
		public ReportRowCollection(ReportTable table)
		{
			if(table == null)
				throw new ArgumentNullException("table");

			this.m_table = table;
		}
		#endregion

		#region interface
		public int Count
		{
			get
			{
				return this.m_list.Count;
			}
		}

		public ReportRow this[int index]
		{
			get
			{
				if(index>-1 && index<this.m_list.Count)
				{
					return (ReportRow)this.m_list[index];
				}
				else
				{
					throw new ArgumentOutOfRangeException("index");
				}
			}
		}

		internal void Add(ReportRow row)
		{
			if(row==null)
				throw new ArgumentNullException("row");

			m_list.Add(row);
		}

		/// <param name="sorts"></param>
		public void Sort(SortCollection sorts)
		{
			if(sorts==null)
				throw new ArgumentNullException("sorts");

			if(sorts.Count==0)
				return;
			// The early return matters because RowComparer throws on an empty SortCollection.
			// ArrayList.Sort is not stable, so rows that are equal on every sort key may change
			// their relative order.
			m_list.Sort(new RowComparer(m_table,sorts));
		}


		/// <param name="columns"></param>
		internal void GroupBy(ArrayList columns)
		{
			if(columns == null)
				throw new ArgumentNullException("columns");
			if(columns.Count==0)
				return;

			// map[j] holds the last value seen in the j-th grouped column; a cell equal to it is blanked to mark
			// a repeated group value.
			string[] map = new string[columns.Count];
			// Grouped columns are walked from the last listed to the first. A change in column j
			// clears the memory of the earlier-listed columns, so the last listed column acts as
			// the outermost group. For example, with columns [0,2] and rows (A,FR), (B,FR),
			// (B,IT), the second row's FR is blanked. The third row shows IT, and it shows B again
			// because map[0] was cleared.
			int lastIndex = columns.Count-1;
			for(int i=0; i<m_list.Count;i++)
			{
				ReportRow row = (ReportRow)m_list[i];
				// At rows 23, 46 and so on, all remembered values are cleared. The first row of
				// each block of 23 therefore shows every grouped value again, even when it repeats
				// the row above.
				if((i>0) && (i%23==0))
				{
					for(int k=0;k<map.Length;k++)
						map[k] = null;
				}

				for(int j=lastIndex;j>-1;j--)
				{
					int column = (int)columns[j];
					// The == operator on strings compares content. A blanked cell does not change
					// map[j], so later repeats of the same value are still detected.
					if(map[j] == row[column])
					{
						row[column] = string.Empty;
					}
					else
					{
						map[j] = row[column];
						for(int k=0;k<j;k++)
							map[k] = null;
					}
				}
			}
		}
		#endregion

		#region member
		//Collection de lignes.
		private ArrayList m_list = new ArrayList();
		private ReportTable m_table =  null;
		#endregion
	}
	#endregion

	#region ReportTable
	
	public class ReportTable
	{
		public ReportTable(string name)
		{
			if(name==null)
				throw new ArgumentNullException("name");
			if(name==string.Empty)
				throw new ArgumentNullException("name");

			m_name = name;
			m_rows = new ReportRowCollection(this);
		}	

		public string Name
		{
			get
			{
				return m_name;
			}
		}

		/// <summary>
		/// The new row is appended to the table's rows, and its cell count is fixed to the number
		/// of columns at this moment.
		/// </summary>
		public ReportRow NewRow()
		{
			ReportRow row = new ReportRow(this);
			
			m_rows.Add(row);
			return row;
		}

		public ReportRow this[int index]
		{
			get
			{
				return m_rows[index];
			}
		}

		public ReportRowCollection Rows
		{
			get
			{
				return m_rows;
			}
		}

		public ReportColumn NewColumn(string name)
		{
			ReportColumn column = new ReportColumn(name);
			m_columns.Add(column);
			return column;
		}

		public ReportColumnCollection Columns
		{
			get
			{
				return m_columns;
			}
		}

		/// <summary>
		/// Returns the first column whose name matches exactly (case-sensitive), or -1 when none
		/// does.
		/// </summary>
		public int GetColumnIndex(string name)
		{
			for(int i=0;i<m_columns.Count;i++)
			{
				if(m_columns[i].Name == name)
					return i;
			}
			return -1;
		}

		/// <param name="pattern"></param>
		public void Sort(string pattern)
		{
			SortParser parser = new SortParser(this, pattern);
			SortCollection sorts = parser.Parse();
			m_rows.Sort(sorts);
		}

		/// <param name="pattern"></param>
		public void Group(string pattern)
		{
			GroupByParser parser = new GroupByParser(this, pattern);
			m_rows.GroupBy(parser.Parse());

		}

		private string m_name = string.Empty;
		private ReportRowCollection m_rows = null;
		private ReportColumnCollection m_columns = new ReportColumnCollection();

	}
	#endregion

	#region ReportTableManager
	
	/// <summary>
	/// Crée des reportTable par défaut en fonction du type de cave actif.
	/// </summary>
	public class ReportTableManager
	{
		public ReportTableManager()
		{}

	
		public static ReportTable CreateDefault(MibeTo.Application.IApplication application)
		{
			if(application == null)
				throw new ArgumentNullException("application");
			if(application.ActiveCellar == null)
				throw new ArgumentNullException("cellar");

			ReportTable table = new ReportTable(application.GetResourceString("WINE_CELLAR_BOOK"));
			
			ReportColumn name = new ReportColumn(application.GetResourceString("WIN_NAME"));
			name.Size = 260;
			table.Columns.Add(name);

			ReportColumn millesime = new ReportColumn(application.GetResourceString("WIN_YEAR"));
            millesime.Size = 60;
			millesime.ContentAlignment = ReportContentAlignment.Right;
			millesime.DataType = ReportColumnType.Numeric;
			table.Columns.Add(millesime);

			ReportColumn pays = new ReportColumn(application.GetResourceString("WIN_COUNTRY"));
			pays.Size = 110;
			table.Columns.Add(pays);

			ReportColumn region = new ReportColumn(application.GetResourceString("WIN_AREA"));
			region.Size = 145;
			table.Columns.Add(region);
			
			ReportColumn app = new ReportColumn(application.GetResourceString("WIN_APP"));
			app.Size = 200;
			table.Columns.Add(app);
			
			// Cell indexes 0 to 4 below must stay in step with the order in which the five columns
			// were added above.
			ObjectCollection wines = application.ActiveCellar.GetCollection((ushort)ObjectType.Wine);
			for(int i=0;i<wines.Count;i++)
			{
				Wine w = (Wine)wines[i];

				ReportRow row = table.NewRow();
				row[0] = w.Name;
				// A year of 0 leaves the cell empty. RowComparer reads an empty numeric cell as 0,
				// so such wines sort as year 0.
				if (w.Year!=0)
					row[1] = w.Year.ToString();
				row[2] = w.Country.Name;
				row[3] = w.Area.Name;
				row[4] = w.Appellation.Name;
			}
			return table;
		}
	}
	#endregion

	#region RowComparer
	
	public class RowComparer : IComparer
	{
		private SortCollection m_sorts = null;
		private ReportTable m_table = null;

		#region CTOR
		/// <summary>
		/// The constructor needs at least one sort key, which is why ReportRowCollection.Sort
		/// returns before creating a comparer when there are none.
		/// </summary>
		public RowComparer(ReportTable table, SortCollection sorts)
		{
			if(sorts == null)
				throw new ArgumentNullException("sorts");
			if(sorts.Count == 0)
				throw new ArgumentException("Sorts.Count == 0");
			if(table == null)
				throw new ArgumentNullException("table");
			
			m_table = table;
			m_sorts = sorts;
		}
		#endregion 

		#region IComparer members

		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>

		public int Compare(object x, object y)
		{
			ReportRow row1 = (ReportRow)x;
			ReportRow row2 = (ReportRow)y;
			int value = 0;
			for(int i=0; i<m_sorts.Count; i++)
			{
				Sort sort = m_sorts[i];
				// The integer value of SortType multiplies each comparison, so its sign decides
				// whether that key sorts ascending or descending.
				int order = (int)sort.SortType;
				// The column type is read from row1's own table, not from m_table.
				switch(row1.ReportTable.Columns[sort.ColumnIndex].DataType)
				{
					case ReportColumnType.Numeric:
						float value1 = 0;
						// Conversion uses the current culture. Text that is not a number makes
						// Convert.ToSingle throw during the sort.
						if (row1[sort.ColumnIndex]!=string.Empty)
							value1 = Convert.ToSingle(row1[sort.ColumnIndex]);
						float value2 = 0;
						if (row2[sort.ColumnIndex]!=string.Empty)
							value2 = Convert.ToSingle(row2[sort.ColumnIndex]);
						value = order * value1.CompareTo(value2);
						break;
					case ReportColumnType.String:
						// String keys use culture-sensitive String.CompareTo, not ordinal
						// comparison.
						value = order * row1[sort.ColumnIndex].CompareTo(row2[sort.ColumnIndex]);
						break;
				}
				// The first key with a non-zero result decides the order. Keys whose column type
				// matches neither case leave value at 0, so the next key is tried.
				if (value!=0)
					break;
			}

			return value;
		}
		#endregion
	}
	#endregion
	#region SortCollection
	public class SortCollection
	{
		private ArrayList m_list = new ArrayList();

		public int Count
		{
			get
			{
				return m_list.Count;
			}
		}

		public Sort this[int index]
		{
			get
			{
				if (index>-1 && index<m_list.Count)
				{
					return (Sort)m_list[index];
				}
				throw new ArgumentOutOfRangeException("index");
			}
		}

		internal void Add(Sort sort)
		{
			if (sort==null)
				throw new ArgumentNullException("sort");
			m_list.Add(sort);
		}

	}

	#endregion
	#region SortParser
	public class SortParser
	{
		private string m_pattern = string.Empty;
		private ReportTable m_table = null;

		#region CTOR
		public SortParser(ReportTable table, string pattern)
		{
			if(table==null)
				throw new ArgumentNullException("table");
			m_table = table;

			m_pattern = pattern;
		}
		#endregion

		#region Operation
		public SortCollection Parse()
		{
			/////////////////////////////////////
			// la collection.
			//
			SortCollection sorts = new SortCollection();
			/////////////////////////////////////
			// le pattern de tri du type (0-1;1-0)
			//
			string pattern = this.m_pattern;
			/////////////////////////////////////
			// désignation individuelle des colonnes 0-1 ou 1-0.
			//
			string[] elements = pattern.Split(char.Parse(";"));
			if (elements!=null)
			{
				for (int i=0;i<elements.Length;i++)
				{
					string columnString = elements[i];
					// An element like "0-1" splits at the first '-' into index "0" and direction
					// "1". Elements with no '-' are skipped.
					int separatorPos = columnString.IndexOf("-");
					if (separatorPos>-1 && separatorPos<columnString.Length)
					{
						/////////////////////////////////////////////////
						// On extrait l'index de la colonne du nom du tableau.
						//
						string columnIndexString = columnString.Substring(0,separatorPos);
						/////////////////////////////////////
						// On extrait le sens du tri Ascendant,Descendant.
						//
						string columnSortTypeString = columnString.Substring(++separatorPos);
						int index = -1;
						try 
						{
							// A non-numeric index fails Convert and leaves index at -1, so the
							// element is rejected by the range check below.
							index = Convert.ToInt32(columnIndexString);
						}
						catch {}

						SortType type = SortType.Asc;
						// Only "1" means descending. Any other direction text, such as "0", ""
						// (from "2-") or "x", gives ascending. So "0-1;1-0" sorts column 0
						// descending, then column 1 ascending.
						if(columnSortTypeString == "1")
						{
							type = SortType.Desc;
						}
						if (index>-1 && index<m_table.Columns.Count)
						{
							Sort sort = new Sort(m_table, index, type);
							sorts.Add(sort);
						}
					}
				}
			}
			return sorts;
		}
		#endregion
	}
	#endregion
}
