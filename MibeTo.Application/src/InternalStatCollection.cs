using System;
using System.Collections;

namespace MibeTo.Application
{
	/// <summary>
	/// Keeps track of internal counters.
	/// </summary>
	internal sealed class InternalStatCollection
	{
		private ArrayList m_list = new ArrayList();

		internal InternalStatCollection()
		{
		}

		/// <summary>
		/// Returns the number of internal counters in the collection.
		/// </summary>
        public int Count
        {
            get
            {
                return m_list.Count;
            }
        }

		/// <summary>
		/// Accessor for a counter
		/// </summary>
		public IInternalStat this[int index]
		{
			get
			{
				// An index outside 0..Count-1 throws ArgumentNullException naming "index", not an
				// out-of-range exception.
				if (index > -1 && index < m_list.Count)
				{
					return (IInternalStat) m_list[index];
				}

    			throw new ArgumentNullException("index");
			}
		}

		/// <summary>
		/// Adds a stat to the list
		/// </summary>
		public void Add(IInternalStat stat)
		{
			// Null is refused, so every stored entry casts to a non-null IInternalStat.
			if (stat == null)
			{
				throw new ArgumentNullException("stat");
			}

			// Duplicates are allowed, unlike HotKeyCollection.
			m_list.Add(stat);
		}
	}
}
