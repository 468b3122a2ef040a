/*
 * Draws a rack of bottle slots as a grid with row and column legends, caches the drawing in an
 * off-screen bitmap, and turns mouse and drag input on the slots into events. SetDataSource copies
 * the rack's dimensions, SetScaleSize (run from OnResize) sizes square cells to fit the control,
 * and OnPaint lays out and draws every cell. While m_needRecreate is set, the painting pass also
 * records each cell's rectangle in one of two hashtables, filled or empty, and all hit testing for
 * hover, clicks and drops searches those tables. Anything that changes the layout or the selected
 * wine clears the bitmap so the next paint rebuilds it.
 */
namespace MibeTo.Application.Component 
{
  using System;
  using System.Collections;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;
  using MibeTo.Controls;
  using MibeTo.Framework.Core;

  public class RackViewer : Control 
  {
    private const int MAX_ITEM_HEIGHT = 60;
    private const int MAX_ITEM_WIDTH = 60;

    private Rack m_rack=null;
    /// <summary>
    /// Maps each filled slot's screen Rectangle to its RackItem. It is filled only by a paint that
    /// runs with m_needRecreate set, so no slot can be hit before the first paint.
    /// </summary>
    private Hashtable m_itemsRectangle = new Hashtable();
    /// <summary>
    /// Same mapping for slots whose RackItem is empty; drops are accepted only on these rectangles.
    /// </summary>
    private Hashtable m_itemsEmptyRectangle = new Hashtable();

		/// <summary>
		/// True when the next paint must register cell rectangles. The paint resets it, and every
		/// place that sets it also clears both tables, so Hashtable.Add never meets the same
		/// rectangle twice from repeated paints.
		/// </summary>
		private bool			m_needRecreate = true;

    #region "Event delaration"

    /// <summary>
    /// These events pass EventArgs.Empty; handlers read Selected or SelectedRackItem to learn which
    /// slot was hit.
    /// </summary>
    public event EventHandler RackItemDoubleClick;
		public event EventHandler RackItemMouseEnter;
		public event EventHandler RackItemMouseLeave;
		public event EventHandler RackItemRightClick;
		public event RackViewerEventHandler RackItemDragDrop;

    #endregion

    #region "Member declaractions"

    byte					    m_rows=0;
    byte					    m_columns=0;
    /// <summary>
    /// After every m_rowInterval rows (or m_columnInterval columns) an extra gap of m_rowPixelSpace
    /// (or m_columnPixelSpace) pixels is inserted.
    /// </summary>
    int						    m_rowInterval=0;
    int						    m_columnInterval=0;
    /// <summary>
    /// Cell and legend sizes in pixels; SetScaleSize overwrites all four with one square size.
    /// </summary>
    int						    m_defaultWidth=30;
    int						    m_defaultHeight=30;
    int						    m_rowPixelSpace = 15;
    int						    m_columnPixelSpace = 15;
    int						    m_legendHeight = 60;
    int						    m_legendWidth = 60;
    RackNamingType	m_namingType=RackNamingType.RowAlphaColumnAlpha;
    RackType				m_rackType=RackType.XY;
    /// <summary>
    /// Slot last clicked, double-clicked or right-clicked, exposed through Selected; m_itemOver is
    /// the slot under the mouse.
    /// </summary>
    RackItem m_selectedItem=null;
		RackItem m_itemOver=null;

    /// <summary>
    /// Slots holding this wine get a thick black border.
    /// </summary>
    Wine						m_wine = null;
    LegendCollection m_legends=null;

    private IWineRenderer m_wineRenderer = null;

    #endregion

    #region "Public methods"

