/*
 * Draws a wine's purchase and sale records as a vertical stack of fixed-height blocks and turns
 * mouse clicks on them into Selected and RightClick events. SetWine supplies the data, then
 * DetermineControlSize sums the block heights, sets Height, clears the hit-test table and flags it
 * for rebuilding. The next OnPaint draws pending created records from the wine's purchase
 * workqueue first, then the wine's Purchases, and DrawItem records each block's rectangle in that
 * table. OnMouseDown looks the clicked point up in the table to set SelectedPurchaseSale.
 */
using System;
using System.Collections;
using System.Drawing;
using Image = System.Drawing.Image;
using System.Windows.Forms;

using MibeTo.Controls.Helper;
using MibeTo.Framework.Core;


namespace MibeTo.Application.Component
{
    /// <summary>
    /// Summary description for PurchaseSalesViewer.
    /// </summary>
    public class PurchaseSalesViewer : Control
    {
        #region Constante
        /// <summary>
        /// Block heights in pixels chosen by MeasureItemHeight: 60 for a record both sold and
        /// consumed (text rows at 0, 16 and 32), 43 for one with a single detail row.
        /// </summary>
        private const int PURCHASE_CONSUME_HEIGHT = 60;
        private const int PURCHASE_HEIGHT = 43;
        private const int CONSUME_HEIGHT = 43;
        private const int LINE_WIDTH = 60;
        #endregion

        #region Evenement

        public event EventHandler Selected;

        public event EventHandler RightClick;

        #endregion

        #region Variables

        private MibeTo.Framework.Core.Wine m_wine = null;
        /// <summary>
        /// Format defaults; the constructor replaces all three with resource strings. ITEMS_SOLD
        /// takes bottle count, unit price and currency symbol, and ITEMS_TOTAL takes the formatted
        /// total and the symbol.
        /// </summary>
        private string ITEMS_SOLD = "{0} bouteille(s) achetée(s) à {1} €";
        private string ITEMS_TOTAL = "{0} €";
        private string ITEMS_CONSUME = "{0} bouteille(s) consommée(s)";
        private Font m_deletedFont = new Font("Tahoma", 8.25F, FontStyle.Strikeout, GraphicsUnit.Point, 0);
        private Font m_titleFont = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);

        private Color m_addedColor = Color.Orange;
        /// <summary>
        /// Maps each drawn block's Rectangle to its PurchaseSales; filled by DrawItem only while
        /// m_needRecreate is true and read by OnMouseDown for hit-testing.
        /// </summary>
        private Hashtable m_purchaseList = new Hashtable();
        /// <summary>
        /// Set by DetermineControlSize after it clears m_purchaseList; OnPaint resets it so later
        /// repaints do not add the same rectangles again, which Hashtable.Add would reject.
        /// </summary>
        private bool m_needRecreate = true;
        private PurchaseSales m_selected = null;
        private StringFormat m_format = null;
        private Image m_image = null;
        #endregion

        #region Construction/Destruction

        internal PurchaseSalesViewer(IApplication application)
        {
            // Double buffered
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            // Opaque together with the empty OnPaintBackground leaves all drawing to OnPaint,
            // which clears its whole buffer with BackColor itself.
            SetStyle(ControlStyles.Opaque, true);
            SetStyle(ControlStyles.StandardDoubleClick, true);
            SetStyle(ControlStyles.UserPaint, true);
            UpdateStyles();

            // A clone is modified so GenericDefault stays unchanged; Far on both axes right-aligns
            // and bottom-aligns the total inside its rectangle.
            m_format = (StringFormat)StringFormat.GenericDefault.Clone();
            m_format.LineAlignment = StringAlignment.Far;
            m_format.Alignment = StringAlignment.Far;

            m_image = RessourceHelper.GetImage("MibeTo.Application.Resources.puceoc.gif");

            ITEMS_SOLD = application.GetResourceString("SALES_ITEMS_SOLD");
            ITEMS_TOTAL = application.GetResourceString("SALES_ITEMS_TOTAL");
            ITEMS_CONSUME = application.GetResourceString("SALES_ITEMS_CONSUME");
        }

