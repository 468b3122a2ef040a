/*
 * Loads a delimited text file: the first line gives the column names and each later line becomes a
 * CSVRow split on the chosen separator. Open parses once and records the outcome in IsOpen and
 * ParseError, and GetColumnNames checks both before answering.
 */
namespace MibeTo.Import.Framework
{
	using System;
	using System.IO;
	using System.Text;
	using MibeTo.Framework.Core;
	using MibeTo.Import.Framework;

	public class CSVDocument : Document
	{
		private const char SEPARATOR = ';';
		private string[] columnNames;
		private string filePath = null;
		private char separator = ';';

		public CSVDocument(Cellar cellar, string filePath) : base(cellar)
		{
			if(filePath == null | filePath == string.Empty)
			{
				throw new ArgumentNullException("filePath");
			}
			if(System.IO.File.Exists(filePath) == false)
			{
				throw new FileNotFoundException(filePath);
			}
			this.filePath = filePath;
		}

		public string FilePath
		{
			get
			{
				return this.filePath;
			}
		}

		public char Separator
		{
			get
			{
				return this.separator;
			}
			set
			{
				this.separator = value;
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
		
		/// <summary>
		/// Repeated calls do not reparse; they return the outcome of the first parse.
		/// </summary>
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
			StreamReader stream = null;
			string line = null;
			try
			{
				stream = new StreamReader(this.FilePath, Encoding.Default);
						
				// An empty file leaves columnNames null and Rows empty but still counts as
				// success.
				line = stream.ReadLine();
				if(line != null)
				{
					CSVRow row; 
					row = new CSVRow(this, 0, line);
					this.columnNames = row.ToStringArray();
				}
				
				// Data rows are numbered from 0 after the header, so RowIndex 0 is the file's
				// second line.
				int i = 0;
				while((line = stream.ReadLine()) != null)
				{
					IRow row = new CSVRow(this, i, line);
					this.Rows.Add(row);
					i++;
				}
				result = true;
			}
			catch(Exception e)
			{	
				// The result stays false, and rows added before the failure remain in Rows.
				System. Diagnostics.Trace.WriteLine("__parseError() :: ");
				System.Diagnostics.Trace.WriteLine(e.ToString());
			}
			finally
			{
				if(stream != null)
				{
					stream.Close();
				}
			}
			return result;
		}
	}
}
