/*
 * Ordered list of import rows backed by an ArrayList. Rows are added at the end and read by
 * position, and null is rejected with ArgumentNullException.
 */
using System;

namespace MibeTo.Import.Framework
{
	/// <summary>
	/// Summary description for RowCollection.
	/// </summary>
	public class RowCollection : IRowCollection
	{
		private System.Collections.ArrayList list = new System.Collections.ArrayList();

		#region Constructor
		public RowCollection()
		{
		}
		#endregion

		#region Methodes
		public void Add(IRow row)
		{      
			if (row == null)
			{
				throw new ArgumentNullException("row");
			}
			list.Add(row);
		}

		protected void Remove(IRow row)
		{
			if (row == null)
			{
				throw new ArgumentNullException("row");
			}
			// Removes only the first matching entry; a row that is not present is ignored.
			list.Remove(row);
		}
		#endregion

		#region Properties
		public IRow this[int index]
		{
			get
			{
				// For a list of 3 rows, indexes 0 to 2 succeed, and -1 or 3 throw.
				if (index > -1 && index < list.Count)
				{
					return (IRow)list[index];
				}
				throw new System.ArgumentOutOfRangeException("index");
			}
		}

		public int Count
		{
			get{return list.Count;}
		}
		#endregion
	}
}