        /// <summary>
        /// Releases the image, string format and fonts this control created, when the finalizer
        /// runs.
        /// </summary>
        ~PurchaseSalesViewer()
        {
            if (m_image != null)
            {
                m_image.Dispose();
                m_image = null;
            }
            if (m_format != null)
            {
                m_format.Dispose();
                m_format = null;
            }
            if (m_deletedFont != null)
            {
                m_deletedFont.Dispose();
                m_deletedFont = null;
            }
            if (m_titleFont != null)
            {
                m_titleFont.Dispose();
                m_titleFont = null;
            }
        }
        #endregion
        /// <summary>
        /// Must be called before DetermineControlSize or the first paint, since both dereference
        /// m_wine.
        /// </summary>
        public void SetWine(MibeTo.Framework.Core.Wine wine)
        {
            m_wine = wine;
        }

        private void FireRightClick()
        {
            if (RightClick != null)
                RightClick(this, EventArgs.Empty);
        }

        protected override void OnPaintBackground(PaintEventArgs pevent) {}

        /// <summary>
        /// Drawing goes to an off-screen bitmap of the control's size, which is copied to the
        /// screen in one call at the end.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Create bmp
            Bitmap buffer = new Bitmap(Width, Height);

            // 2.0 Framework
            Graphics g = Graphics.FromImage(buffer);

            g.Clear(BackColor);

            int top = 0;
            Rectangle bounds = Rectangle.Empty;

            //
            //  Paint wine not inside wine if item is create
            //

            for (int i=0;i<m_wine.PurchaseWorkqueue.Count;i++)
            {
                // A queued Create item is drawn here only while it is not yet in Purchases, so a
                // record that is both queued and stored appears once, in the second loop.
                if (m_wine.PurchaseWorkqueue[i].ItemType == WorkqueueItemType.Create
                    && !m_wine.Purchases.Contains(m_wine.PurchaseWorkqueue[i].Item))
                {
                    // calcule height
                    bounds = new Rectangle(0, top, Width, MeasureItemHeight(m_wine.PurchaseWorkqueue[i].Item));
                    DrawItem(g, bounds, m_wine.PurchaseWorkqueue[i].Item, true);
                    // Blocks stack with no gap: a sold-and-consumed queued item followed by a
                    // sold-only purchase occupy y 0 to 60 and y 60 to 103.
                    top = top + bounds.Height;
                }
            }

            for (int i=0;i<m_wine.Purchases.Count;i++)
            {
                // Calcul heigth
                bounds = new Rectangle(0, top, Width, MeasureItemHeight((PurchaseSales)m_wine.Purchases[i]));
                DrawItem(g, bounds, (PurchaseSales)m_wine.Purchases[i], false);
                top = top + bounds.Height;
            }

            // Cleared after the pass so only the first paint after DetermineControlSize fills
            // m_purchaseList.
            m_needRecreate = false;

            e.Graphics.DrawImageUnscaled(buffer, 0 , 0);

