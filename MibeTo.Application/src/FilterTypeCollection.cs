using System;
using System.Collections;

namespace MibeTo.Application
{
	/// <summary>
	/// Summary description for FilterTypeCollection.
	/// </summary>
	public class FilterTypeCollection
	{
        private ArrayList m_list = new ArrayList();

        #region Constructor
		internal FilterTypeCollection()
		{
		}
        #endregion
                
            #region Public Operations

        /// <summary>
        /// Add an element to the collection.
        /// </summary>
        /// <param name="filter">The filter that we should add.</param>
        public void Add(FilterType filter)
        {
            // Add does not check Contains, so duplicates are allowed. The factory relies on this
            // to add FilterType.None several times.
            m_list.Add(filter);
            OnListChanged();
        }

        /// <summary>
        /// Remove an element from the collection
        /// </summary>
        /// <param name="filter">The filter that we should remove.</param>
        public void Remove(FilterType filter)
        {
            // Remove takes out only the first matching entry. If the value is absent, no event
            // fires.
            if ( m_list.Contains(filter))
            {
                m_list.Remove(filter);
                OnListChanged();
            }
        }

        /// <summary>
        /// Check if the filter is contained in this collection.
        /// </summary>
        /// <param name="filter">The filter that we should look in the collection.</param>
        /// <returns>True if the collection contains the filter, else false.</returns>
        public bool Contains(FilterType filter)
        {
            return m_list.Contains(filter);
        }

        /// <summary>
        /// Clear all the elements of the collection.
        /// </summary>
        public void Clear()
        {
            m_list.Clear();
            OnListChanged();
        }

        /// <summary>
        /// Return an element of this collection.
        /// </summary>
        public FilterType this[int index]
        {
            get 
            {
                // Valid indexes run from 0 to Count - 1. Anything else throws
                // ArgumentOutOfRangeException.
                if ((index > -1) && (index < m_list.Count)) return (FilterType)m_list[index];
                throw new ArgumentOutOfRangeException("index");
            }
        }

        /// <summary>
        /// Get the number of filter inside this collection.
        /// </summary>
        public int Count
        {
            get { return m_list.Count; }
        }
        #endregion

        #region ListChanged event
        /// <summary>
        /// ListChanged event
        /// </summary>
        public event EventHandler ListChanged;

        /// <summary>
        /// Raise the ListChanged event.
        /// </summary>
        protected void OnListChanged()
        {
            // Raised on every Add and on every Clear, even when the list is already empty.
            if (ListChanged != null) ListChanged(this,EventArgs.Empty);    
        }
        #endregion
    }
}
