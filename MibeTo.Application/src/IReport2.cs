/*
 * Report error contract: an Error event plus GetLastError returning an Exception.
 */
using System;

namespace MibeTo.Application
{
	public interface IReport2
	{
		#region methods..

		event System.EventHandler Error;
		Exception GetLastError();
		#endregion

		#region properties..
		#endregion
	
	}
}
