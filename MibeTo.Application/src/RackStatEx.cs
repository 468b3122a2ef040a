/*
 * Tallies the wine colors of a rack in a single pass run by the constructor. m_list counts
 * occupied slots per color and m_wineslist counts distinct wines per color. Both getters return 0
 * for a color that was never seen.
 */
using System;
using System.Collections;
using MibeTo.Framework.Core;
using MibeTo.Application.Charting;

namespace MibeTo.Application
{
	/// <summary>
	/// Description résumée de RackStatEx.
	/// </summary>
	internal sealed class RackStatEx
	{
		private Rack m_rack = null;
		private Hashtable m_list = new Hashtable();
		private Hashtable m_wineslist = new Hashtable();

		public RackStatEx(Rack rack)
		{
			if(rack == null)
			{
				throw new ArgumentNullException("rack");
			}

			m_rack = rack;
			Build();
		}

		public int GetCount(ColorType color)
		{
			int count = 0;

			if(m_list.ContainsKey(color))
			{
				count = (int) m_list[color];
			}

			return count;
		}

		public int GetCountByWine(ColorType color)
		{
			int count = 0;

			if(m_wineslist.ContainsKey(color))
			{
				count = (int) m_wineslist[color];
			}

			return count;
		}

		/// <summary>
		/// Scans every cell row by row; note that Get takes the column first, then the row.
		/// Example: two slots holding the same red wine plus one slot with a white wine give slot
		/// counts red 2 and white 1, and wine counts red 1 and white 1.
		/// </summary>
		private void Build()
		{
			ArrayList wineList = new ArrayList();

			for(byte r = 0; r < m_rack.Rows; r++)
			{
				for(byte c = 0; c < m_rack.Columns; c++)
				{
					Wine wine = null;
					RackItem item = m_rack.Get(c, r);
					
					// Empty slots and slots without a wine are skipped.
					if((item != null) && ((wine = item.Wine) != null))
					{
						if(m_list.ContainsKey(wine.WineColor))
						{
							int count = (int) m_list[wine.WineColor];
							
							m_list[wine.WineColor] = ++count;
						}
						else
						{
							m_list.Add(wine.WineColor, 1);
						}

						// HANDLE WINE VALUE
						if(!wineList.Contains(wine))
						{
							// Distinctness relies on ArrayList.Contains, that is, on Equals for
							// Wine. wineList exists only for this scan.
							wineList.Add(wine);

							if(m_wineslist.ContainsKey(wine.WineColor))
							{
								int count = (int) m_wineslist[wine.WineColor];
							
								m_wineslist[wine.WineColor] = ++count;
							}
							else
							{
								m_wineslist.Add(wine.WineColor, 1);
							}
						}
					}
				}
			}

			wineList.Clear();
		}
	}
}
