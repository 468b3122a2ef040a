/*
 * Carries the filter and an event code that FilterCollection sends to ListChangedEx handlers after
 * an add, remove or clear.
 */
namespace MibeTo.Application
{
	/// <summary>
	/// Summary description for FilterEventArgs.
	/// </summary>
	public class FilterEventArgs 
	{
		/// <summary>
		/// With EVT_CLEAR, Filter is null, as Clear passes no filter.
		/// </summary>
		public const int EVT_CLEAR  = 0;
        public const int EVT_REMOVE = -1;
        public const int EVT_ADD = 1; 

        IFilter     m_filter = null;
        int         m_eventId = 0;

        public FilterEventArgs ( IFilter filter, int eventId )
        {
            m_filter    = filter;
            m_eventId   = eventId;
        }

        public int EventId
        {
            get { return m_eventId;}
        }

        public IFilter Filter
        {
            get { return m_filter;}
        }
	}
}
