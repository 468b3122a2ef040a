/*
 * Base for database sources: Open asks the subclass for an opened connection, runs CommandText,
 * takes column names from the reader's field names and stores each record as an IDBRow. Open
 * parses once and records the outcome in IsOpen and ParseError, and GetColumnNames checks both.
 */
namespace MibeTo.Import.Framework
{
	using System;
	using System.Data;
	using MibeTo.Framework.Core;
	using MibeTo.Import.Framework;

	public abstract class IDBDocument : Document
	{
		private string[] columnNames;

		protected abstract IDbConnection CreateConnection();

		private string connectionString = null;
		private string commandText = null;
		
		public IDBDocument(Cellar cellar, string connectionString, string commandText) : base(cellar)
		{
			// Empty strings are rejected with ArgumentNullException, the same as null.
			if(connectionString == null | connectionString == string.Empty)
			{
				throw new ArgumentNullException("connectionString");
			}
			if(commandText == null | commandText == string.Empty)
			{
				throw new ArgumentNullException("commandText");
			}
			this.commandText = commandText;
			this.connectionString = connectionString;
		}

		public string ConnectionString
		{
			get
			{
				return this.connectionString;
			}
		}

		public string CommandText
		{
			get
			{
				return this.commandText;
			}
		}

		public override string[] GetColumnNames()
		{
			if(this.IsOpen == false)
			{
				throw new Exception("Open::false");
			}
			if(this.ParseError == true)
			{
				throw new Exception("ParseError::true");
			}
			return this.columnNames;
		}

		public override bool Open()
		{
			if(this.IsOpen == true)
			{
				return !this.ParseError;
			}
			else if(this.ParseError == true)
			{
				throw new Exception("ParseError::true");
			}

			bool result = this.__parse();
			this.IsOpen = true;
			this.ParseError = !result;

			return result;
		}

		private bool __parse()
		{
			bool result = false;
			IDbConnection connection = null;
			IDbCommand	command = null;
			IDataReader reader = null;

			try
			{
				connection = this.CreateConnection();
				// A null connection is turned into an exception so it ends in the same catch and
				// yields false.
				if(connection == null)
				{
					throw new ArgumentException("connection == null");
				}

				command = connection.CreateCommand();
				command.CommandText = this.CommandText;

				reader = command.ExecuteReader();
				this.columnNames = new string[reader.FieldCount];

				int i;
				for(i = 0; i < this.columnNames.Length; i++)
				{
					this.columnNames[i] = reader.GetName(i);
				}

				// Records are numbered from 0 in reader order.
				i = 0;
				while(reader.Read())
				{
					IRow row = new IDBRow(this, i, reader);
					this.Rows.Add(row);
					i++;
				}

				result = true;
			}
			catch(Exception e)
			{	
				// Failures are only traced, and rows read before the error stay in Rows.
				System. Diagnostics.Trace.WriteLine("__parseError() :: ");
				System.Diagnostics.Trace.WriteLine(e.ToString());
			}
			finally
			{
				// Cleanup runs in reverse order of creation: reader, then command, then the
				// connection the subclass opened.
				if(reader != null)
				{
					reader.Close();
					reader.Dispose();
				}
				if(command != null)
				{
					command.Dispose();
				}
				if(connection != null)
				{
					connection.Close();
				}
			}
			return result;
		}

	}
}
