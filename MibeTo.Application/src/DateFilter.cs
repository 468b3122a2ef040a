using System;
using System.Data;

namespace MibeTo.Application
{
	/// <summary>
	/// Summary description for DateFilter.
	/// </summary>
	public class DateFilter : NumericFilter
	{
        #region Constructors

        /// <summary>
        /// Create a new instance of the DateFilter.
        /// </summary>
        /// <param name="parent">The TableManager which hold the DataTable where the column is.</param>
        /// <param name="column">The column which this filter applies.</param>
        public DateFilter(TableManager parent, DataColumn column) : base(parent, column)
		{
            // Add supported filters
            SupportedFilters.Add(FilterType.Equals);
            // Each comparison added here must have a matching case in ToString, which throws
            // NotImplementedException for any other type.
            SupportedFilters.Add(FilterType.NotEqual);
            SupportedFilters.Add(FilterType.LessThan);
            SupportedFilters.Add(FilterType.LessThanOrEqual);
            SupportedFilters.Add(FilterType.GreaterThan);
            SupportedFilters.Add(FilterType.GreaterThanOrEqual);
        }
        #endregion

            #region Public Methods
        /// <summary>
        /// Create a new instance of the DateFilter
        /// </summary>
        /// <param name="parent">The TableManager which hold the DataTable where the column is.</param>
        /// <param name="column">The column which this filter applies.</param>
        /// <returns>The new instance of the DateFilter.</returns>
        public override IFilter Create(TableManager parent, DataColumn column)
        {
            // Factory method so a registered DateFilter prototype can produce a fresh filter bound
            // to another column.
            return new DateFilter(parent, column);
        }

        /// <summary>
        /// Return a string representation of this filter.
        /// </summary>
        /// <returns>A string representing this filter.</returns>
        public override string ToString()
        {
            // Builds a DataTable filter expression. The date value goes inside single quotes, e.g.
            // the column compared with '2/3/2010', so the date is written as quoted text.
            switch (FilterType)
            {
                case FilterType.Equals:
                    return GetSafeColumnName() + " = '" + GetString() + "'";
                case FilterType.NotEqual:
                    return GetSafeColumnName() + " <> '" + GetString() + "'";
                case FilterType.LessThan:
                    return GetSafeColumnName() + " < '" + GetString() + "'";
                case FilterType.LessThanOrEqual:
                    return GetSafeColumnName() + " <= '" + GetString() + "'";
                case FilterType.GreaterThan:
                    return GetSafeColumnName() + " > '" + GetString() + "'";
                case FilterType.GreaterThanOrEqual:
                    return GetSafeColumnName() + " >= '" + GetString() + "'";
                default:
                    // Reached only for a FilterType outside the six comparisons supported by this
                    // class.
                    throw new NotImplementedException("FilterType :: " + FilterType.ToString());
            }
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Validation of this filter.
        /// </summary>
        /// <returns>True if it's valid else false.</returns>
        protected override bool Validate()
        {
            // Check that the filter type is valid.
            if (!base.Validate()) return false;

            // Check that the input value can be converted to a DateTime.
            if (CanConvertToDateTime()) return true;

            // Only valid when the base checks pass and the input converts to a DateTime.
            return false;
        }
        #endregion
	}
}
