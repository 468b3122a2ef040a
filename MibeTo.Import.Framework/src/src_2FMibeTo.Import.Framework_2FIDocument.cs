/*
 * Import source tied to a cellar. It exposes the rows, the chosen and available columns, and a
 * Process run with progress events.
 */
using System;
using MibeTo.Framework.Core;

namespace MibeTo.Import.Framework
{
	/// <summary>
	/// Summary description for IDocument.
	/// </summary>
	public interface IDocument
	{
		Cellar Cellar {get;}
		string[] GetColumnNames();
		IRowCollection Rows {get;}
		IColumnCollection Columns {get;}
		IColumnCollection AvailableColumns {get;}
		void Process();
		bool Open();
		event EventHandler ProgressChanged; 
		event EventHandler BeginProcess; 
		event EventHandler EndProcess; 
	}
}
