using System;
using System.Collections;
using System.Data;

namespace MibeTo.Application
{
	/// <summary>
	/// Summary description for FilterFactory.
	/// </summary>
	public class FilterFactory
	{
        /// <summary>
        /// The order of this list matters. FilterType.None entries split it into the string, date
        /// and numeric groups.
        /// </summary>
        internal FilterTypeCollection   AllFilters = new FilterTypeCollection();

        private Hashtable               m_filters = new Hashtable(10);

        #region Constructor

        /// <summary>
        /// Private constructor for the singleton.
        /// </summary>
        private FilterFactory()
		{
            // For String
            AllFilters.Add(FilterType.Equals);
            AllFilters.Add(FilterType.NotEqual);
            // Group separator added right after Equals and NotEqual.
            AllFilters.Add(FilterType.None);
            AllFilters.Add(FilterType.Contains);
            AllFilters.Add(FilterType.NotContains);
            AllFilters.Add(FilterType.StartWith);
            AllFilters.Add(FilterType.NotStartWith);
            AllFilters.Add(FilterType.EndWith);
            AllFilters.Add(FilterType.NotEndWith);
            AllFilters.Add(FilterType.None);

            // for DateTime
            AllFilters.Add(FilterType.Before);
            AllFilters.Add(FilterType.After);
            AllFilters.Add(FilterType.None);

            // for numeric
            AllFilters.Add(FilterType.LessThan);
            AllFilters.Add(FilterType.LessThanOrEqual);
            AllFilters.Add(FilterType.GreaterThan);
            AllFilters.Add(FilterType.GreaterThanOrEqual);
        }
        #endregion

            #region Public Methods
        /// <summary>
        /// Create an implementation of IFilter from the columns's DataType.
        /// </summary>
        /// <param name="column">The column that we want to create a filter from.</param>
        /// <returns>The implementation of IFilter correponding to the column's DataType.</returns>
        public IFilter Get(TableManager parent,DataColumn column)
        {
            IFilter filter = null;
            // Lookup uses the column's exact DataType, so a registration applies only to that type
            // and not to its subtypes.
            if ( m_filters.ContainsKey(column.DataType))
            {
                IFilter f = (IFilter)m_filters[column.DataType];
                // A null prototype registered for the type falls through to the default filter.
                if ( f != null )
                {
                    // Create a new insatnce of a filter.
                    filter = f.Create(parent, column);
                }
            }

            // If no filter (user-define or not) return the default filter.
            if ( filter == null )
            {
                // Used when nothing is registered for the type or the registered prototype is
                // null.
                filter = GetDefaultFilter(parent,column);
            }
            return filter;
        }

        /// <summary>
        /// Register a filter implementation for a type
        /// </summary>
        /// <param name="filter">The implementation of the filter.</param>
        /// <param name="type">The type to register.</param>
        public void Register(IFilter filter, System.Type type)
        {
            // Unregistering first lets Register replace an existing entry, where Hashtable.Add
            // would throw on a duplicate key. A null type throws here, before anything changes.
            UnRegister(type);
            m_filters.Add(type,filter);
        }

        /// <summary>
        /// Unregister the type
        /// </summary>
        /// <param name="type">The DataType to unregister.</param>
        public void UnRegister(System.Type type)
        {
            if ( type == null )
                throw new ArgumentNullException("type");

            if ( m_filters.ContainsKey(type))
            {
                m_filters.Remove(type);
            }
        }
        #endregion

            #region Private methods
        private IFilter GetDefaultFilter(TableManager parent, DataColumn column)
        {
            // Matches on full type names. Any type not listed, including String, gets a
            // StringFilter.
            switch (column.DataType.ToString())
            {
                case "System.Byte":
                case "System.Int16":
                case "System.Int32":
                case "System.Int64":
                case "System.UInt16":
                case "System.UInt32":
                case "System.UInt64":
                    return new IntFilter(parent,column);
                case "System.Single":
                case "System.Double":
                case "System.Decimal":
                    return new FloatFilter(parent,column);
                case "System.DateTime":
                    return new DateFilter(parent,column);
                // Must be at the end
                default:
                    // The default branch is the catch-all for every type not named above.
                    return new StringFilter(parent,column);
            }
        }
        #endregion

            #region Instance
        public static FilterFactory Instance
        {
            get 
            {
                return instance;
            }
        }

        /// <summary>
        /// Created eagerly during type initialisation, so the constructor runs once and Instance
        /// never returns null.
        /// </summary>
        private static FilterFactory instance = new FilterFactory();
        #endregion
    }
}
