using System;
using System.Collections;
using System.Drawing;

using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	/// <summary>
	/// Ordered list of legends; the first legend whose Match returns true decides a wine's colour,
	/// so Sort order sets priority.
	/// </summary>
	public class LegendCollection
	{
		private ArrayList m_list = null;
		private IApplication m_application = null;

		internal LegendCollection(IApplication application)
		{
			m_application = application;
			m_list        = new ArrayList();
		}

		/// <summary>
		/// Gets associated Application
		/// </summary>
		public IApplication Application
		{
			get { return m_application; }
		}

		/// <summary>
		/// Gets number of item in the collection
		/// </summary>
		public int Count
		{
			get { return m_list.Count; }
		}

		internal void Clear()
		{
			m_list.Clear();
		}

		/// <summary>
		/// Gets the legend based on index
		/// </summary>
		public ILegend this[int index]
		{
			get
			{
				// Out-of-range indexes, including negatives, return null instead of throwing.
				if (index > -1 && index < m_list.Count)
				{
					return (ILegend)m_list[index];
				}

				return null;
			}
		}

		internal void Add(ILegend legend)
		{
			// Duplicates are ignored, so the same legend object is never held twice.
			if (m_list.Contains(legend) == false)
			{
				m_list.Add(legend);
			}
		}

		internal void Remove(ILegend legend)
		{
			if (m_list.Contains(legend) == true)
			{
				m_list.Remove(legend);
			}
		}

		/// <summary>
		/// Returns first matching item in the legend
		/// </summary>
		/// <param name="wine">Wine</param>
		/// <returns>Color</returns>
		public Color Match(Wine wine)
		{
			Color color = Color.Empty;

			for (int i = 0; i < m_list.Count; i++)
			{
				ILegend legend = (ILegend)m_list[i];
				if (legend.Match(wine) == true)
				{
					color = legend.GetColor();
					break;
				}
			}

			return color;
		}

		/// <summary>
		/// Returns first matching items in the legend
		/// </summary>
		/// <param name="wine">Wine</param>
		/// <returns>Array of Color</returns>
		public Color[] Matches(Wine wine)
		{
			// Always two slots: up to two legend colours, and if fewer than two match, the wine's
			// own colour fills the next slot; e.g. one match gives [legend, wine colour].
			Color[] colors = new Color[2];
			colors[0] = Color.Empty;
			colors[1] = Color.Empty;

			int index = 0;
			for (int i = 0; i < m_list.Count; i++)
			{
				ILegend legend = (ILegend)m_list[i];
				if (legend.Match(wine) == true)
				{
					colors[index++] = legend.GetColor();
					if (index == 2)
					{
						break;
					}
				}
			}

			// With no match, slot 0 gets the wine colour and slot 1 stays Color.Empty.
			if (index < 2)
			{
				colors[index] = Utility.GetWineColor(wine);
			}

			return colors;
		}

		/// <summary>
		/// Returns matching items in the legend
		/// </summary>
		/// <param name="wine">Wine</param>
		/// <returns>Array of Object</returns>
		public ArrayList MatchEx(Wine wine)
		{
			// Element 0 is always the wine's default colour; every matching legend follows in list
			// order, so the count is matches plus one.
			ArrayList colors = new ArrayList(5);

			// Add default color
			colors.Add(Utility.GetWineColor(wine));

			for (int i = 0; i < m_list.Count; i++)
			{
				ILegend legend = (ILegend)m_list[i];
				if (legend.Match(wine) == true)
				{
					colors.Add(legend.GetColor());
				}
			}

			return colors;
		}

		internal void Sort()
		{
			m_list.Sort(new LegendComparer());
		}
	}

	/// <summary>
	/// Orders by Index first, then by UserName, so legends with equal Index still sort in a stable
	/// name order.
	/// </summary>
	internal class LegendComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			ILegend xx = (ILegend)x;
      ILegend yy = (ILegend)y;

			// Quel que soit l'index de tri, une priorité de tri est assurée
			// sur l'index
			int result = xx.Index.CompareTo(yy.Index);

      if (result == 0)
			{
        result = String.Compare(xx.UserName, yy.UserName);
			}

			return result;
		}
	}
}
