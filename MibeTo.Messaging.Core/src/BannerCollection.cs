/*
 * Keeps banners in insertion order with no two sharing a Uid; the indexer returns null rather than
 * throwing for an out-of-range index.
 */
using System;
using System.Collections;

namespace MibeTo.Messaging.Core
{
	public class BannerCollection
	{
		private ArrayList m_banners = new ArrayList();

		internal BannerCollection()
		{
		}

		public void Add(Banner banner)
		{
			if (banner == null)
			{
				return;
			}

			bool contains = false;

			// A linear scan drops a banner whose Uid matches one already stored, so the first
			// occurrence wins.
			for (int i = 0; i < m_banners.Count; i++)
			{
				if (((Banner)m_banners[i]).Uid == banner.Uid)
				{
					contains = true;
				}
			}

			if (!contains)
			{
				m_banners.Add(banner);
			}
		}

		public Banner this[int index]
		{
			get
			{
				if (index > -1 && index < m_banners.Count)
				{
					return (Banner)m_banners[index];
				}
				return null;
			}
		}

		internal void Remove(Banner banner)
		{
			m_banners.Remove(banner);
		}

		public int Count
		{
			get
			{
				return m_banners.Count;
			}
		}
	}
}
