/*
 * A custom-painted WinForms control that lists the items of a Wine collection grouped by their
 * parent rack, eleven legends per row, under a title band. SetDatasource stores the collection and
 * calls DetermineControlHeight, which sizes the control to the layout and gathers pending Add
 * items of racks with no present item into m_itemsToDraw. OnPaint then repeats the same layout,
 * recording each header band's rectangle in m_rackRectangle. OnMouseDown hit-tests those
 * rectangles and raises SelectedRackChange, with the clicked rack, or null for the title band. The
 * height pass and the paint pass count rows separately, so they must lay out the same rows.
 */
using System ;
using System.ComponentModel ;
using System.Collections ;
using System.Drawing ;
using System.Runtime.CompilerServices ;
using System.Windows.Forms ;

using MibeTo.Framework.Core ;
using MibeTo.Framework;
using MibeTo.Controls.Helper ;

namespace MibeTo.Application.Component
{
    /// <summary>
    /// TextRackViewer class
    /// </summary>
    public sealed class TextRackViewer : System.Windows.Forms.Control
    {
        //=======================================================================================
        const string RESSOURCES_NAMESPACE = "MibeTo.Application.Resources.Wine." ;
        /// <summary>
        /// Static fonts are shared by every instance and live for the whole process; the strikeout
        /// one marks items queued for deletion.
        /// </summary>
        static Font deletedFont = new Font( "Tahoma", 8.25f, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Strikeout))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        /// <summary>
        /// Underlined font used only for the title text.
        /// </summary>
        static Font titleFont = new Font( "Tahoma", 8.25f, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        /// <summary>
        /// Eleven cells of 39 px give rows of 429 px.
        /// </summary>
        const int ITEM_WIDTH = 39 ;
        const int ITEM_HEIGHT = 20 ;
        const int RACK_HEIGHT = 30 ;
        /// <summary>
        /// The title band takes the top 40 px; rack sections start below it.
        /// </summary>
        const int TITLE_HEIGHT = 40 ;
        const int ITEMS_BY_ROW = 11 ;

        //=======================================================================================
        
        /// <summary>
        /// Raised when the selected rack changes
        /// </summary>
        public event System.EventHandler SelectedRackChange;

        //=======================================================================================

        /// <summary>
        /// Pointer to collection
        /// </summary>
        private Wine m_wine = null ;

        /// <summary>
        /// RackItem objects from workqueue Add entries whose rack has no present item; filled by
        /// DetermineControlHeight, drawn after the regular racks by OnPaint.
        /// </summary>
        ArrayList m_itemsToDraw = new ArrayList() ;
        System.Drawing.Image m_viewRack = null ;
        System.Drawing.Image m_viewAllRack = null ;

        /// <summary>
        /// Rack last clicked, exposed through SelectedRack; null until a header is clicked, or
        /// after the title band is clicked.
        /// </summary>
        Rack m_activeRack = null ;

        /// <summary>
        /// Maps each header Rectangle to its Rack (the title maps to null); rebuilt on every paint
        /// and read by OnMouseDown.
        /// </summary>
        Hashtable m_rackRectangle = new Hashtable() ;
        /// <summary>
        /// Text drawn in the title band; empty until SetStringResource is called.
        /// </summary>
        string m_showRackWindowString = string.Empty ;

        #region Initialization
        /// <summary>
        /// Constructor for control TextRackViewer
        /// </summary>
        internal TextRackViewer() : base()
        {
            // With UserPaint and Opaque the background is not erased by Windows; OnPaint clears
            // the whole area itself.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true) ;
            this.SetStyle(ControlStyles.DoubleBuffer, true) ;
            this.SetStyle(ControlStyles.Opaque, true) ;
            this.SetStyle(ControlStyles.ResizeRedraw, true) ;
            this.SetStyle(ControlStyles.StandardDoubleClick, true) ;
            this.SetStyle(ControlStyles.UserPaint, true) ;
            this.UpdateStyles() ;

            // The resource prefix plus a file name forms the resource path given to
            // RessourceHelper.GetImage.
            m_viewRack = RessourceHelper.GetImage(RESSOURCES_NAMESPACE + "viewrack.gif") ;
            m_viewAllRack = RessourceHelper.GetImage(RESSOURCES_NAMESPACE + "viewallrack.gif") ;
        }

        /// <summary>
        /// Stores the rack before raising the event, so handlers that read SelectedRack see the new
        /// value; it fires again even if the same rack is clicked twice.
        /// </summary>
        void FireRackChange(Rack active)
        {
            m_activeRack = active ;
            if (this.SelectedRackChange != null)
                this.SelectedRackChange(this, System.EventArgs.Empty) ;                
        }

        /// <summary>
        /// Sets the title text; it shows on the next repaint, as nothing here invalidates the
        /// control.
        /// </summary>
        public void SetStringResource(string value)
        {
            m_showRackWindowString = value ;
        }

        #endregion

        #region Drawing methods

        #region OnPaintBackground (ignore)
        /// <summary>
        /// OnPaintBackground override. Not useful within flat framework.
        /// </summary>
        /// <param name="pevent"></param>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }
        #endregion

        #region OnPaint
        /// <summary>
        /// OnPaint override method. Draws the title, the racks and their
        /// items into a buffer, then onto the control.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // SetDatasource must have run first, as the layout below dereferences m_wine. Drawing
            // goes into an off-screen bitmap that is copied to the screen at the end.
            Bitmap buffer = new Bitmap(this.Width, this.Height) ;

            m_rackRectangle.Clear() ;
            ArrayList al = new ArrayList() ;

            Graphics g = Graphics.FromImage(buffer) ;
            g.Clear(BackColor) ;

            Rectangle rect = new Rectangle(0, 0, base.Width, TITLE_HEIGHT) ;
            // Title band registered with a null rack, so clicking it clears the selection.
            m_rackRectangle.Add(rect, null) ;
            DrawTitle(g, rect) ;
            int y = TITLE_HEIGHT ;
            int x = 0 ;
            int count = 1 ;
            
            Rectangle itemBound = Rectangle.Empty ;

            Rack currentRack = null ;
            // Each change of Parent starts a new section, so items of one rack must be adjacent in
            // RackItems, or its header is drawn again.
            for (int i = 0 ; i < this.m_wine.RackItems.Count ; i++)
            {
                if (this.m_wine.RackItems[i].Parent != currentRack)
                {
                    // On a rack change, first finish the previous rack by appending its workqueue
                    // objects after its present items.
                    if (currentRack != null)
                    {
                        ObjectCollection oc = this.m_wine.RackItemWorkqueue.GetAt(currentRack) ;

                        // Draw unpresents
                        for (int k = 0 ; k < oc.Count ; k++)
                        {
                            itemBound = new Rectangle(x, y, ITEM_WIDTH, ITEM_HEIGHT) ;
                            this.DrawItem(g, itemBound, (RackItem)oc[k]) ;
                            // count is the 1-based slot of the next cell; after the 11th cell it
                            // exceeds ITEMS_BY_ROW and the row wraps.
                            count ++ ;
                            x += ITEM_WIDTH ;
                            if (count > ITEMS_BY_ROW)
                            {
                                count = 1 ;
                                x = 0 ;
                                y += ITEM_HEIGHT ;
                            }
                        }                            
                        oc = null ;
                    }

                    // Closes a part-filled row; a row filled exactly, such as 11 items, has
                    // already wrapped x to 0 and adds no blank row.
                    if (x != 0)
                        y+= ITEM_HEIGHT ;

                    itemBound = new Rectangle(0, y, base.Width, RACK_HEIGHT) ;
                    DrawRackName(g, itemBound, this.m_wine.RackItems[i].Parent) ;
                    // Header rectangles do not overlap (each section starts below the last), so a
                    // click matches at most one.
                    this.m_rackRectangle.Add(itemBound, this.m_wine.RackItems[i].Parent) ;
                    y += RACK_HEIGHT ;
                    x = 0 ;
                    count = 1 ;
                    currentRack = this.m_wine.RackItems[i].Parent ;
                    al.Add(currentRack) ;
                }

                itemBound = new Rectangle(x, y, ITEM_WIDTH, ITEM_HEIGHT) ;
                this.DrawItem(g, itemBound, this.m_wine.RackItems[i]) ;
                count ++ ;
                x += ITEM_WIDTH ;
                if (count > ITEMS_BY_ROW)
                {
                    count = 1 ;
                    x = 0 ;
                    y += ITEM_HEIGHT ;
                }                
            }

            // The loop exits without finishing the last rack, so its workqueue objects are drawn
            // here.
            if (currentRack != null)
            {
                ObjectCollection oc = this.m_wine.RackItemWorkqueue.GetAt(currentRack) ;

                // Draw unpresents
                for (int k = 0 ; k < oc.Count ; k++)
                {
                    itemBound = new Rectangle(x, y, ITEM_WIDTH, ITEM_HEIGHT) ;
                    this.DrawItem(g, itemBound, (RackItem)oc[k]) ;
                    count ++ ;
                    x += ITEM_WIDTH ;
                    if (count > ITEMS_BY_ROW)
                    {
                        count = 1 ;
                        x = 0 ;
                        y += ITEM_HEIGHT ;
                    }
                }                    
                oc = null ;
            }
            
            if (x != 0)
                y+= ITEM_HEIGHT ;
            x = 0 ;
            currentRack = null ;
            count = 1 ;

            // Same layout for racks that only have pending Add items, drawn below all regular
            // racks.
            for (int i = 0 ; i < this.m_itemsToDraw.Count ; i++)
            {
                if (((RackItem)this.m_itemsToDraw[i]).Parent != currentRack)
                {
                    if (x != 0)
                        y += ITEM_HEIGHT ;
                    itemBound = new Rectangle(0, y, base.Width, RACK_HEIGHT) ;
                    this.DrawRackName(g, itemBound, ((RackItem)this.m_itemsToDraw[i]).Parent) ;
                    this.m_rackRectangle.Add(itemBound, ((RackItem)this.m_itemsToDraw[i]).Parent) ;
                    y += RACK_HEIGHT ;
                    x = 0 ;
                    count = 1 ;
                    currentRack = ((RackItem)this.m_itemsToDraw[i]).Parent ;
                    al.Add(currentRack) ;
                }

                itemBound = new Rectangle(x, y, ITEM_WIDTH, ITEM_HEIGHT) ;
                this.DrawItem(g, itemBound, (RackItem)this.m_itemsToDraw[i]) ;
                count ++ ;
                x += ITEM_WIDTH ;
                if (count > ITEMS_BY_ROW)
                {
                    count = 1 ;
                    x = 0 ;
                    y += ITEM_HEIGHT ;
                }                
            }

            // Copies the finished bitmap in one step; the Graphics and bitmap are disposed each
            // paint, since a new pair is made every time.
            e.Graphics.DrawImageUnscaled(buffer, 0, 0, this.Width, this.Height) ;
            g.Dispose() ;
            buffer.Dispose() ;
        }

