/*
 * Builds a text filter clause for one data column. The constructor lists the eight comparisons
 * this filter supports, and ToString turns the current FilterType and the value from GetString
 * into a like, not like, = or <> clause on the name returned by GetSafeColumnName.
 */
using System;
using System.Data;

namespace MibeTo.Application
{
	public class StringFilter : Filter
	{
		/// <summary>
		/// Registers the supported comparisons with the base class, each positive form followed by
		/// its negated form.
		/// </summary>
		public StringFilter(TableManager parent, DataColumn column) : base(parent, column)
		{
			base.SupportedFilters.Add(FilterType.Contains);
			base.SupportedFilters.Add(FilterType.NotContains);
			base.SupportedFilters.Add(FilterType.Equals);
			base.SupportedFilters.Add(FilterType.NotEqual);
			base.SupportedFilters.Add(FilterType.StartWith);
			base.SupportedFilters.Add(FilterType.NotStartWith);
			base.SupportedFilters.Add(FilterType.EndWith);
			base.SupportedFilters.Add(FilterType.NotEndWith);
		}

		public override IFilter Create(TableManager parent, DataColumn column)
		{
			return new StringFilter(parent, column);
		}

		/// <summary>
		/// Where the % wildcard goes decides the kind of match. For column Name and value ab,
		/// Contains gives "Name like '%ab%'", StartWith gives "Name like 'ab%'" and EndWith gives
		/// "Name like '%ab'".
		/// </summary>
		public override string ToString()
		{
			switch(FilterType)
			{
				case FilterType.Contains :					
					return GetSafeColumnName() + " like '%" + GetString() + "%'";
				case FilterType.NotContains:					
					return GetSafeColumnName() + " not like '%" + GetString() + "%'";
				case FilterType.Equals :					
					return GetSafeColumnName() + " = '" + GetString() + "'";
				case FilterType.NotEqual :					
					return GetSafeColumnName() + " <> '" + GetString() + "'";
				case FilterType.StartWith:					
					return GetSafeColumnName() + " like '" + GetString() + "%'";				
				case FilterType.NotStartWith:					
					return GetSafeColumnName() + " not like '" + GetString() + "%'";				
				case FilterType.EndWith:					
					return GetSafeColumnName() + " like '%" + GetString() + "'";				
				case FilterType.NotEndWith:
					return GetSafeColumnName() + " not like '%" + GetString() + "'";
				// A FilterType outside these eight throws instead of returning a clause.
				default:
					throw new NotImplementedException("FilterType :: " + FilterType.ToString());
			}
		}		
	}
}