    /// <summary>
    /// Opaque, user-painted and double-buffered, so OnPaint alone fills the surface from the cached
    /// bitmap; AllowDrop enables the drag handlers.
    /// </summary>
    internal RackViewer(IWineRenderer wineRenderer) 
    {
      SetStyle(ControlStyles.Selectable, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.Opaque, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			UpdateStyles();
			AllowDrop = true;
			m_wineRenderer = wineRenderer;
		}

		~RackViewer()
		{
			ClearBitmap();
		}

		/// <summary>
		/// Disposing the cached image makes the next OnPaint redraw every cell and, if
		/// m_needRecreate is set, rebuild the hit tables.
		/// </summary>
		public void ClearBitmap()
		{
			if (b != null)
			{
				b.Dispose();
				b = null;
			}
		}

		protected virtual void OnRackItemDragDrop(RackViewerEventArgs e) 
		{
			if (RackItemDragDrop != null) 
				RackItemDragDrop(this, e);
		}

    /// <summary>
    /// The legends are passed to the renderer for each filled cell; the bitmap is not cleared here,
    /// so a new collection shows once something else clears it.
    /// </summary>
    public void SetLegends(LegendCollection legends) 
    {
      m_legends=legends;
    }

    public void SetSelectedWine(Wine w) 
    {
      // The highlight border is drawn into the cached bitmap, so the bitmap is cleared to show the
      // new selection.
      m_wine=w;
      ClearBitmap();
      Invalidate();
    }

    private void FireDoubleClick()
    {
      if (RackItemDoubleClick!=null) RackItemDoubleClick(this, EventArgs.Empty);
    }

    private void FireRightClick()
    {
      if (RackItemRightClick != null) RackItemRightClick(this, EventArgs.Empty);
    }


		private void FireItemEnter()
		{
			if (RackItemMouseEnter != null) 
				RackItemMouseEnter(this, EventArgs.Empty);
		}

		private void FireItemLeave()
		{
			if (RackItemMouseLeave != null) 
				RackItemMouseLeave(this, EventArgs.Empty);
		}

    /// <summary>
    /// Set the rack
    /// </summary>
    public void SetDataSource(Rack rack) 
    {
      // The rack must not be null, since SetLocalVariables reads its properties at once. Cell
      // sizes are not recomputed here; SetScaleSize recomputes them on the next resize.
      m_rack=rack;
      Clear();
      SetLocalVariables();
			m_needRecreate = true;
			ClearBitmap();
		}

    /// <summary>
    /// Set our local variables based on the rack
    /// </summary>
    private void SetLocalVariables() 
    {
      m_rows=m_rack.Rows;
      m_columns=m_rack.Columns;
      m_rowInterval=m_rack.RowSpace;
      m_columnInterval=m_rack.ColumnSpace;
			m_namingType = m_rack.NamingType;
			m_rackType = m_rack.RackType;
			m_needRecreate = true;
			ClearBitmap();
		}

    /// <summary>
    /// Rack item currently under the mouse
    /// </summary>
    public RackItem SelectedRackItem 
    {
			get {return m_itemOver;}
      set 
			{
				// Setting null while an item is tracked raises leave and returns with m_itemOver
				// unchanged. Moving to another item raises leave then enter; setting the same item
				// again raises only enter, so each mouse move over a slot raises enter.
				if ((value == null) && (m_itemOver != null))
				{
					FireItemLeave();
					return;
				}

				if (m_itemOver != value)
					FireItemLeave();

				m_itemOver = value;

				FireItemEnter();
			}
    }

		 #endregion

    #region "Class methods"

    /// <summary>
    /// Clear everything
    /// </summary>
    internal void Clear() 
    {
      // Both hit tables are emptied together with the bitmap so the next paint registers the cells
      // again.
      m_itemsRectangle.Clear();
			m_itemsEmptyRectangle.Clear();		
			m_needRecreate = true;
			ClearBitmap();
		}

		private Bitmap b = null;

    /// <summary>
    /// Do our own paint
    /// </summary>
    protected override void OnPaint(PaintEventArgs e) 
    {
      // With no rack only the background is drawn, and the hit tables stay empty.
      if (m_rack==null) 
      {
        e.Graphics.Clear(this.BackColor);
        return;
      }
        if (b!=null)
        {
          e.Graphics.DrawImageUnscaled(b, 0, 0);
        }
        else 
        {
          // The bitmap has the client size at the time of painting; OnResize clears it so a new
          // size gets a new bitmap.
          b = new Bitmap(Width, Height);

          Graphics g = Graphics.FromImage(b);
          g.SmoothingMode=System.Drawing.Drawing2D.SmoothingMode.HighQuality;
          g.Clear(this.BackColor);

          for (byte row=0;row<m_rows;row++) 
          {
            // Row legends sit in the left column. With m_legendHeight 30, row 3 and m_rowInterval
            // 2, the top is 30*4 + floor(3/2)*15 = 135.
            Rectangle r = new Rectangle(0, ((m_legendHeight) * (row+1)) + (Convert.ToInt32(Math.Floor((row / (double)m_rowInterval))) *m_rowPixelSpace), m_legendWidth, m_legendHeight);
            DrawLegend(g, r, row, true);
            for (byte column=0;column<m_columns;column++) 
            {

              int x=0;
              int y=0;

              // Staggered racks shift alternate rows right, or alternate columns down, by half a
              // cell; e.g. XOffsetEven moves rows 0, 2, 4.
              if (m_rackType==RackType.XOffsetEven && row % 2 ==0) 
              {
                x+=(int)m_defaultWidth/2;
              }
              if (m_rackType==RackType.XOffsetOdd && row % 2 !=0) 
              {
                x+=(int)m_defaultWidth/2;
              }
              if (m_rackType==RackType.YOffsetEven && column % 2 ==0) 
              {
                y+=(int)m_defaultHeight/2;
              }
              if (m_rackType==RackType.YOffsetOdd && column % 2 !=0) 
              {
                y+=(int)m_defaultHeight/2;
              }

              // Column legends are drawn once, while laying out the first row.
              if (row==0) 
              {
                r = new Rectangle(((m_legendWidth) * (column+1)) + (Convert.ToInt32(Math.Floor(column / (double)m_columnInterval))*m_columnPixelSpace), 0, m_legendWidth, m_legendHeight);
                DrawLegend(g, r, column, false);
              }

              // Example: width 30, column 3, m_columnInterval 2 gives 90 + floor(3/2)*15 = 105,
              // then 105 + legend width 60 = 165 as the cell's left edge.
              x+=((int)(column)*m_defaultWidth) + (Convert.ToInt32(Math.Floor(column / (double)m_columnInterval))*m_columnPixelSpace);
              y+=((int)row*m_defaultHeight) + (Convert.ToInt32(Math.Floor(row / (double)m_rowInterval))*m_rowPixelSpace);

              Rectangle rec = new Rectangle(x + m_legendWidth, y + m_legendHeight, this.m_defaultWidth, this.m_defaultHeight);

              DrawItem(g, rec, row, column);
            }
          }

					// Cleared only after every cell has been drawn, so all rectangles of this
					// layout are in the tables.
					m_needRecreate = false;

					e.Graphics.DrawImageUnscaled(b, 0, 0);
					g.Dispose();
				}
		}

    /// <summary>
    /// CLick
    /// </summary>
    protected override void OnMouseDown(MouseEventArgs e) 
    {
      // A left double click selects; a single left click on a filled slot starts a drag; a right
      // click selects a filled or empty slot.
      if ((e.Button & MouseButtons.Left)==MouseButtons.Left && e.Clicks>1) 
      {
        HandleDoubleClick(e.X, e.Y);
      }
      else if ((e.Button & MouseButtons.Left) == MouseButtons.Left && e.Clicks == 1)
      {
        IDictionaryEnumerator items=m_itemsRectangle.GetEnumerator();
        while (items.MoveNext()) 
        {
          Rectangle r=(Rectangle)items.Key;
          if (r.Contains(e.X, e.Y))
          {
            RackItem item = (RackItem)items.Value;
            // The format is the full type name, which GetDataPresent(typeof(RackItem)) in the drag
            // handlers looks up.
            DataObject data = new DataObject(typeof(RackItem).ToString(), item);

            DoDragDrop(data, DragDropEffects.Scroll | DragDropEffects.Move | DragDropEffects.Copy);

            break;
          }
        }
      }
      else if ((e.Button & MouseButtons.Right)==MouseButtons.Right && e.Clicks==1) 
      {
        // Despite its name, the flag marks a hit; the empty-slot table is searched only when no
        // filled slot matched.
        bool isEmpty = false;
        IDictionaryEnumerator items=m_itemsRectangle.GetEnumerator();
        while (items.MoveNext()) 
        {
          Rectangle r=(Rectangle)items.Key;
          if (r.Contains(e.X, e.Y)) 
          {
            RackItem item = (RackItem)items.Value;
            m_selectedItem = item;
            isEmpty = true;
            FireRightClick();
            break;
          }
        }

        if (!isEmpty) {
          items=m_itemsEmptyRectangle.GetEnumerator();
          while (items.MoveNext()) 
          {
            Rectangle r=(Rectangle)items.Key;
            if (r.Contains(e.X, e.Y)) 
            {
              RackItem item = (RackItem)items.Value;
              m_selectedItem = item;
              isEmpty = true;
              FireRightClick();
              break;
            }
          }
        }
      }

      base.OnMouseDown (e);
    }

    private void HandleDoubleClick(int x, int y)
    {
      bool isEmpty = false;
      // Reset first, so a double click outside any slot leaves Selected null and raises no event.
      m_selectedItem=null;

      IDictionaryEnumerator items=m_itemsRectangle.GetEnumerator();
      while (items.MoveNext()) 
      {
        Rectangle r=(Rectangle)items.Key;
        if (r.Contains(x, y)) 
        {
          RackItem item = (RackItem)items.Value;
          m_selectedItem=item;
          isEmpty=true;
          FireDoubleClick();
          break;
        }
      }

      if (!isEmpty) 
      {
        items=m_itemsEmptyRectangle.GetEnumerator();
        while (items.MoveNext()) 
        {
          Rectangle r=(Rectangle)items.Key;
          if (r.Contains(x, y)) 
          {
            RackItem item = (RackItem)items.Value;
            m_selectedItem=item;
            isEmpty=true;
            FireDoubleClick();
            break;
          }
        }
      }
      items = null;
    }

    public RackItem Selected 
    {
      get {return m_selectedItem;}
    }

    /// <summary>
    /// Used internally to add a rectangle object
    /// </summary>
    private void AddItems(Rectangle r, RackItem item) 
    {
      m_itemsRectangle.Add(r, item);
    }

    private void DrawLegend(Graphics g, Rectangle r, byte value, bool y) 
    {
      // y is true for a row label. Alpha labels start at 'A' (65): index 2 gives "C"; numeric
      // labels are 1-based: index 2 gives "3". Any other naming type leaves s empty, and nothing
      // is drawn.
      string s = "";
      if (y) 
      {
        if (m_namingType==RackNamingType.RowAlphaColumnAlpha || m_namingType==RackNamingType.RowAlphaColumnNumeric) 
        {
          s = Convert.ToChar(65 + value).ToString();
        }
        else if (m_namingType==RackNamingType.RowNumberColumnAlpha || m_namingType==RackNamingType.RowNumberColumnNumeric) 
        {
          s = Convert.ToString(value + 1);
        }
      }
      else 
      {
        if (m_namingType==RackNamingType.RowAlphaColumnAlpha || m_namingType==RackNamingType.RowNumberColumnAlpha) 
        {
          s = Convert.ToChar(65 + value).ToString();
        }
        else if (m_namingType==RackNamingType.RowAlphaColumnNumeric || m_namingType==RackNamingType.RowNumberColumnNumeric) 
        {
          s = Convert.ToString(value + 1);
        }
      }

      if (s!="") 
      {
        SolidBrush b = new SolidBrush(this.ForeColor);
        try 
        {
          SizeF size=g.MeasureString(s, this.Font);
          // The label is centred in the legend rectangle using its measured size.
          g.DrawString(s, this.Font, b, r.X+(r.Width / 2) - (size.Width/2), r.Y+ (r.Height /2) - (size.Height/2));
        }
        finally 
        {
          if (b!=null)
            b.Dispose();
        }
      }
    }

    private void DrawItem(Graphics g, Rectangle r, byte row, byte column) 
    {
      // Rack.Get takes the column first; a null item draws nothing and registers no rectangle.
      RackItem item = m_rack.Get(column, row);
      if (item!=null) 
      {
        Pen p=null;

        // Draw item border
        using (Pen pen1 = new Pen(Color.Gray))
        {
          g.DrawRectangle(pen1, r);
        }

        Rectangle r2=r;
        // The inner box is inset 4 pixels per side; the renderer draws the wine inside it, while
        // the outer rectangle is used for hit testing.
        r2.Inflate(-4, -4);
        if (item.IsEmpty) 
        {
          p=new Pen(Color.Gray);

          if (m_needRecreate) {
  		      m_itemsEmptyRectangle.Add(r, item);
					}
        }
        else 
        {
          m_wineRenderer.Draw(g, r2, item.Wine, m_legends);
          // The selected wine is matched with ==, and matching slots get a 2-pixel black border
          // instead of gray.
          if (item.Wine==m_wine) 
          {
            p=new Pen(Color.Black,2);
          }
          else 
          {
            p = new Pen(Color.Gray);
          }

          if (m_needRecreate) {
  		      AddItems(r, item);
					}
        }
        g.DrawRectangle(p, r2);
        p.Dispose();
      }
    }

    public void SetScaleSize() 
    {
      // Sizes square cells so the rows and columns plus one legend row and column fit the control.
      // Example: Height 400, 5 rows, interval 2, gap 15: 30 pixels of gaps, floor(370/6)=61, minus
      // (61/2)/6+1=6 in integer maths gives 55, capped at 60.
      int actualRowSpace = m_rowInterval;
      int actualColumnSpace = m_columnInterval;

      // An interval larger than the count is clamped to the count, so floor(count/interval) counts
      // one gap.
      if (actualRowSpace>m_rows) 
      {
        actualRowSpace=m_rows;
      }
      if (actualColumnSpace>m_columns) 
      {
        actualColumnSpace=m_columns;
      }

      double divisor=0;
      divisor=Math.Floor(m_rows/(double)actualRowSpace)*m_rowPixelSpace;
      double height=Height-divisor;
      int itemHeight = Convert.ToInt32(Math.Floor(height/(m_rows+1)));
      double valueRound = ((itemHeight/2)/(m_rows+1))+1;
      itemHeight-=Convert.ToInt32(Math.Ceiling(valueRound));
      if (itemHeight > 60) itemHeight = 60;
      m_defaultHeight = itemHeight;
      m_legendHeight=itemHeight;

      divisor=0;
      divisor=Math.Floor(m_columns/(double)actualColumnSpace)*m_columnPixelSpace;
      double width=Width-divisor;
      int itemWidth = Convert.ToInt32(Math.Floor(width/(m_columns+1)));
      valueRound=((itemWidth/2)/(m_columns+1))+1;
      itemWidth-=Convert.ToInt32(Math.Ceiling(valueRound));
      if (itemWidth > 60) itemWidth = 60;
      m_defaultWidth = itemWidth;
      m_legendWidth=itemWidth;

      // Width and height are both set to the smaller of the two, so cells and legends are square.
      m_defaultWidth=Math.Min(itemWidth, itemHeight);
      m_legendWidth=m_defaultWidth;
      
      m_legendHeight=m_defaultWidth;
      m_defaultHeight=m_defaultWidth;
    }

    /// <summary>
    /// Clear everything, we need to redraw!
    /// </summary>
    protected override void OnResize(EventArgs e) 
    {
      base.OnResize (e);
      // Skipped while hidden or without a rack; otherwise tables and bitmap are cleared before
      // rescaling so the next paint registers the new rectangles.
      if (Visible && m_rack!=null) 
      {
        m_itemsRectangle.Clear();
        m_itemsEmptyRectangle.Clear();
				m_needRecreate = true;
				ClearBitmap();

        SetScaleSize();

        Invalidate();
      }
    }

    /// <summary>
    /// Track the mouse
    /// </summary>
    protected override void OnMouseMove(MouseEventArgs e) 
    {
			// Filled slots are searched first, then empty ones; a miss sets SelectedRackItem to
			// null, which raises leave only if an item is tracked.
			bool foundItem=false;
      IDictionaryEnumerator items=m_itemsRectangle.GetEnumerator();
      while (items.MoveNext()) 
      {
        Rectangle r=(Rectangle)items.Key;
        if (r.Contains(e.X, e.Y)) 
        {
          RackItem item = (RackItem)items.Value;
					SelectedRackItem = item;
					foundItem=true;
          break;
				}
			
			}

			if (!foundItem)
      {
				items = m_itemsEmptyRectangle.GetEnumerator();
				while (items.MoveNext()) 
				{
					Rectangle r=(Rectangle)items.Key;
					if (r.Contains(e.X, e.Y)) 
					{
						RackItem item = (RackItem)items.Value;
						SelectedRackItem = item;
						foundItem = true;
						break;
					}
			
				}
      }

			if (!foundItem)
				SelectedRackItem = null;

			items = null;

      base.OnMouseMove (e);
    }

		/// <summary>
		/// On mouse leave forget the item under the mouse
		/// </summary>
		protected override void OnMouseLeave(EventArgs e) 
		{
			// Clears the tracked item and raises leave unconditionally, even if no slot was under
			// the mouse.
			m_itemOver=null;
			FireItemLeave();
			base.OnMouseLeave (e);
		}

    public bool CanSelect 
    {
      get {return true;}
    }

		protected override void OnDragOver(DragEventArgs drgevent) 
		{
			// Over a filled slot the drop is refused. Elsewhere Copy is shown when the Ctrl key
			// (bit 8 of KeyState) is held and Copy is allowed, otherwise Move; wines and rack
			// items follow the same rule.
			if (drgevent.Data.GetDataPresent(typeof(RackItem))) 
			{
				bool itemFound = false;
				Point p = this.PointToClient(new Point(drgevent.X, drgevent.Y));

				IDictionaryEnumerator items=m_itemsRectangle.GetEnumerator();
				while (items.MoveNext()) 
				{
					Rectangle r=(Rectangle)items.Key;
					if (r.Contains(p.X, p.Y)) 
					{
					itemFound = true;
					break;
					}
				}

				if (!itemFound) 
        {
          if ((drgevent.KeyState & 8)==8 && (drgevent.AllowedEffect & DragDropEffects.Copy)==DragDropEffects.Copy)
            drgevent.Effect = DragDropEffects.Copy;
          else
				  drgevent.Effect = DragDropEffects.Move;
        }
				else
					drgevent.Effect = DragDropEffects.None;
			}
			else if (drgevent.Data.GetDataPresent(typeof(Wine))) 
			{
				bool itemFound = false;
				Point p = this.PointToClient(new Point(drgevent.X, drgevent.Y));

				IDictionaryEnumerator items=m_itemsRectangle.GetEnumerator();
				while (items.MoveNext()) 
				{
					Rectangle r=(Rectangle)items.Key;
					if (r.Contains(p.X, p.Y)) 
					{
						itemFound = true;
						break;
					}
				}

				if (!itemFound) 
        {
          if ((drgevent.KeyState & 8)==8 && (drgevent.AllowedEffect & DragDropEffects.Copy)==DragDropEffects.Copy)
            drgevent.Effect = DragDropEffects.Copy;
          else
            drgevent.Effect = DragDropEffects.Move;
        }
				else
					drgevent.Effect = DragDropEffects.None;
			}
		}

		protected override void OnDragDrop(DragEventArgs drgevent) 
		{
			// Drops act only on empty slots. A dragged RackItem becomes Copy with Ctrl held,
			// otherwise Move; a dragged Wine is always reported as Move. The dragged object, the
			// target slot and the type go to RackItemDragDrop.
			if (drgevent.Data.GetDataPresent(typeof(RackItem))) 
			{
				Point p = this.PointToClient(new Point(drgevent.X, drgevent.Y));

				IDictionaryEnumerator items=m_itemsEmptyRectangle.GetEnumerator();
				while (items.MoveNext()) 
				{
					Rectangle r=(Rectangle)items.Key;
					if (r.Contains(p.X, p.Y)) 
					{
						RackItem item = (RackItem)items.Value;
            DragDropType type = DragDropType.Move;
            if ((drgevent.KeyState & 8)==8 && (drgevent.AllowedEffect & DragDropEffects.Copy)==DragDropEffects.Copy)
              type = DragDropType.Copy;

						RackViewerEventArgs args = new RackViewerEventArgs((RackItem)drgevent.Data.GetData(typeof(RackItem)), item, type);
						OnRackItemDragDrop(args);
						break;
					}

				}
			}
			else if (drgevent.Data.GetDataPresent(typeof(Wine))) 
			{
				Point p = this.PointToClient(new Point(drgevent.X, drgevent.Y));
				IDictionaryEnumerator items=m_itemsEmptyRectangle.GetEnumerator();
				while (items.MoveNext()) 
				{
					Rectangle r=(Rectangle)items.Key;
					if (r.Contains(p.X, p.Y)) 
					{
						RackItem item = (RackItem)items.Value;

            DragDropType type = DragDropType.Move;

						RackViewerEventArgs args = new RackViewerEventArgs((Wine)drgevent.Data.GetData(typeof(Wine)), item, type);
						OnRackItemDragDrop(args);
						break;
					}
				}
			}
		}
  }
    #endregion
}