        /// <summary>
        /// Items queued for deletion use strikeout; queued Add items not yet in RackItems are
        /// orange; the rest use the control font and ForeColor.
        /// </summary>
        void DrawItem(Graphics g, Rectangle r, RackItem item)
        {
            using (SolidBrush brush = new SolidBrush(this.ForeColor))
            {
                WorkqueueItemType itemType = this.m_wine.RackItemWorkqueue.GetAt(item) ;
                if (itemType == WorkqueueItemType.Delete)
                    g.DrawString(item.GetLegend(), deletedFont, brush, r.X, r.Y) ;
                else
                {
                    if (itemType == WorkqueueItemType.Add)
                    {
                        if (this.m_wine.RackItems.Contains(item))
                            g.DrawString(item.GetLegend(), this.Font, brush, r.X, r.Y) ;
                        else
                        {
                            brush.Color = Color.Orange ;
                            g.DrawString(item.GetLegend(), this.Font, brush, r.X, r.Y) ;
                        }
                    }
                    else
                        g.DrawString(item.GetLegend(), this.Font, brush, r.X, r.Y) ;
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown (e);
            // Only the left button selects; other buttons just pass to the base handler.
            if ((e.Button & MouseButtons.Left) ==  MouseButtons.Left)
            {
                IDictionaryEnumerator ide = this.m_rackRectangle.GetEnumerator() ;
                while(ide.MoveNext())
                {
                    // Clicks on item cells fall outside every stored rectangle and leave the
                    // selection unchanged.
                    if (((Rectangle)ide.Key).Contains(e.X, e.Y))
                    {
                        FireRackChange((Rack)ide.Value) ;
                        return ;
                    }
                }
            }
        }

        /// <summary>
        /// Draws the header within a 30 px band: icon at (4,2), name indented 20 px (ITEM_HEIGHT
        /// reused as indent), and an orange rule 5 px above the bottom.
        /// </summary>
        void DrawRackName(Graphics g, Rectangle r, Rack rack)
        {
            g.DrawImageUnscaled(this.m_viewRack, r.X + 4, r.Y + 2) ;

            using (SolidBrush brush = new SolidBrush(this.ForeColor))
            {
                g.DrawString(rack.Name, this.Font, brush, r.X + ITEM_HEIGHT, r.Y + 5) ;
            }

            using (Pen p = new Pen(Color.Orange))
            {
                g.DrawLine(p, r.X, r.Y + r.Height - 5, r.X + r.Width, r.Y + r.Height - 5) ;
            }
        }

        /// <summary>
        /// Icon at (4,8) and underlined title text indented 20 px, 10 px down the 40 px band.
        /// </summary>
        void DrawTitle(Graphics g, Rectangle r)
        {
            g.DrawImageUnscaled(this.m_viewAllRack, r.X + 4, r.Y + 8) ;

            using (SolidBrush brush = new SolidBrush(this.ForeColor))
            {
                g.DrawString(this.m_showRackWindowString, titleFont, brush, r.X + ITEM_HEIGHT, r.Y + 10) ;
            }
        }

        #endregion

        #region Set datasource
        /// <summary>
        /// Method used to set informations used to draw.
        /// </summary>
        /// <param name="wine"></param>
        public void SetDatasource(Wine wine)
        {
            this.m_wine = wine ;
            // Sorts in place the list owned by the Wine object, so other users of RackItems see
            // the new order too.
            wine.RackItems.Sort() ;
            this.DetermineControlHeight(false) ;
        }

        /// <summary>
        /// Computes the height the paint layout will use, sets it, and invalidates; sort re-sorts
        /// RackItems when it may have changed.
        /// </summary>
        internal void DetermineControlHeight(bool sort)
        {
            this.m_wine.RackItemWorkqueue.Assert();
            if (sort)
                this.m_wine.RackItems.Sort() ;

            // Each rack adds a 30 px header plus 20 px per started row of 11, e.g. 12 items: 12/11
            // = 1.09, ceiling 2, so 40 px, 70 px with the header.
            int height = TITLE_HEIGHT ;
            Rack currentRack = null ;
            ArrayList al = new ArrayList() ;

            for (int i = 0 ; i < this.m_wine.RackItems.Count ; i++)
            {
                if (this.m_wine.RackItems[i].Parent != currentRack)
                {
                    height += RACK_HEIGHT ;
                    currentRack = this.m_wine.RackItems[i].Parent ;
                    al.Add(currentRack) ;
                    // The literals 11 and 20 equal ITEMS_BY_ROW and ITEM_HEIGHT; the height
                    // matches the painted rows only while they agree and GetUnpresents counts what
                    // OnPaint draws from GetAt.
                    int j = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(this.GetItemsByRack(currentRack) + this.m_wine.RackItemWorkqueue.GetUnpresents(currentRack)) / 11) * 20) ;
                    height += j ;
                }
            }

            this.m_itemsToDraw.Clear() ;
            for (int i = 0 ; i < this.m_wine.RackItemWorkqueue.Count ; i++)
            {
                // Keeps Add entries whose rack has no present item (al holds those racks) and
                // whose item is not already in RackItems.
                if (this.m_wine.RackItemWorkqueue[i].ItemType == WorkqueueItemType.Add && !al.Contains(this.m_wine.RackItemWorkqueue[i].Item.Parent) && !this.m_wine.RackItems.Contains(this.m_wine.RackItemWorkqueue[i].Item))
                    this.m_itemsToDraw.Add(this.m_wine.RackItemWorkqueue[i].Item) ;
            }
            // Sorting with RackItemComparer is meant to keep items of one rack adjacent, as the
            // grouping loops here and in OnPaint need.
            this.m_itemsToDraw.Sort(new RackItemComparer()) ;

            currentRack = null ;
            for (int i = 0 ; i < this.m_itemsToDraw.Count ; i++)
            {
                if (((RackItem)this.m_itemsToDraw[i]).Parent != currentRack)
                {
                    height += RACK_HEIGHT ;
                    currentRack = ((RackItem)this.m_itemsToDraw[i]).Parent ;
                    int j = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(this.GetItemsByRack2(currentRack, this.m_itemsToDraw)) / 11) * 20) ;
                    height += j ;
                }
            }

            // Setting Height triggers a resize; ResizeRedraw and the explicit Invalidate both lead
            // to a repaint with the new layout.
            base.Height = height ;
            base.Invalidate() ;
        }

        /// <summary>
        /// Counts items of the given rack in an arbitrary list by a linear scan.
        /// </summary>
        private int GetItemsByRack2(Rack rack, ArrayList al)
        {
            int result = 0 ;
            for (int i = 0 ; i < al.Count ; i++)
            {
                if (((RackItem)al[i]).Parent == rack)
                    result ++ ;
            }
            return result ;
        }

        /// <summary>
        /// Linear scan of RackItems per rack, so the height pass costs racks times items.
        /// </summary>
        private int GetItemsByRack(Rack rack)
        {
            int result = 0 ;
            for (int i = 0 ; i < this.m_wine.RackItems.Count ; i++)
            {
                if (this.m_wine.RackItems[i].Parent == rack)
                    result ++ ;
            }
            return result ;
        }

        public Rack SelectedRack
        {
            get
            {
                return this.m_activeRack ;
            }
        }

        #endregion

        #endregion
    }
}
