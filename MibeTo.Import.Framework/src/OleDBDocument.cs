/*
 * Reads any OLE DB source, supplying the opened connection that IDBDocument queries for rows.
 */
namespace MibeTo.Import.Framework
{
	using System.Data;
	using System.Data.OleDb;
	using MibeTo.Framework.Core;
	using MibeTo.Import.Framework;

	public class OleDBDocument : IDBDocument
	{
		public OleDBDocument(Cellar cellar, string connectionString, string commandText) : 
		base(cellar, connectionString, commandText) {}
		
		protected override IDbConnection CreateConnection()
		{
			IDbConnection connection = null;
			// Exceptions are swallowed here, so any failure surfaces later as a false result from
			// IDBDocument.Open.
			try
			{
				connection = new OleDbConnection(this.ConnectionString);
				connection.Open();
			}
			catch
			{}
			return connection;
		}
	}
}
