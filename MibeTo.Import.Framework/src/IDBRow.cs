/*
 * Copies every field of the reader's current record into the row as text, turning null and DBNull
 * into empty strings.
 */
namespace MibeTo.Import.Framework
{
	using System;
	using System.Data;
	using System.Data.OleDb;

	public class IDBRow : Row
	{
		protected internal IDBRow(IDBDocument parent, int rowIndex, IDataReader reader) : base(parent, rowIndex)
		{
			this.__parse(reader);
		}

		private void __parse(IDataReader reader)
		{
			if(reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			int length = reader.FieldCount;

			for(int i = 0; i < length; i++)
			{
				object o = reader[i];
				if(o == null | o == DBNull.Value)
				{
					this.Add(string.Empty);
				}
				else
				{
					// Values are converted with ToString and then trimmed by Row.Add.
					this.Add(reader[i].ToString());
				}
			}
		}
	}
}