            g.Dispose();
            buffer.Dispose();
        }

        private void DrawItem(Graphics g, Rectangle bounds, PurchaseSales item, bool fromQueue)
        {
            Font font = null;
            Color color = ForeColor;
            if (fromQueue)
            {
                font = Font;
            }
            else
            {
                // A stored record with a pending Delete in the workqueue is drawn in the strikeout
                // font.
                WorkqueueItemType type = m_wine.PurchaseWorkqueue.GetType(item);
                if (type == WorkqueueItemType.Delete)
                {
                    font = m_deletedFont;
                }
                else
                {
                    font = Font;
                }
            }
            SolidBrush mainBrush = new SolidBrush(color);
            SolidBrush newItemBrush = new SolidBrush(this.ForeColor);

            // date
            if (item.State == ObjectState.Create)
            {
                // The trailing " W" in the measured string widens the orange highlight a little
                // beyond the text; the highlight starts at bounds.X under the bullet image, while
                // the text starts 8 pixels to the right.
                SizeF size = g.MeasureString(item.Date.ToShortDateString() + " (*) W", m_titleFont);

                Rectangle rect = new Rectangle(bounds.X, bounds.Y, System.Convert.ToInt32(size.Width), System.Convert.ToInt32(size.Height));
                SolidBrush greenBrush = new SolidBrush(m_addedColor);
                try
                {
                    g.FillRectangle(greenBrush, rect);
                }
                finally
                {
                    if (greenBrush != null) greenBrush.Dispose();
                }

                g.DrawString(item.Date.ToShortDateString() + " (*)", m_titleFont, newItemBrush, bounds.X + 8, bounds.Y);
            }
            else
            {
                // Draw background for item from queue  
                if (fromQueue)
                {
                    // Queued records not in Create state get the same highlight but without the
                    // "(*)" marker.
                    SizeF size = g.MeasureString(item.Date.ToShortDateString() + " W", m_titleFont);

                    Rectangle rect = new Rectangle(bounds.X, bounds.Y, System.Convert.ToInt32(size.Width), System.Convert.ToInt32(size.Height));
                    SolidBrush greenBrush = new SolidBrush(m_addedColor);
                    try
                    {
                        g.FillRectangle(greenBrush, rect);
                    }
                    finally
                    {
                        if (greenBrush != null) greenBrush.Dispose();
                    }
                }

                g.DrawString(item.Date.ToShortDateString(), m_titleFont, newItemBrush, bounds.X + 8, bounds.Y);
            }

            // Image
            g.DrawImageUnscaled(m_image, bounds.X, bounds.Y + 3);

            bool sell = item.IsSold;
            bool drink = item.IsConsumed;
            // Three layouts that must match MeasureItemHeight: sold and consumed uses rows at 16
            // and 32, consumed only uses row 16, and anything else, including neither flag set,
            // shows the purchase row.
            if (sell == true && drink == true)
            {
                // The total box starts 130 pixels left of the right edge and is 100 wide, so its
                // right-aligned text ends 30 pixels before the edge.
                RectangleF totalRect = new RectangleF(bounds.Right - 130, bounds.Y + 16, 100, 16);
                g.DrawString(Utility.Format(ITEMS_SOLD, new string[] { item.PurchaseBottles.ToString(), item.Price.ToString(), Utility.CurrencySymbol }), font, mainBrush, bounds.X, bounds.Y + 16);
                // The total is price times bottles in the N format, e.g. 6 bottles at 12.5 gives
                // 75.00 under a culture with two decimal digits.
                g.DrawString(Utility.Format(ITEMS_TOTAL, new string[] { (item.Price * item.PurchaseBottles).ToString("N"), Utility.CurrencySymbol }), font, mainBrush, totalRect, m_format);
                g.DrawString(Utility.Format(ITEMS_CONSUME, new string[] { item.ConsumeBottles.ToString(), item.Price.ToString() }), font, mainBrush, bounds.X, bounds.Y + 32);
            }
            else if (sell == false && drink == true)
            {
                g.DrawString(Utility.Format(ITEMS_CONSUME, new string[] { item.ConsumeBottles.ToString(), item.Price.ToString() }), font, mainBrush, bounds.X, bounds.Y + 16);
            }
            else
            {
                RectangleF totalRect = new RectangleF(bounds.Right - 130, bounds.Y + 16, 100, 16);
                g.DrawString(Utility.Format(ITEMS_SOLD, new string[] { item.PurchaseBottles.ToString(), item.Price.ToString(), Utility.CurrencySymbol }), font, mainBrush, bounds.X, bounds.Y + 16);
                g.DrawString(Utility.Format(ITEMS_TOTAL, new string[] { (item.Price * item.PurchaseBottles).ToString("N"), Utility.CurrencySymbol }), font, mainBrush, totalRect, m_format);
            }

            //
            // Dessine la ligne en bas de l'élément
            //

            Rectangle lineRect = new Rectangle(bounds.Left, bounds.Top + bounds.Height - 6, bounds.Right - 15, 1);
            // The separator is a one-pixel gradient 6 pixels above the block's bottom, fading from
            // orange to white smoke, with width bounds.Right minus 15.
            System.Drawing.Drawing2D.LinearGradientBrush lineBrush =
                new System.Drawing.Drawing2D.LinearGradientBrush(lineRect, Color.Orange,
                Color.WhiteSmoke, System.Drawing.Drawing2D.LinearGradientMode.Horizontal);

            try
            {
                g.FillRectangle(lineBrush, lineRect);
            }
            finally
            {
                if (lineBrush != null) lineBrush.Dispose();
            }

            // Memorise les bounds si on recréer
            if (m_needRecreate)
                m_purchaseList.Add(bounds, item);

            mainBrush.Dispose();
            newItemBrush.Dispose();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown (e);
            // A left double-click selects the record under the pointer and raises Selected; a
            // single right-click selects it and raises RightClick. Clicks outside every recorded
            // block leave SelectedPurchaseSale unchanged.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left && e.Clicks > 1)
            {
                // The scan stops at the first containing rectangle; blocks are stacked without
                // overlap, so at most one matches.
                IDictionaryEnumerator purchaseEnum = m_purchaseList.GetEnumerator();
                while (purchaseEnum.MoveNext())
                {
                    Rectangle bounds = (Rectangle)purchaseEnum.Key;
                    if (bounds.Contains(e.X, e.Y))
                    {
                        m_selected = (PurchaseSales)purchaseEnum.Value;
                        this.FireChange();
                        return;
                    }
                }
            }
            else if ((e.Button & MouseButtons.Right) == MouseButtons.Right && e.Clicks == 1)
            {
                IDictionaryEnumerator purchaseEnum = m_purchaseList.GetEnumerator();
                while (purchaseEnum.MoveNext())
                {
                    Rectangle bounds = (Rectangle)purchaseEnum.Key;
                    if (bounds.Contains(e.X, e.Y))
                    {
                        m_selected = (PurchaseSales)purchaseEnum.Value;
                        FireRightClick();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Last record hit by a left double-click or right-click; null until one happens.
        /// </summary>
        public PurchaseSales SelectedPurchaseSale
        {
            get { return m_selected; }
        }

        private void FireChange()
        {
            if (Selected != null)
                Selected(this, EventArgs.Empty);
        }

        #region Size

        /// <summary>
        /// Must run whenever the wine or its records change: it clears the hit-test table and sets
        /// the flag so the next paint records fresh rectangles, and it sums heights by the same
        /// rule and order as OnPaint so Height fits the content, e.g. 60 + 43 = 103.
        /// </summary>
        internal void DetermineControlSize()
        {
            int height = 0;
            m_purchaseList.Clear();
            m_needRecreate = true;

            //
            //  Paint wine not inside wine if item is create
            //

            for (int i=0;i<m_wine.PurchaseWorkqueue.Count;i++)
            {
                if (m_wine.PurchaseWorkqueue[i].ItemType == WorkqueueItemType.Create
                    && !m_wine.Purchases.Contains(m_wine.PurchaseWorkqueue[i].Item))
                {
                    height = height + MeasureItemHeight(m_wine.PurchaseWorkqueue[i].Item);
                }
            }
            for (int i=0;i<m_wine.Purchases.Count;i++)
            {
                height = height + MeasureItemHeight((PurchaseSales)m_wine.Purchases[i]);
            }

            Height = height;
            // Triggers the paint that rebuilds m_purchaseList.
            Invalidate();
        }

        /// <summary>
        /// Depends only on IsSold and IsConsumed; a record with neither set takes the purchase-only
        /// height of 43.
        /// </summary>
        private int MeasureItemHeight(PurchaseSales ps)
        {
            int top = 0;

            bool sell = ps.IsSold;
            bool drink = ps.IsConsumed;
            if (sell == true && drink == true)
            {
                top = PURCHASE_CONSUME_HEIGHT;
            }
            else if (sell == false && drink == true)
            {
                top = CONSUME_HEIGHT;
            }
            else
            {
                top = PURCHASE_HEIGHT;
            }
            return top;
        }
        #endregion
    }
}
