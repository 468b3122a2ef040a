using System.Data;

namespace MibeTo.Application
{
	/// <summary>
	/// Summary description for FloatFilter.
	/// </summary>
	public class FloatFilter : NumericFilter
    {
        #region Constructors

        /// <summary>
        /// Create a new instance of the FloatFilter.
        /// </summary>
        /// <param name="parent">The TableManager which hold the DataTable where the column is.</param>
        /// <param name="column">The column which this filter applies.</param>
        public FloatFilter(TableManager parent, DataColumn column):base(parent,column)
		{
		}
        #endregion

            #region Public Filter

        /// <summary>
        /// Create a new instance of the FloatFilter
        /// </summary>
        /// <param name="parent">The TableManager which hold the DataTable where the column is.</param>
        /// <param name="column">The column which this filter applies.</param>
        /// <returns>The new instance of the FloatFilter.</returns>
        public override IFilter Create(TableManager parent, DataColumn column)
        {
            // Factory method so a registered FloatFilter prototype can produce a fresh filter
            // bound to another column.
            return new FloatFilter(parent,column);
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

            // Check that the input value can be converted to a float.
            if (CanConvertToFloat()) return true;

            // Only valid when the base checks pass and the input converts to a float.
            return false;
        }
        #endregion		
	}
}
