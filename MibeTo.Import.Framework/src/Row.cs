/*
 * Ordered list of trimmed text fields for one source row, with bounds-checked access; subclasses
 * fill it through Add while parsing.
 */
namespace MibeTo.Import.Framework
{
	using System.Collections.Specialized;
	using System;

	public abstract class Row : IRow 
	{		
		private int rowIndex = -1;
		private StringCollection values = new StringCollection();
		private IDocument parent = null;

		protected Row(IDocument parent, int rowIndex)
		{
			if(rowIndex < 0)
			{
				throw new ArgumentException("rowIndex < 0");
			}
			if(parent == null)
			{
				throw new ArgumentNullException("parent");
			}
			this.parent = parent;
			this.rowIndex = rowIndex;
		}

		public int RowIndex
		{
			get
			{
				return this.rowIndex;
			}
		}
	
		/// <summary>
		/// Uses the same bounds as the indexer, so columns can test a cell before reading it
		/// instead of catching ArgumentOutOfRangeException.
		/// </summary>
		public bool CheckIndice(int index)
		{
			return index > -1 && index < this.values.Count;
		}

		public string this[int index]
		{
			get
			{
				if(index > -1 && index < this.values.Count)
				{
					return this.values[index];
				}
				throw new ArgumentOutOfRangeException("index");
			}
		}

		protected void Add(string value)
		{
			if(value == null)
			{
				throw new ArgumentNullException("value");
			}
			// Every stored value is trimmed, so leading and trailing spaces never reach the
			// columns.
			this.values.Add(value.Trim());
		}

		public IDocument Parent
		{
			get
			{
				return this.parent;
			}
		}

		public string[] ToStringArray()
		{
			// Returns a new array, so changes made by the caller do not reach the row.
			string[] result = new string[this.values.Count];
			for(int i=0; i < this.values.Count; i++)
			{
				result[i] = this.values[i];
			}
			return result;
		}
	}
}
