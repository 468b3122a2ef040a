namespace MibeTo.Application.Component
{
	using System;
	using System.Drawing;
	using Image = System.Drawing.Image;
	using System.Drawing.Drawing2D;
	using System.Collections;
	using System.Runtime.CompilerServices;
	using System.ComponentModel;
	using System.Windows.Forms;
	using MibeTo.Framework.Core;
	using MibeTo.Controls.Helper;
	using MibeTo.Controls;
	
	/// <summary>
	/// Draws a wine's notes stacked top to bottom: pending additions from the work queue first,
	/// then the wine's own notes.
	/// </summary>
	public class NoteViewer : System.Windows.Forms.Control
	{		
	 
		#region Class member
		private		Wine		m_wine = null;
		private		Font		m_deletedFont = new Font("Tahoma", 8.25f, FontStyle.Strikeout, GraphicsUnit.Point, 0);
		private		Font		m_titleFont = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		private		Color		m_addedColor = Color.Orange;
		private		Hashtable	m_noteList = new Hashtable();
		/// <summary>
		/// True until the next paint has refilled the hit-test table, so each rectangle is added
		/// once per layout.
		/// </summary>
		private		bool		m_needRecreate = true;
		private		Note		m_selected = null;
		private		StringFormat m_format = null;
		private Image m_image = null;
		private Image m_star = null;
		#endregion
		
		#region Event
		public	event	EventHandler Selected;
		public	event	EventHandler RightClick;
		#endregion
		
		#region Ctor/Dtor
		/// <summary>
		/// Opaque plus an empty OnPaintBackground means OnPaint alone must cover the whole client
		/// area.
		/// </summary>
		internal NoteViewer()
		{			
			// Clean
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.Opaque, true);
			SetStyle(ControlStyles.StandardDoubleClick, true);
			SetStyle(ControlStyles.UserPaint, true);
			UpdateStyles(); 

			// Text alignment
			m_format = (StringFormat)StringFormat.GenericDefault.Clone();
			m_format.LineAlignment = System.Drawing.StringAlignment.Far;
			m_format.Alignment = System.Drawing.StringAlignment.Far;
			m_image = RessourceHelper.GetImage("MibeTo.Application.Resources.puceoc.gif");
			m_star = RessourceHelper.GetImage("MibeTo.Application.Resources.smallstar.gif");
		}

		~NoteViewer()
		{
			if(m_image != null)
			{
				m_image.Dispose();
				m_image = null;
			}
			
			if(m_star != null)
			{
				m_star.Dispose();
				m_star = null;
			}

			if(m_format != null)
			{
				m_format.Dispose();
				m_format = null;
			}

			if(m_deletedFont != null)
			{
				m_deletedFont.Dispose();
				m_deletedFont = null;
			}

			if(m_titleFont != null)
			{
				m_titleFont.Dispose();
				m_titleFont = null;
			}
		}
		#endregion

		#region Method
		/// <summary>
		/// Must be called before the control paints; OnPaint and DetermineControlSize read m_wine
		/// without a null check.
		/// </summary>
		internal void SetWine(Wine wine)
		{
			m_wine = wine;
			DetermineControlSize();
		}

		private void FireRightClick()
		{
			// Fire a right click event
			if (RightClick != null)
				RightClick(this, EventArgs.Empty);
		}

		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent)
		{
		}
			
		/// <summary>
		/// Everything goes to an offscreen bitmap of the control's size, then is copied in one
		/// call.
		/// </summary>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			// Create the bitmap of the control
			Bitmap bmp = new Bitmap(Width, Height); 			
			
			// Get a graphic object for the bmp
			Graphics g = Graphics.FromImage(bmp);

			// Clear the bitmap
			g.Clear(BackColor);

			// Iterate the notes on the wine
			int y = 0;
			int index = 0;
			Rectangle boundary = Rectangle.Empty;

			// Go into the queue
			for(int i = 0; i < m_wine.NoteWorkqueue.Count; i++)
			{
				// We want only add
				if(m_wine.NoteWorkqueue[i].ItemType == WorkqueueItemType.Add)
				{
					// Dont want duplicate
					if(!m_wine.Notes.Contains((BaseObject)m_wine.NoteWorkqueue[i].Item))
					{
						// Queued additions already present in Notes are skipped here, matching
						// DetermineControlSize, so height and drawing agree.
						boundary = new Rectangle(0, y, Width, MeasureItemHeight(m_wine.NoteWorkqueue[i].Item));
						// Draw it
						DrawItem(g, boundary, m_wine.NoteWorkqueue[i].Item, true, index);
						// Increments
						y += boundary.Height;
						index++;
					}
				}
			}

			// And finish with the existing object
			for(int i = 0; i < m_wine.Notes.Count; i++)
			{
				// Get the real bounds
				boundary = new Rectangle(0, y, Width, MeasureItemHeight((Note)m_wine.Notes[i]));
				// Existing notes are drawn below the queued ones; y keeps accumulating, so with 2
				// queued and 3 notes the last starts at 4 * 43 = 172.
				DrawItem(g, boundary, (Note)m_wine.Notes[i], false, index);
				// Increments
				y += boundary.Height;
				index++;
			}
			
			// We dont need to recreate the hashtable
			m_needRecreate = false;

			// Draw the bitmap
			e.Graphics.DrawImageUnscaled(bmp, 0,0);

			// Clean
			g.Dispose();
			bmp.Dispose();
		}
		
		private void DrawItem(Graphics g, Rectangle bounds, Note item, bool fromQueue, int i)
		{
			Font	font = null;
			// Holds ForeColor despite its name; it becomes the brush for the title and score.
			Color	backColor = this.ForeColor;

			// From queue?
			if(fromQueue)
			{
				font = this.Font;
			}
			else
			{
				// Which state
				WorkqueueItemType itemType = m_wine.NoteWorkqueue.GetType(item);

				// This item was deleted
				if(itemType == WorkqueueItemType.Remove)
				{
					// A note queued for removal keeps its place but its title is struck through.
					font = m_deletedFont;
				}
				else
				{
					font = this.Font;
				}
			}
			
			// Create the for color brush
			SolidBrush forColor = new SolidBrush(backColor);
			SolidBrush foreColorRoot = new SolidBrush(ForeColor);
			
			// The backcolor
			if(item.State == ObjectState.New)
			{
				// Draw the background
				SizeF size = g.MeasureString(item.CreationTime.ToShortDateString() + " (*) W", m_titleFont);
				// The measured string has an extra " W" so the highlight is wider than the text,
				// which itself starts 8 pixels in.
				Rectangle dateBounds = new Rectangle(bounds.X, bounds.Y, Convert.ToInt32(size.Width),
					Convert.ToInt32(size.Height));

				// Draw
				using(SolidBrush bgBrush = new SolidBrush(m_addedColor))
				{
					g.FillRectangle(bgBrush, dateBounds);
				}

				g.DrawString(item.CreationTime.ToShortDateString() + " (*)", m_titleFont, 
					foreColorRoot, bounds.X + 8, bounds.Y);
			}
			else
			{
				if(fromQueue)
				{
					SizeF size = g.MeasureString(item.CreationTime.ToShortDateString() + " W", m_titleFont);
					Rectangle dateBounds = new Rectangle(bounds.X, bounds.Y, Convert.ToInt32(size.Width),
						Convert.ToInt32(size.Height));

					// Draw
					using(SolidBrush bgBrush = new SolidBrush(m_addedColor))
					{
						g.FillRectangle(bgBrush, dateBounds);
					}
				}

				g.DrawString(item.CreationTime.ToShortDateString(), m_titleFont, 
					foreColorRoot, bounds.X + 8, bounds.Y);
			}

			// Draw the text
			g.DrawString(item.Name, font, forColor, bounds.X, bounds.Y + 16);
			g.DrawImageUnscaled(m_image, bounds.X, bounds.Y + 3);
			
			// Draw the note
			DrawNote(g, item, bounds, font, forColor);
			
			// Draw a separator
			Rectangle sRect = new Rectangle(bounds.Left, bounds.Top + bounds.Height - 6, bounds.Right - 15, 1);
			using(LinearGradientBrush b = new LinearGradientBrush(sRect,Color.Orange, Color.WhiteSmoke, LinearGradientMode.Horizontal))
			{
				g.FillRectangle(b, sRect);
			}

			// If we need to recreate, note also the bounds
			if(m_needRecreate)
				m_noteList.Add(bounds, item);

			// Clean
			forColor.Dispose();
			foreColorRoot.Dispose();
		}

		/// <summary>
		/// Star scores draw one 15-pixel-wide star per point starting 90 pixels from the right, so
		/// 6 stars fill the space; other scores print over their scale's maximum.
		/// </summary>
		private void DrawNote(Graphics g, Note n, Rectangle r, Font f, Brush brush)
		{
			if(n.Notation == NotationType.Star)
			{
				byte j;
				for(j = 0;j < n.Average;j++)
				{
					g.DrawImageUnscaled(m_star, r.Right - 90 + j * 15, r.Y + 1);
				}
			}
			else
			{
				// Draw it
				g.DrawString(Rate(n), f, brush, r.Right - 50, r.Y + 1);
			}
		}

		/// <summary>
		/// The score as "n/100", "n/20" or "n/10", after the note's scale.
		/// </summary>
		internal static string Rate(Note n)
		{
			string rate = n.Average.ToString();
			if(n.Notation == NotationType.From100)
				rate += "/100";
			else if(n.Notation == NotationType.H20)
				rate += "/20";
			else
				rate += "/10";
			return rate;
		}

		/// <summary>
		/// Hit-testing uses rectangles recorded during the last layout paint; before any paint the
		/// table is empty and no click selects.
		/// </summary>
		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseDown (e);

			// No right click, it's a left double click
			if((e.Button & MouseButtons.Left) == MouseButtons.Left && e.Clicks > 1)
			{
				IDictionaryEnumerator em = m_noteList.GetEnumerator();
				Rectangle r;
				while(em.MoveNext())
				{
					r = (Rectangle)em.Key;
					if(r.Contains(e.X, e.Y))
					{
						m_selected = (Note)em.Value;
						// Can be usefull
						FireChange();
						break;
					}
				}
				
				return;
			}

			// Right mouse down
			if((e.Button & MouseButtons.Right) == MouseButtons.Right && e.Clicks == 1)
			{
				IDictionaryEnumerator em = m_noteList.GetEnumerator();
				while(em.MoveNext())
				{
					if(((Rectangle)em.Key).Contains(e.X, e.Y))
					{
						m_selected = (Note)em.Value;
						FireRightClick();
						break;
					}
				}
			}
			
		}

		public Note SelectedNote
		{
			get
			{
				return m_selected;
			}
		}
		
		private void FireChange()
		{
			// Fire a content change event
			if (Selected != null)
				Selected(this, EventArgs.Empty);
		}

		/// <summary>
		/// Clears the hit-test table and forces it to refill on the next paint, since rows may have
		/// moved.
		/// </summary>
		internal void DetermineControlSize()
		{
			// Recalculate the rectangle for each note
			int height = 0;
			m_noteList.Clear();
			m_needRecreate = true;
			
			// Iterate the queue
			for(int i = 0; i < m_wine.NoteWorkqueue.Count; i++)
			{
				// We want only add (because remove dont need more size)
				if(m_wine.NoteWorkqueue[i].ItemType == WorkqueueItemType.Add)
				{
					// No duplicated note (already in the wine collection)
					if(!m_wine.Notes.Contains((BaseObject)m_wine.NoteWorkqueue[i].Item))
					{
						height += MeasureItemHeight(m_wine.NoteWorkqueue[i].Item);
					}
				}
			}

			// Iterate the notes
			for(int i = 0;i < m_wine.Notes.Count;i++)
			{
				height += MeasureItemHeight((Note)m_wine.Notes[i]);
			}

			// Set the height
			Height = height;
			
			// Refresh
			Invalidate();
		}

		/// <summary>
		/// Every item is a fixed 43 pixels tall, whatever the note holds.
		/// </summary>
		private int MeasureItemHeight(Note note)
		{
			return 43;
		}
		#endregion
	}
}
