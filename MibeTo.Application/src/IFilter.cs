/*
 * Contract for a filter on one DataColumn, with value, filter type and And/Or combination.
 */
using System.Data;

namespace MibeTo.Application
{
	public interface IFilter 
	{
		#region properties..

		bool IsValid{get;}
		ExpressionType Expression{get;set;}

		FilterTypeCollection SupportedFilters{get;}
		object Value {get;set;}
		FilterType FilterType {get;set;}

		#endregion

		#region methods..
		/// <summary>
		/// Instance-level factory returning a new IFilter for the given table manager and column.
		/// </summary>
		IFilter Create(TableManager parent, DataColumn column);

		DataColumn Column {get;}

		#endregion


	}
}
