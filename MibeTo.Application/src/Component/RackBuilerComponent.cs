using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using MibeTo.Framework.Core;

namespace MibeTo.Application.Component
{
	/// <summary>
	/// Drawing surface of the rack editor. It keeps the values being edited apart from the rack
	/// until they are saved (BindDataToRackBuilder, then after the builder's Save
	/// BindDataToRackBuilder2), and draws the rack as it will be: labels from the naming and
	/// the corner where it starts, spaces, staggered rows or columns. A click on a position
	/// without a bottle leaves it without a slot, or gives it one back.
	/// </summary>
	public class RackBuilerComponent : Control
	{
		private const int MAX_ITEM_SIZE = 60;

		#region variables
		private RackBuilder m_builder = null;
		private string m_name = string.Empty;
		private byte m_rows = 0;
		private byte m_columns = 0;
		private byte m_rowSpace = 0;
		private byte m_columnSpace = 0;
		private byte m_priority = 1;
		private RackType m_rackType = RackType.Default;
		private RackNamingType m_namingType = RackNamingType.BothLetter;
		private StartLegendPositionType m_start = StartLegendPositionType.Default;
		/// <summary>
		/// Positions ("row,column") left without a slot.
		/// </summary>
		private Hashtable m_gaps = new Hashtable();
		private RackLayout m_layout = new RackLayout();
		private bool m_suspended = false;
		#endregion

		internal RackBuilerComponent()
		{
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			UpdateStyles();
		}

		/// <summary>
		/// Takes the values of the builder's rack. A stored rack keeps the positions it has no
		/// slot for; a new one gets them all.
		/// </summary>
		internal void SetDataSource(RackBuilder builder)
		{
			m_builder = builder;
			Rack rack = builder.Rack;
			m_name = rack.Name;
			m_rows = rack.Rows;
			m_columns = rack.Columns;
			m_rowSpace = rack.RowSpace;
			m_columnSpace = rack.ColumnSpace;
			m_priority = rack.Order;
			m_rackType = rack.RackType;
			m_namingType = rack.NamingType;
			m_start = rack.StartLegendPosition;
			m_gaps.Clear();
			if(rack.State != ObjectState.New)
			{
				for(int row = 0; row < m_rows; row++)
				{
					for(int column = 0; column < m_columns; column++)
					{
						if(!rack.Exist((byte)column, (byte)row))
						{
							m_gaps[Key(row, column)] = null;
						}
					}
				}
			}
			Changed();
		}

		private static string Key(int row, int column)
		{
			return row.ToString() + "," + column.ToString();
		}

		/// <summary>
		/// Repaints unless painting is suspended; ResumePaint repaints once for all.
		/// </summary>
		private void Changed()
		{
			if(!m_suspended)
			{
				Invalidate();
			}
		}

		#region values
		internal void SetName(string name)
		{
			m_name = name;
		}

		internal void SetNamingType(RackNamingType namingType)
		{
			m_namingType = namingType;
			Changed();
		}

		internal void SetRackType(RackType rackType)
		{
			m_rackType = rackType;
			Changed();
		}

		internal void SetStartLegendPositionType(StartLegendPositionType start)
		{
			m_start = start;
			Changed();
		}

		internal void SetInterval(byte rowSpace, byte columnSpace)
		{
			m_rowSpace = rowSpace;
			m_columnSpace = columnSpace;
			Changed();
		}

		internal void SetPriority(byte priority)
		{
			m_priority = priority;
		}

		/// <summary>
		/// False, and nothing changes, when bottles stand in the rows that would go.
		/// </summary>
		internal bool SetRows(byte rows)
		{
			if(m_builder == null || !m_builder.AllowResizeRows(rows))
			{
				return false;
			}
			m_rows = rows;
			Changed();
			return true;
		}

		internal bool SetColumns(byte columns)
		{
			if(m_builder == null || !m_builder.AllowResizeColumns(columns))
			{
				return false;
			}
			m_columns = columns;
			Changed();
			return true;
		}

		internal byte Rows
		{
			get { return m_rows; }
		}

		internal byte Columns
		{
			get { return m_columns; }
		}
		#endregion

