using System;
using System.Text;
using System.Collections;

namespace MibeTo.Application
{
	/// <summary>
	/// Summary description for FilterCollection.
	/// </summary>
	public class FilterCollection 
	{
        /// <summary>
        /// Holds IFilter objects with no duplicates, because Add checks Contains first.
        /// </summary>
        private ArrayList m_list = new ArrayList();

        #region Constructors

        /// <summary>
        /// Create an instance of a FilterCollection
        /// </summary>
        internal FilterCollection() : base()
		{
		}
        #endregion

            #region Events
        /// <summary>
        /// Event raise when an element is added in the list.
        /// </summary>
        public event FilterEventHandler ListChangedEx;

        /// <summary>
        /// Raise the event.
        /// </summary>
        /// <param name="args">The event arguments.</param>
        protected virtual void OnListChangedEx(FilterEventArgs args)
        {
            // Raised after ListChanged, and carries which filter changed and whether it was added,
            // removed or cleared.
            if (ListChangedEx != null) ListChangedEx(this, args);
        }
        #endregion

        #region Public Operations

        /// <summary>
        /// Add an element to the collection.
        /// </summary>
        /// <param name="filter">The filter that we should add.</param>
        public void Add(IFilter filter)
        {
            // A null filter is rejected so that listeners always get a real filter on add.
            if (filter == null) throw new ArgumentNullException("filter");

            // Only add if it's not already inside the list.
            if (!m_list.Contains(filter))
            {
                m_list.Add(filter);
                // ListChanged fires before ListChangedEx, and neither fires when the filter was
                // already in the list.
                OnListChanged();
                OnListChangedEx(new FilterEventArgs(filter, FilterEventArgs.EVT_ADD));
            }
        }

        /// <summary>
        /// Remove an element from the collection
        /// </summary>
        /// <param name="filter">The filter that we should remove.</param>
        public void Remove(IFilter filter)
        {
            // A null filter is rejected, so a removal event never carries null.
            if (filter == null) throw new ArgumentNullException("filter");

            // The element need to be in the collection to be removed
            if (m_list.Contains(filter))
            {
                m_list.Remove(filter);
                OnListChanged();
                // No events fire when the filter was not in the collection.
                OnListChangedEx(new FilterEventArgs(filter, FilterEventArgs.EVT_REMOVE));
            }
        }

        /// <summary>
        /// Check if the filter is contained in this collection.
        /// </summary>
        /// <param name="filter">The filter that we should look in the collection.</param>
        /// <returns>True if the collection contains the filter, else false.</returns>
        public bool Contains(IFilter filter)
        {
            return m_list.Contains(filter);
        }

        /// <summary>
        /// Clear all the elements of the collection.
        /// </summary>
        public void Clear()
        {
            // Clear raises both events even when the list is already empty. The ListChangedEx
            // argument has a null Filter and EVT_CLEAR.
            m_list.Clear();
            OnListChanged();
            OnListChangedEx(new FilterEventArgs(null, FilterEventArgs.EVT_CLEAR));
        }

        /// <summary>
        /// Return an element of this collection.
        /// </summary>
        public IFilter this[int index]
        {
            get
            {
                // Valid indexes run from 0 to Count - 1. Anything else throws
                // ArgumentOutOfRangeException instead of the ArrayList exception.
                if ((index > -1) && (index < m_list.Count)) return (IFilter)m_list[index];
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
            if (ListChanged != null) ListChanged(this, EventArgs.Empty);
        }
        #endregion

            #region ToString
        /// <summary>
        /// Return a string representation of this filter collection.
        /// </summary>
        /// <returns>A string representing this filter collection.</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < Count; i++)
            {
                // Lists column captions only, e.g. two filters give "Name, Date".
                sb.Append(this[i].Column.Caption);
                sb.Append(", ");
            }
            
            // Remove the last ', '
            if ( sb.Length > 0 ) sb.Remove(sb.Length - 2,2);
            // An empty collection gives an empty string, since the trailing ", " is removed only
            // when something was appended.
            return sb.ToString();
        }
        #endregion
    }
}
