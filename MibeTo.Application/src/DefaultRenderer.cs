using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	/// <summary>
	/// Base of the cellar renderers, the built-in ones and those of the add-ins (other
	/// assemblies, so what subclasses use is protected). Draw keeps the rack, the active wine,
	/// the legends and the mode, sizes the slots (DetermineItemSize), then Render writes the row
	/// and column labels and hands every position, row by row from column 0, to DrawItem, which
	/// picks one of the drawing helpers below. The helpers draw only where the rack has a slot
	/// and remember its bounds for GetItemAt.
	/// </summary>
	public abstract class DefaultRenderer : ICellarRenderer
	{
		/// <summary>
		/// Largest side of a slot, in pixels, however big the area is.
		/// </summary>
		private const int MAX_ITEM_SIZE = 60;

		#region variables
		private string m_name = string.Empty;
		private Rack m_rack = null;
		private Wine m_wine = null;
		private LegendCollection m_legends = null;
		private RendererMode m_mode = RendererMode.Normal;
		private Size m_itemSize = Size.Empty;
		private RackLayout m_layout = new RackLayout();
		/// <summary>
		/// Bounds and slot of every slot drawn by the last Draw, in drawing order.
		/// </summary>
		private ArrayList m_bounds = new ArrayList();
		private ArrayList m_items = new ArrayList();
		#endregion

		protected DefaultRenderer(string name)
		{
			m_name = name;
		}

		#region properties
		protected Rack Rack
		{
			get { return m_rack; }
		}

		protected RendererMode Mode
		{
			get { return m_mode; }
		}

		/// <summary>
		/// May be null: the rack selector draws without legends.
		/// </summary>
		protected LegendCollection Legends
		{
			get { return m_legends; }
		}

		/// <summary>
		/// Size of one slot, set by DetermineItemSize.
		/// </summary>
		protected Size ItemSize
		{
			get { return m_itemSize; }
		}
		#endregion

		#region ICellarRenderer
		/// <summary>
		/// With no rack nothing is drawn and GetItemAt finds nothing.
		/// </summary>
		public void Draw(Graphics g, Rectangle bounds, Rack rack, Wine activeWine, LegendCollection legends, RendererMode mode)
		{
			m_rack = rack;
			m_wine = activeWine;
			m_legends = legends;
			m_mode = mode;
			m_bounds.Clear();
			m_items.Clear();
			if(rack == null)
			{
				return;
			}
			DetermineItemSize(bounds);
			Render(g, bounds);
		}

		/// <summary>
		/// The slot drawn under p by the last Draw, or null.
		/// </summary>
		public RackItem GetItemAt(Point p)
		{
			for(int i = 0; i < m_bounds.Count; i++)
			{
				if(((Rectangle)m_bounds[i]).Contains(p))
				{
					return (RackItem)m_items[i];
				}
			}
			return null;
		}

		public virtual string GetName()
		{
			return m_name;
		}

		public abstract object Clone();
		#endregion

		#region layout and rendering
		protected virtual void DetermineItemSize(Rectangle bounds)
		{
			m_layout.SetRack(m_rack);
			m_layout.Fit(bounds, MAX_ITEM_SIZE);
			m_itemSize = new Size(m_layout.ItemSize, m_layout.ItemSize);
		}

		protected virtual void Render(Graphics g, Rectangle bounds)
		{
			m_layout.DrawLegends(g, m_rack.NamingType, Brushes.Black);
			for(int row = 0; row < m_rack.Rows; row++)
			{
				for(int column = 0; column < m_rack.Columns; column++)
				{
					DrawItem(g, m_layout.GetItemBounds((byte)row, (byte)column), (byte)row, (byte)column);
				}
			}
		}

		/// <summary>
		/// Draws the position (row, column) in bounds, usually through one of the helpers.
		/// </summary>
		protected abstract void DrawItem(Graphics g, Rectangle bounds, byte row, byte column);
		#endregion

		#region slots
		/// <summary>
		/// The slot at (row, column), remembered with its bounds for GetItemAt; null where the
		/// rack has none.
		/// </summary>
		private RackItem Take(Rectangle bounds, byte row, byte column)
		{
			RackItem item = m_rack.Get(column, row);
			if(item != null)
			{
				m_bounds.Add(bounds);
				m_items.Add(item);
			}
			return item;
		}

		/// <summary>
		/// The shape inside the slot, a margin of an eighth of the slot away from its edges.
		/// </summary>
		private static Rectangle Inner(Rectangle bounds)
		{
			Rectangle r = bounds;
			r.Inflate(-Math.Max(1, bounds.Width / 8), -Math.Max(1, bounds.Height / 8));
			return r;
		}

		/// <summary>
		/// The two colours of a wine: those of the first two legends it matches, the second one
		/// empty when a single colour applies; without legends, the colour of the wine.
		/// </summary>
		private Color[] GetColors(Wine wine)
		{
			Color[] colors;
			if(m_legends != null)
			{
				colors = m_legends.Matches(wine);
			}
			else
			{
				colors = new Color[] { Utility.GetWineColor(wine), Color.Empty };
			}
			if(colors[0] == Color.Empty)
			{
				colors[0] = Color.Gray;
			}
			return colors;
		}

		/// <summary>
		/// The bottles of the active wine are outlined in black.
		/// </summary>
		private Pen GetOutline(RackItem item)
		{
			if(m_wine != null && item.Wine == m_wine)
			{
				return new Pen(Color.Black, 2);
			}
			return new Pen(Color.Gray);
		}

		/// <summary>
		/// Colours of a slot when choosing the slots of the active wine (Select mode): a free
		/// slot queued for it in light green, its bottles in green, its bottles queued for
		/// removal crossed with a green border, the bottles of other wines crossed in orange.
		/// </summary>
		private void GetSelection(RackItem item, out Color fill, out Color border, out bool cross)
		{
			fill = Color.Empty;
			border = Color.Gray;
			cross = false;
			WorkqueueItemType queued = WorkqueueItemType.None;
			if(m_wine != null && (item.IsEmpty || item.Wine == m_wine))
			{
				queued = m_wine.RackItemWorkqueue.GetAt(item);
			}
			if(item.IsEmpty)
			{
				if(queued == WorkqueueItemType.Add)
				{
					fill = Color.FromArgb(107, 250, 106);
				}
			}
			else if(m_wine != null && item.Wine == m_wine)
			{
				if(queued == WorkqueueItemType.Remove)
				{
					border = Color.FromArgb(1, 223, 0);
					cross = true;
				}
				else
				{
					fill = Color.FromArgb(1, 223, 0);
				}
			}
			else
			{
				border = Color.Orange;
				cross = true;
			}
		}

		private static void DrawCross(Graphics g, Rectangle r)
		{
			r.Inflate(-Math.Max(1, r.Width / 5), -Math.Max(1, r.Height / 5));
			using(Pen pen = new Pen(Color.LightGray, 2))
			{
				g.DrawLine(pen, r.X, r.Y, r.Right, r.Bottom);
				g.DrawLine(pen, r.X, r.Bottom, r.Right, r.Y);
			}
		}

		/// <summary>
		/// Two colours split the square along its diagonal: the first one top left.
		/// </summary>
		private static void FillSquare(Graphics g, Rectangle r, Color[] colors)
		{
			if(colors[1] == Color.Empty)
			{
				using(SolidBrush brush = new SolidBrush(colors[0]))
				{
					g.FillRectangle(brush, r);
				}
				return;
			}
			using(SolidBrush brush = new SolidBrush(colors[0]))
			{
				g.FillPolygon(brush, new Point[] { new Point(r.X, r.Y), new Point(r.X, r.Bottom), new Point(r.Right, r.Y) });
				brush.Color = colors[1];
				g.FillPolygon(brush, new Point[] { new Point(r.Right, r.Y), new Point(r.Right, r.Bottom), new Point(r.X, r.Bottom) });
			}
		}

		/// <summary>
		/// Two colours split the circle along the same diagonal as the square.
		/// </summary>
		private static void FillCircle(Graphics g, Rectangle r, Color[] colors)
		{
			using(SolidBrush brush = new SolidBrush(colors[0]))
			{
				if(colors[1] == Color.Empty)
				{
					g.FillEllipse(brush, r);
					return;
				}
				g.FillPie(brush, r, 135, 180);
				brush.Color = colors[1];
				g.FillPie(brush, r, 315, 180);
			}
		}
		#endregion

		#region circles
		protected void DrawCircleItem(Graphics g, Rectangle bounds, byte row, byte column)
		{
			DrawShapeItem(g, bounds, row, column, true);
		}

		protected void DrawCircleSelectionItem(Graphics g, Rectangle bounds, byte row, byte column)
		{
			DrawShapeSelectionItem(g, bounds, row, column, true);
		}

		/// <summary>
		/// On paper: black outlines, the bottles in their colours, no active wine.
		/// </summary>
		protected void DrawPrintCircleItem(Graphics g, Rectangle bounds, byte row, byte column)
		{
			DrawPrintShapeItem(g, bounds, row, column, true);
		}
		#endregion

		#region squares
		protected void DrawSquareItem(Graphics g, Rectangle bounds, byte row, byte column)
		{
			DrawShapeItem(g, bounds, row, column, false);
		}

		protected void DrawSquareSelectionItem(Graphics g, Rectangle bounds, byte row, byte column)
		{
			DrawShapeSelectionItem(g, bounds, row, column, false);
		}

		protected void DrawPrintSquareItem(Graphics g, Rectangle bounds, byte row, byte column)
		{
			DrawPrintShapeItem(g, bounds, row, column, false);
		}
		#endregion

		#region circles and squares
		private static void FillShape(Graphics g, Rectangle r, Color[] colors, bool circle)
		{
			if(circle)
			{
				FillCircle(g, r, colors);
			}
			else
			{
				FillSquare(g, r, colors);
			}
		}

		private static void DrawOutline(Graphics g, Pen pen, Rectangle r, bool circle)
		{
			if(circle)
			{
				g.DrawEllipse(pen, r);
			}
			else
			{
				g.DrawRectangle(pen, r);
			}
		}

		private void DrawShapeItem(Graphics g, Rectangle bounds, byte row, byte column, bool circle)
		{
			RackItem item = Take(bounds, row, column);
			if(item == null)
			{
				return;
			}
			Rectangle r = Inner(bounds);
			if(!item.IsEmpty)
			{
				FillShape(g, r, GetColors(item.Wine), circle);
			}
			using(Pen pen = GetOutline(item))
			{
				DrawOutline(g, pen, r, circle);
			}
		}

		private void DrawShapeSelectionItem(Graphics g, Rectangle bounds, byte row, byte column, bool circle)
		{
			RackItem item = Take(bounds, row, column);
			if(item == null)
			{
				return;
			}
			Color fill, border;
			bool cross;
			GetSelection(item, out fill, out border, out cross);
			Rectangle r = Inner(bounds);
			if(fill != Color.Empty)
			{
				FillShape(g, r, new Color[] { fill, Color.Empty }, circle);
			}
			if(cross)
			{
				DrawCross(g, r);
			}
			using(Pen pen = new Pen(border))
			{
				DrawOutline(g, pen, r, circle);
			}
		}

		private void DrawPrintShapeItem(Graphics g, Rectangle bounds, byte row, byte column, bool circle)
		{
			RackItem item = Take(bounds, row, column);
			if(item == null)
			{
				return;
			}
			Rectangle r = Inner(bounds);
			if(!item.IsEmpty)
			{
				FillShape(g, r, GetColors(item.Wine), circle);
			}
			DrawOutline(g, Pens.Black, r, circle);
		}
		#endregion

		#region perspective
		/// <summary>
		/// A box seen from the front, a little from above and from the right: the front face takes
		/// the colours, the top face is lighter and the side darker. The depth is a quarter of the
		/// slot, so the middle of the slot lies on the front face.
		/// </summary>
		private static void DrawBox(Graphics g, Rectangle bounds, Color[] colors, Pen outline)
		{
			Rectangle r = Inner(bounds);
			int depth = Math.Max(1, r.Width / 4);
			Rectangle front = new Rectangle(r.X, r.Y + depth, r.Width - depth, r.Height - depth);
			Point[] top = new Point[] { new Point(front.X, front.Y), new Point(r.X + depth, r.Y), new Point(r.Right, r.Y), new Point(front.Right, front.Y) };
			Point[] side = new Point[] { new Point(front.Right, front.Y), new Point(r.Right, r.Y), new Point(r.Right, r.Bottom - depth), new Point(front.Right, front.Bottom) };
			if(colors != null)
			{
				FillSquare(g, front, colors);
				using(SolidBrush brush = new SolidBrush(ControlPaint.Light(colors[0])))
				{
					g.FillPolygon(brush, top);
					brush.Color = ControlPaint.Dark(colors[colors[1] == Color.Empty ? 0 : 1]);
					g.FillPolygon(brush, side);
				}
			}
			g.DrawRectangle(outline, front);
			g.DrawPolygon(outline, top);
			g.DrawPolygon(outline, side);
		}

		protected void DrawPerspectiveItem(Graphics g, Rectangle bounds, byte row, byte column)
		{
			RackItem item = Take(bounds, row, column);
			if(item == null)
			{
				return;
			}
			using(Pen pen = GetOutline(item))
			{
				DrawBox(g, bounds, item.IsEmpty ? null : GetColors(item.Wine), pen);
			}
		}

		protected void DrawPerspectiveSelectionItem(Graphics g, Rectangle bounds, byte row, byte column)
		{
			RackItem item = Take(bounds, row, column);
			if(item == null)
			{
				return;
			}
			Color fill, border;
			bool cross;
			GetSelection(item, out fill, out border, out cross);
			using(Pen pen = new Pen(border))
			{
				DrawBox(g, bounds, fill == Color.Empty ? null : new Color[] { fill, Color.Empty }, pen);
			}
			if(cross)
			{
				DrawCross(g, Inner(bounds));
			}
		}
		#endregion
	}
}