		#region builder
		/// <summary>
		/// Writes the edited values into the builder's rack, before the builder saves it.
		/// </summary>
		internal void BindDataToRackBuilder()
		{
			m_builder.SetRackName(m_name);
			m_builder.SetRowsSize(m_rows);
			m_builder.SetColumnsSize(m_columns);
			m_builder.SetSpace(m_rowSpace, m_columnSpace);
			m_builder.SetRackType(m_rackType);
			m_builder.SetNamingType(m_namingType);
			m_builder.SetLegendPositionType(m_start);
			m_builder.SetOrder(m_priority);
		}

		/// <summary>
		/// Once the builder saved the rack (so it has its uid): gives a slot to every position
		/// that is not left out, takes the empty slots of those left out, and tells the rack's
		/// listeners.
		/// </summary>
		internal void BindDataToRackBuilder2()
		{
			Rack rack = m_builder.Rack;
			for(int row = 0; row < rack.Rows; row++)
			{
				for(int column = 0; column < rack.Columns; column++)
				{
					bool gap = m_gaps.ContainsKey(Key(row, column));
					if(!gap && !rack.Exist((byte)column, (byte)row))
					{
						m_builder.CreateRackItem((byte)row, (byte)column).Save();
					}
					else if(gap && rack.Exist((byte)column, (byte)row) && !rack.ExistWine((byte)column, (byte)row))
					{
						m_builder.RemoveRackItem((byte)row, (byte)column);
					}
				}
			}
			m_builder.NotifyChange();
		}
		#endregion

		#region painting
		internal void SuspendPaint()
		{
			m_suspended = true;
		}

		internal void ResumePaint(bool refresh)
		{
			m_suspended = false;
			if(refresh)
			{
				Invalidate();
			}
		}

		/// <summary>
		/// Fits the slots to the control's size and the edited values.
		/// </summary>
		internal void SetScaleSize()
		{
			m_layout.Set(m_rows, m_columns, m_rowSpace, m_columnSpace, m_rackType, m_start);
			m_layout.Fit(ClientRectangle, MAX_ITEM_SIZE);
		}

		internal void ForceToRefresh()
		{
			SetScaleSize();
			Invalidate();
		}

		private bool HoldsWine(int row, int column)
		{
			return m_builder != null && m_builder.Rack.ExistWine((byte)column, (byte)row);
		}

		/// <summary>
		/// A slot with a bottle is filled grey, a free one white, a position left without a slot
		/// has only a dotted outline; a disabled editor draws in light grey.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(BackColor);
			if(m_builder == null || m_rows == 0 || m_columns == 0)
			{
				return;
			}
			g.SmoothingMode = SmoothingMode.AntiAlias;
			SetScaleSize();
			Color line = Enabled ? Color.Gray : Color.LightGray;
			using(SolidBrush text = new SolidBrush(Enabled ? ForeColor : Color.LightGray))
			{
				m_layout.DrawLegends(g, m_namingType, text);
			}
			using(Pen pen = new Pen(line))
			using(Pen dotted = new Pen(line))
			using(SolidBrush bottle = new SolidBrush(Enabled ? Color.DarkGray : Color.Gainsboro))
			{
				dotted.DashStyle = DashStyle.Dot;
				for(int row = 0; row < m_rows; row++)
				{
					for(int column = 0; column < m_columns; column++)
					{
						Rectangle r = m_layout.GetItemBounds((byte)row, (byte)column);
						r.Inflate(-Math.Max(1, r.Width / 8), -Math.Max(1, r.Height / 8));
						if(m_gaps.ContainsKey(Key(row, column)))
						{
							g.DrawRectangle(dotted, r);
							continue;
						}
						g.FillRectangle(HoldsWine(row, column) ? bottle : Brushes.White, r);
						g.DrawRectangle(pen, r);
					}
				}
			}
		}

		/// <summary>
		/// A left click on a position without a bottle adds it to, or takes it from, the
		/// positions left without a slot.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if((e.Button & MouseButtons.Left) == MouseButtons.Left && m_builder != null)
			{
				SetScaleSize();
				for(int row = 0; row < m_rows; row++)
				{
					for(int column = 0; column < m_columns; column++)
					{
						if(m_layout.GetItemBounds((byte)row, (byte)column).Contains(e.X, e.Y) && !HoldsWine(row, column))
						{
							string key = Key(row, column);
							if(m_gaps.ContainsKey(key))
							{
								m_gaps.Remove(key);
							}
							else
							{
								m_gaps[key] = null;
							}
							Changed();
							break;
						}
					}
				}
			}
			base.OnMouseDown(e);
		}
		#endregion
	}
}
