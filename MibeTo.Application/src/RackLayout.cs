using System;
using System.Drawing;

using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	/// <summary>
	/// Places the slots of a rack in a rectangle: square slots, a band of row labels on the left
	/// and one of column labels on top (each one slot wide), half a slot of space after every
	/// RowSpace rows and every ColumnSpace columns, half a slot of offset on the staggered rows or
	/// columns of the rack types, and rows and columns counted from the corner where the legend
	/// starts. The renderers and the rack editor draw through it.
	/// </summary>
	internal sealed class RackLayout
	{
		#region variables
		private byte m_rows = 0;
		private byte m_columns = 0;
		private byte m_rowSpace = 0;
		private byte m_columnSpace = 0;
		private RackType m_rackType = RackType.Default;
		private StartLegendPositionType m_start = StartLegendPositionType.Default;
		private int m_size = 1;
		private Point m_origin = Point.Empty;
		#endregion

		internal void SetRack(Rack rack)
		{
			Set(rack.Rows, rack.Columns, rack.RowSpace, rack.ColumnSpace, rack.RackType, rack.StartLegendPosition);
		}

		internal void Set(byte rows, byte columns, byte rowSpace, byte columnSpace, RackType rackType, StartLegendPositionType start)
		{
			m_rows = rows;
			m_columns = columns;
			m_rowSpace = rowSpace;
			m_columnSpace = columnSpace;
			m_rackType = rackType;
			m_start = start;
		}

		/// <summary>
		/// Side of a slot, in pixels, since the last Fit.
		/// </summary>
		internal int ItemSize
		{
			get { return m_size; }
		}

		/// <summary>
		/// Takes the largest slot (at most maxSize) with which the labels, the slots, the spaces
		/// and the offsets fit in bounds, and centres the whole in it. Example: 10 columns with a
		/// space every 5 in 300 px give 11.5 slots across, so slots of 26 px.
		/// </summary>
		internal void Fit(Rectangle bounds, int maxSize)
		{
			double across = m_columns + 1 + Spaces(m_columns, m_columnSpace) / 2.0 + (IsRowStaggered ? 0.5 : 0);
			double down = m_rows + 1 + Spaces(m_rows, m_rowSpace) / 2.0 + (IsColumnStaggered ? 0.5 : 0);
			int size = (int)Math.Floor(Math.Min(bounds.Width / across, bounds.Height / down));
			if(size > maxSize)
			{
				size = maxSize;
			}
			if(size < 1)
			{
				size = 1;
			}
			m_size = size;

			int width = (int)Math.Ceiling(across * size);
			int height = (int)Math.Ceiling(down * size);
			m_origin = new Point(bounds.X + Math.Max(0, (bounds.Width - width) / 2), bounds.Y + Math.Max(0, (bounds.Height - height) / 2));
		}

		/// <summary>
		/// A space of 0, or one at least the count, leaves no space.
		/// </summary>
		private static int Spaces(byte count, byte space)
		{
			if(count == 0 || space == 0)
			{
				return 0;
			}
			return (count - 1) / space;
		}

		private bool IsRowStaggered
		{
			get { return m_rackType == RackType.XOffsetEven || m_rackType == RackType.XOffsetOdd; }
		}

		private bool IsColumnStaggered
		{
			get { return m_rackType == RackType.YOffsetEven || m_rackType == RackType.YOffsetOdd; }
		}

		private int RowTop(byte row)
		{
			int line = row;
			if(m_start == StartLegendPositionType.BottomLeft || m_start == StartLegendPositionType.BottomRight)
			{
				line = m_rows - 1 - row;
			}
			int spaces = m_rowSpace > 0 ? line / m_rowSpace : 0;
			return m_origin.Y + m_size + line * m_size + spaces * (m_size / 2);
		}

		private int ColumnLeft(byte column)
		{
			int line = column;
			if(m_start == StartLegendPositionType.TopRight || m_start == StartLegendPositionType.BottomRight)
			{
				line = m_columns - 1 - column;
			}
			int spaces = m_columnSpace > 0 ? line / m_columnSpace : 0;
			return m_origin.X + m_size + line * m_size + spaces * (m_size / 2);
		}

		/// <summary>
		/// The square of the slot; the rack types shift even or odd rows right, or even or odd
		/// columns down, by half a slot.
		/// </summary>
		internal Rectangle GetItemBounds(byte row, byte column)
		{
			int x = ColumnLeft(column);
			int y = RowTop(row);
			if((m_rackType == RackType.XOffsetEven && row % 2 == 0) || (m_rackType == RackType.XOffsetOdd && row % 2 != 0))
			{
				x += m_size / 2;
			}
			if((m_rackType == RackType.YOffsetEven && column % 2 == 0) || (m_rackType == RackType.YOffsetOdd && column % 2 != 0))
			{
				y += m_size / 2;
			}
			return new Rectangle(x, y, m_size, m_size);
		}

		/// <summary>
		/// Row labels are letters from 'A' unless the naming numbers the rows, and column labels
		/// numbers from 1 unless it names them with letters: the rule of RackItem.GetLegend.
		/// </summary>
		internal static string GetRowLegend(RackNamingType naming, byte row)
		{
			if(naming == RackNamingType.Number || naming == RackNamingType.NumberLetter)
			{
				return Convert.ToString(row + 1);
			}
			return Convert.ToChar(65 + row).ToString();
		}

		internal static string GetColumnLegend(RackNamingType naming, byte column)
		{
			if(naming == RackNamingType.BothLetter || naming == RackNamingType.NumberLetter)
			{
				return Convert.ToChar(65 + column).ToString();
			}
			return Convert.ToString(column + 1);
		}

		/// <summary>
		/// Writes the row labels in the left band and the column labels in the top band, centred
		/// on their slots, in a font sized to the slots.
		/// </summary>
		internal void DrawLegends(Graphics g, RackNamingType naming, Brush brush)
		{
			using(Font font = new Font("Tahoma", Math.Max(6f, m_size * 0.45f), FontStyle.Regular, GraphicsUnit.Pixel))
			using(StringFormat format = new StringFormat())
			{
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				for(int row = 0; row < m_rows; row++)
				{
					Rectangle r = new Rectangle(m_origin.X, RowTop((byte)row), m_size, m_size);
					g.DrawString(GetRowLegend(naming, (byte)row), font, brush, r, format);
				}
				for(int column = 0; column < m_columns; column++)
				{
					Rectangle r = new Rectangle(ColumnLeft((byte)column), m_origin.Y, m_size, m_size);
					g.DrawString(GetColumnLegend(naming, (byte)column), font, brush, r, format);
				}
			}
		}
	}
}
