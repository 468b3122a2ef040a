/*
 * Draws a rack as a grid of cells with lettered or numbered row and column legends, and lets a
 * left click queue or unqueue a cell for one wine. SetDataSource copies the rack's shape into
 * fields. SetScaleSize derives one square cell size from the control size. OnPaint lays out every
 * cell and colors it from the wine's rack-item workqueue. While m_needRecreate is set, painting
 * also records each cell's rectangle in m_itemsRectangle, and HandleClick hit-tests against those
 * rectangles only, so clicks find nothing until a paint has run after a data, size or refresh
 * change.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Resources;
using MibeTo.Framework.Core;

namespace MibeTo.Application.Component
{
	public sealed class RackSelectorComponent : Control
	{		
		/// <summary>
		/// Upper bounds in pixels that SetScaleSize applies to the computed cell height and width.
		/// </summary>
		const int MAX_ITEM_HEIGHT = 30;
		const int MAX_ITEM_WIDTH = 30;
		Rack m_rack = null;
		/// <summary>
		/// Maps each drawn cell Rectangle (key) to its RackItem; DrawItem fills it only while
		/// m_needRecreate is true, and it is emptied whenever the data or size changes.
		/// </summary>
		Hashtable m_itemsRectangle = new Hashtable();
		/// <summary>
		/// True when the rectangle map must be rebuilt on the next paint; OnPaint resets it after
		/// one full pass.
		/// </summary>
		bool m_needRecreate =true;
		byte m_rows = 0;
		byte m_columns = 0;
		/// <summary>
		/// Rows (or columns) per group; after each full group a gap of m_rowPixelSpace (or
		/// m_columnPixelSpace) pixels is inserted.
		/// </summary>
		int m_rowInterval = 1;
		int m_columnInterval = 1;
		/// <summary>
		/// Cell and legend sizes in pixels; SetScaleSize overwrites all four with one common value.
		/// </summary>
		int m_defaultWidth = 30;
		int m_defaultHeight = 30;
		int m_rowPixelSpace = 15;
		int m_columnPixelSpace = 15;
		int m_legendHeight = 30;
		int m_legendWidth = 30;
		RackNamingType m_namingType = RackNamingType.AlphaVert;
		RackType m_rackType = RackType.Simple;
		Wine m_wine = null;

		internal RackSelectorComponent()
		{			
			// Opaque plus the empty OnPaintBackground leave every pixel to OnPaint, which clears
			// its bitmap with BackColor itself.
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.StandardDoubleClick, true);
			SetStyle(ControlStyles.Opaque, true);
			UpdateStyles();
		}

		/// <summary>
		/// Neither recomputes cell size nor invalidates; sizes from the last SetScaleSize stay
		/// until a resize or ForceToRefresh.
		/// </summary>
		public void SetDataSource(Rack rack, Wine wine)
		{
			m_rack = rack;
			m_wine = wine;
			Clear();
			SetLocalVariables();
			m_needRecreate =true;
		}

		/// <summary>
		/// The rack must not be null here, since each property is read without a check.
		/// </summary>
		private void SetLocalVariables()
		{
			m_rows = m_rack.Rows;
			m_columns = m_rack.Columns;
			m_rowInterval = m_rack.RowSpace;
			m_columnInterval = m_rack.ColumnSpace;
			m_namingType = m_rack.NamingType;
			m_rackType = m_rack.RackType;
			m_needRecreate = true;
		}

		private void Clear()
		{
			m_itemsRectangle.Clear();
			m_needRecreate = true;
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			
		}

		protected override void OnPaint(PaintEventArgs e)
		{	
			// The whole grid is drawn into an offscreen bitmap and copied to the screen in one
			// call at the end.
			Bitmap bmp = new Bitmap(Width,Height);
			Graphics g = Graphics.FromImage(bmp);
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.Clear(BackColor);
			for(byte i=0; i <m_rows; i++)
			{
				// The row legend sits in the first column slot, one legend height down per row
				// plus the group gaps before it. The division is integer division, so with
				// m_rowInterval 3, row 4 gets 4/3 = 1 gap of 15 pixels.
				Rectangle rc = new Rectangle(0,m_legendHeight*(i+1)+ (Convert.ToInt32(Math.Floor((double)(i/m_rowInterval)))*m_rowPixelSpace),m_legendWidth,m_legendHeight);
				DrawLegend(g,rc,i,true);
				for(byte j=0;j<m_columns;j++)
				{
					int left = 0;
					int top = 0;
					// Staggered racks shift alternate rows right or alternate columns down by half
					// a cell; the NonConvex variants shift the odd index instead of the even one.
					if(m_rackType==RackType.StaggeredHorisontal && i%2==0)
					{
						left  += m_defaultWidth/2;
					}
					if(m_rackType==RackType.StaggeredHorisontalNonConvex && i%2==1)
					{
						left  += m_defaultWidth/2;
					}
					if(m_rackType==RackType.StaggeredVertical && j%2==0)
					{
						top += m_defaultHeight/2;
					}
					if(m_rackType==RackType.StaggeredVerticalNonConvex && j%2==1)
					{
						top += m_defaultHeight/2;
					}
					// Column legends are drawn once, during the pass over row 0, so none appear
					// when the rack has no rows.
					if(i==0)
					{
						rc = new Rectangle(m_legendWidth*(j+1)+(Convert.ToInt32(Math.Floor((double)(j/m_columnInterval)))*m_columnPixelSpace),0,m_legendWidth,m_legendHeight);
						DrawLegend(g,rc,j,false);
					}
					// A cell's origin is its grid position plus group gaps plus the stagger
					// offset, then shifted past the legend column and row. Example with 25-pixel
					// cells, m_columnInterval 2 and column 3: 3*25 + 1*15 = 90, plus a legend
					// width of 25 gives x = 115.
					left += j*m_defaultWidth + (Convert.ToInt32(Math.Floor((double)(j/m_columnInterval)))*m_columnPixelSpace);
					top += i*m_defaultHeight + (Convert.ToInt32(Math.Floor((double)(i/m_rowInterval)))*m_rowPixelSpace);
					Rectangle rcItem = new Rectangle(left+m_legendWidth,top+m_legendHeight,m_defaultWidth,m_defaultHeight);
					DrawItem(g,rcItem,i,j);
				}
			}

			// Cleared only after every cell has been drawn, so the map holds the full grid.
			m_needRecreate = false;
			e.Graphics.DrawImageUnscaled(bmp,0,0);
			bmp.Dispose();
			g.Dispose();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Only the left button changes the queue; every button is still passed on to the base
			// handler.
			if((e.Button & MouseButtons.Left)==MouseButtons.Left)
			{
				HandleClick(e.X,e.Y);
			}
			base.OnMouseDown (e);
		}

		/// <summary>
		/// Finds the first recorded cell containing the point and toggles its workqueue state for
		/// m_wine. An empty slot in None or Remove becomes Add, and Add becomes Remove. A slot
		/// holding this wine goes from Add or None to Remove, and from Remove to Add. A slot
		/// holding another wine is left unchanged but still repainted.
		/// </summary>
		private void HandleClick(int x, int y)
		{
			IDictionaryEnumerator it = m_itemsRectangle.GetEnumerator();
			while(it.MoveNext())
			{
				Rectangle rc =(Rectangle) it.Key;
				if(rc.Contains(x,y))
				{
					RackItem item=(RackItem)it.Value;	

					if(item.IsEmpty)
					{
						WorkqueueItemType wit = m_wine.RackItemWorkqueue.GetAt(item);
						// quick set is also for "remove from the queue" 
						if(wit == WorkqueueItemType.None || wit==WorkqueueItemType.Remove)
							m_wine.RackItemWorkqueue.Set(WorkqueueItemType.Add,item);
						// remove from the queue and add as "remove" item
						if(wit == WorkqueueItemType.Add)
							m_wine.RackItemWorkqueue.Set(WorkqueueItemType.Remove, item);

					}
					else 
					{
						if(item.Wine==m_wine)
						{
							WorkqueueItemType wit = m_wine.RackItemWorkqueue.GetAt(item);
							if(wit == WorkqueueItemType.Add || wit == WorkqueueItemType.None)
								m_wine.RackItemWorkqueue.Set(WorkqueueItemType.Remove,item);
							else  
								if(wit == WorkqueueItemType.Remove)
									m_wine.RackItemWorkqueue.Set(WorkqueueItemType.Add, item);
						}
					}

					// Only the clicked cell's area is invalidated, and the search stops at the
					// first hit.
					Invalidate(rc);
					break;
				}
			}
			it = null;

		}

		private void AddItems(Rectangle r, RackItem item)
		{
			m_itemsRectangle.Add(r,item);
		}

		/// <summary>
		/// y selects the row legend. value is zero-based: letters start at 'A' (65) and numbers at
		/// 1, so index 2 gives "C" or "3". m_namingType decides which axis gets letters, and naming
		/// types not listed leave the string empty so nothing is drawn.
		/// </summary>
		private void DrawLegend(Graphics g, Rectangle r, byte value, bool y)
		{
			string legend = "";
			if(y)
			{
				if(m_namingType == RackNamingType.AlphaVert || m_namingType == RackNamingType.NumHoriz)
					legend = Convert.ToChar(65+value).ToString();
				else if (m_namingType == RackNamingType.AlphaHoriz || m_namingType == RackNamingType.NumVert)
					legend = Convert.ToString(value+1);
			}
			else
			{
				if(m_namingType == RackNamingType.AlphaVert || m_namingType == RackNamingType.NumVert)
					legend = Convert.ToChar(65+value).ToString();
				else if (m_namingType == RackNamingType.AlphaHoriz || m_namingType == RackNamingType.NumHoriz)
					legend = Convert.ToString(value+1);
			}
			if(legend != "")
			{

				using (SolidBrush sb = new SolidBrush(ForeColor))
				{
					SizeF textSize = g.MeasureString(legend,Font);
					// The text is centered in r using its measured size.
					g.DrawString(legend, Font, sb, 
						r.X+(r.Width/2)-(textSize.Width/2), 
						r.Y+(r.Height/2)-(textSize.Height/2));
				}
			}
		}

		/// <summary>
		/// Looks the item up by (column, row); a null item draws nothing and is not registered for
		/// clicks.
		/// </summary>
		private void DrawItem(Graphics g, Rectangle r, byte row, byte column)
		{
			RackItem item = m_rack.Get(column,row);
			if(item!=null)
			{
				SolidBrush sb = null;
				Pen pen = null;
				// Every existing slot gets the outer gray frame; its state marker goes in a
				// rectangle inset 4 pixels.
				using(Pen whitePen = new Pen(Color.Gray))
					g.DrawRectangle(whitePen, r);
				// An empty slot gets a light green fill when queued to Add, otherwise an empty
				// gray box.
				if(item.IsEmpty)
				{
					WorkqueueItemType witem = m_wine.RackItemWorkqueue.GetAt(item);
					if(witem == WorkqueueItemType.Add)
					{
						pen = new Pen(Color.Gray);
						sb = new SolidBrush(Color.FromArgb(107,250,106));	
					}
					else
						pen = new Pen(Color.Gray);

					
				}	
				else 
				{
					// A slot holding this wine is filled green unless it is queued for Remove,
					// which shows a green outline with a cross; a slot holding another wine shows
					// an orange outline with a cross.
					if(item.Wine==m_wine)
					{
						WorkqueueItemType witem = m_wine.RackItemWorkqueue.GetAt(item);
						if(witem == WorkqueueItemType.Add)
						{
							pen = new Pen(Color.Gray);
							sb = new SolidBrush(Color.FromArgb(1,223,0));
						}
						else if(witem == WorkqueueItemType.Remove)
						{
							pen = new Pen(Color.FromArgb(1,223,0));
							DrawCross(g,r);						
						}
						else
						{
							pen = new Pen(Color.Gray);
							sb = new SolidBrush(Color.FromArgb(1,223,0));
						}


					}
					else
					{
						pen = new Pen(Color.Orange);
						DrawCross(g,r);
					}
				}
				Rectangle rc = r;
				rc.Inflate(-4,-4);
				if(sb!=null)
				{
					g.FillRectangle(sb,rc);
					sb.Dispose();
					sb = null;
				}
				g.DrawRectangle(pen,rc);
				pen.Dispose();

				// Registration follows the same flag as OnPaint, so later repaints do not add the
				// same rectangle key again, which Hashtable.Add would reject.
				if(m_needRecreate)
					AddItems(r,item);
			}
		}

		/// <summary>
		/// Draws an X across r inset 6 pixels; Rectangle is a struct, so the caller's rectangle is
		/// unchanged.
		/// </summary>
		private void DrawCross(Graphics g,Rectangle r)
		{
			using(Pen p = new Pen(Color.LightGray,2))
			{
				r.Inflate(-6,-6);
				g.DrawLine(p,r.X,r.Y,r.X+r.Width,r.Y+r.Height);
				g.DrawLine(p,r.X,r.Y+r.Height,r.X+r.Width,r.Y);
			}

		}

		/// <summary>
		/// Draws a plus sign through the center of r inset 6 pixels.
		/// </summary>
		private void DrawPlusCross(Graphics g, Rectangle r)
		{
			using(Pen p = new Pen(Color.LightGray,2))
			{
				r.Inflate(-6,-6);
				g.DrawLine(p, r.X+(r.Width/2),r.Y,r.X+(r.Width/2),r.Y+r.Height);
				g.DrawLine(p,r.X,r.Y+(r.Height/2),r.X+r.Width,r.Y+(r.Height/2));
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			// Skipped while hidden or before a rack is set; ForceToRefresh does the same steps
			// without these checks.
			if(Visible && m_rack!=null)
			{
				m_itemsRectangle.Clear();
				m_needRecreate=true;
				SetScaleSize();
				Invalidate();
			}
		}

		internal void ForceToRefresh()
		{
			m_itemsRectangle.Clear();
			m_needRecreate=true;
			SetScaleSize();
			Invalidate();			
		}

		/// <summary>
		/// Derives one square size for cells and legends from the control size. Vertically, the
		/// group gaps are subtracted, the rest is split over the rows plus one legend row, and a
		/// small padding is removed; width is done the same way, and the smaller result wins.
		/// Example: Height 200, 5 rows, interval 2: gaps 5/2 = 2, 200 - 30 = 170, 170/6 = 28,
		/// padding 14/6 + 1 = 3, height 25.
		/// </summary>
		public void SetScaleSize()
		{
			int spaceRow = m_rowInterval;
			int spaceColumn = m_columnInterval;
			// Intervals are clamped to the row and column counts; a zero count or interval leaves
			// the sizes unchanged and avoids dividing by zero.
			if(spaceRow > m_rows) spaceRow = m_rows;
			if(spaceColumn > m_columns) spaceColumn = m_columns;
			if(spaceColumn==0 | spaceRow ==0) return;
			double rSpace = 0; 
			rSpace = Math.Floor((double)(m_rows/spaceRow)) * m_rowPixelSpace;
			double tr= Height - rSpace; 
			int itemHeight = Convert.ToInt32(Math.Floor(tr / (m_rows+1)));
			double padding =((itemHeight / 2) / (m_rows+1))+1;
			itemHeight -= Convert.ToInt32(Math.Ceiling(padding));
			// Cells are capped at 30 pixels however large the control is.
			if(itemHeight >MAX_ITEM_HEIGHT) itemHeight = MAX_ITEM_HEIGHT;
			m_defaultHeight = itemHeight;
			m_legendHeight = itemHeight;

			double cSpace = 0; 
			cSpace = Math.Floor((double)(m_columns/spaceColumn)) * m_columnPixelSpace;
			double tc= Width - cSpace;
			int itemWidth = Convert.ToInt32(Math.Floor(tc / (m_columns+1)));
			double padding2 =((itemWidth / 2) / (m_columns+1))+1;
			itemWidth -= Convert.ToInt32(Math.Ceiling(padding2));
			if(itemWidth > MAX_ITEM_WIDTH) itemWidth = MAX_ITEM_WIDTH;
			m_defaultWidth = itemWidth;
			m_legendWidth = itemWidth;

			// Cells are kept square by taking the smaller of the two sizes.
			m_defaultWidth = Math.Min(itemWidth,itemHeight);
			m_legendWidth = m_defaultWidth;
			m_legendHeight = m_defaultWidth;
			m_defaultHeight = m_defaultWidth;

		}
	}
}
