/*
 * Holds one search hit with name, vendor, unit type, price, year, rank and page rank; values are
 * written through internal setters as the search response is read and exposed through read-only
 * properties.
 */
namespace MibeTo.Messaging.Core
{
	public class Result
	{
		/// <summary>
		/// Stored as ushort, so years outside 0 to 65535 cannot be held; FinderEngine stores 0 for
		/// those.
		/// </summary>
		private ushort m_year = 0;
		private float m_unitPrice = 0F;

		private string m_systemUid = string.Empty;
		private string m_name = string.Empty;
		private string m_vendor = string.Empty;
		private string m_unitType = string.Empty;

		/// <summary>
		/// Rank is the first sort key in ResultComparer, ahead of unit price and name.
		/// </summary>
		private int m_rank = 0;
		private int m_pageRank = 0;

		/// <summary>
		/// The internal constructor means instances come only from within this assembly.
		/// </summary>
		internal Result()
		{
		}

		internal void SetRank(int rank)
		{
			m_rank = rank;
		}

		internal void SetPageRank(int pageRank)
		{
			m_pageRank = pageRank;
		}

		internal void SetYear(ushort year)
		{
			m_year = year;
		}

		internal void SetUnitPrice(float price)
		{
			m_unitPrice = price;
		}

		internal void SetName(string name)
		{
			m_name = name;
		}

		internal void SetVendor(string vendor)
		{
			m_vendor = vendor;
		}

		internal void SetUnitType(string unitType)
		{
			m_unitType = unitType;
		}

		internal void SetSystemUid(string uid)
		{
			m_systemUid = uid;
		}

		public string SystemUid
		{
			get
			{
				return m_systemUid;
			}
		}

		public string Name
		{
			get
			{
				return m_name;
			}
		}

		public string UnitType
		{
			get
			{
				return m_unitType;
			}
		}

		public string Vendor
		{
			get
			{
				return m_vendor;
			}
		}

		public float UnitPrice
		{
			get
			{
				return m_unitPrice;
			}
		}

		public ushort Year
		{
			get
			{
				return m_year;
			}
		}

		public int Rank
		{
			get
			{
				return m_rank;
			}
		}

		public int PageRank
		{
			get
			{
				return m_pageRank;
			}
		}
	}
}
