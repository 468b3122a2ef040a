/*
 * A Windows Forms control that shows one Rack through an ICellarRenderer and turns mouse input
 * into rack-item events. The picture is drawn once into an off-screen bitmap and reused on every
 * paint. SetDataSource, SetSelectedWine and resizing throw the bitmap away so the next paint
 * redraws it. Hit testing always goes through the renderer's GetItemAt. Filled items can be
 * dragged out, and dragged rack items or wines can be dropped onto empty slots, which raises
 * RackItemDragDrop. Hovering raises enter and leave events, and right or double clicks record the
 * item that Selected returns.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.Windows.Forms;

using MibeTo;
using MibeTo.Framework.Core;

namespace MibeTo.Application.Component
{
	/// <summary>
	/// Summary description for RackViewer2.
	/// </summary>
	public class RackViewer2 : Control
	{
		/// <summary>
		/// While null, OnPaint only clears to BackColor and draws nothing else.
		/// </summary>
		private Rack m_rack = null;
		/// <summary>
		/// Set by a right click or double click on an item and exposed through Selected, so
		/// handlers of those events read it from there.
		/// </summary>
		private RackItem m_selectedItem = null;
		/// <summary>
		/// The item under the cursor, kept by OnMouseMove through SelectedRackItem, which raises
		/// the enter and leave events.
		/// </summary>
		private RackItem m_itemOver = null;
		/// <summary>
		/// Passed to the renderer on each redraw together with the legends.
		/// </summary>
		private Wine m_wine = null;
		private LegendCollection m_legends = null;

		// Bitmap
		private Bitmap m_offScreen = null;

		// Renderer
		private ICellarRenderer m_cellarRenderer = null;
			
		// constructor
		internal RackViewer2(ICellarRenderer cellarRenderer)
		{
			// With Opaque set and OnPaintBackground empty, the control paints every pixel itself
			// in OnPaint, so no background erase flickers under the blitted bitmap.
			SetStyle(ControlStyles.DoubleBuffer,true);
			SetStyle(ControlStyles.Opaque, true);
			SetStyle(ControlStyles.UserPaint,true);
			SetStyle(ControlStyles.AllPaintingInWmPaint,true);

			SetStyle(ControlStyles.ResizeRedraw,true);
			SetStyle(ControlStyles.StandardDoubleClick,true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			UpdateStyles();

			// Needed for OnDragOver and OnDragDrop to be called at all.
			AllowDrop = true;
			

			if (cellarRenderer==null)
			{
				throw new ArgumentNullException("cellarRenderer");
			}

			m_cellarRenderer = cellarRenderer;
		}

		// Destructor
		~RackViewer2()
		{
			ClearBitmap(true);
		}

		// Clear Bitmap
		public void ClearBitmap(bool disposing)
		{
			
			// Once the cache is gone, the next OnPaint renders again at the current size. The
			// finalizer passes true so that no Invalidate is sent to a control that is being
			// collected.
			if (m_offScreen != null)
			{
				m_offScreen.Dispose();
				m_offScreen = null;
			}

			if (!disposing)
			{
				Invalidate();
			}
		}

		// Events

		// Drag Drop
		public event RackViewerEventHandler RackItemDragDrop;
		protected virtual void OnRackItemDragDrop(RackViewerEventArgs e)
		{
			if (RackItemDragDrop!=null)
			{
				RackItemDragDrop(this,e);
			}
		}
	
		// Double Click
		public event EventHandler RackItemDoubleClick;
		private void FireDoubleClick()
		{
			if (RackItemDoubleClick!=null)
			{
				RackItemDoubleClick(this,EventArgs.Empty);
			}
		}

		// Right Click
		public event EventHandler RackItemRightClick;
		private void FireRightClick()
		{
			if (RackItemRightClick!=null)
			{
				RackItemRightClick(this,EventArgs.Empty);
			}
		}
		
		// Item mouse enter
		public event EventHandler RackItemMouseEnter;
		private void FireItemEnter()
		{
			if (RackItemMouseEnter!=null)
			{
				RackItemMouseEnter(this,EventArgs.Empty);
			}
		}

		// Item mouse leave
		public event EventHandler RackItemMouseLeave;
		private void FireItemLeave()
		{
			if (RackItemMouseLeave!=null)
			{
				RackItemMouseLeave(this,EventArgs.Empty);
			}
		}

		// DataSource System
		public void SetDataSource(Rack rack)
		{
			m_rack = rack;
			// Invalidates, so the new rack is drawn on the next paint.
			ClearBitmap(false);
		}

		// Rack
		public Rack Rack
		{
			get
			{
				return m_rack;
			}
		}

		// Set the legends collection
		public void SetLegends(LegendCollection legends)
		{
			// Does not clear the cached bitmap, so new legends show only after the next
			// ClearBitmap, data source change or resize.
			m_legends = legends;
		}

		// Set the selected Wine
		public void SetSelectedWine(Wine w)
		{
			m_wine = w;
			ClearBitmap(false);
		}

		// the Selected Mouse Item
		public RackItem SelectedRackItem
		{
			get
			{
				return m_itemOver;
			}

			set
			{
				// Trace: moving from item A to B fires Leave then Enter; from A to nothing fires
				// Leave only; staying on A skips Leave but fires Enter again; from nothing to
				// nothing fires nothing.
				if ((value == null) && (m_itemOver!=null))
				{
					FireItemLeave();
					m_itemOver = null;
					
				}
				else
				{
					if (m_itemOver!=value)
					{
						FireItemLeave();
					}
					m_itemOver = value;
					if (value!=null)
					{
						FireItemEnter();
					}
				}
			}
		}


		// Void Paint
		protected override void OnPaint(PaintEventArgs e)
		{
			// Nothing to draw: fill with the back color, because the control paints no background
			// of its own.
			if ((m_rack==null)||(m_cellarRenderer==null))
			{
				e.Graphics.Clear(this.BackColor);
				return;
			}
			// A cached bitmap is blitted as-is; it stays valid until ClearBitmap discards it.
			if (m_offScreen!=null)
			{
				e.Graphics.DrawImageUnscaled(m_offScreen,0,0);
				return;
			}

			// The bitmap takes the control's size at this moment; a later resize clears it through
			// OnResize.
			m_offScreen = new Bitmap(Width,Height);
			Graphics graph = Graphics.FromImage(m_offScreen);
			
			graph.SmoothingMode = SmoothingMode.AntiAlias;
			graph.InterpolationMode = InterpolationMode.HighQualityBilinear;

			graph.Clear(this.BackColor);

			// RendererMode.Window tells the renderer it is drawing on screen into the whole client
			// rectangle.
			m_cellarRenderer.Draw(graph,new Rectangle(0,0,Width,Height),m_rack,m_wine,m_legends,RendererMode.Window);

			e.Graphics.DrawImageUnscaled(m_offScreen,0,0);
			graph.Dispose();
		}

		// Mouse Down
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if ((e.Button&MouseButtons.Left) == MouseButtons.Left)
			{
				// Clicks above 1 are handled as a double click and start no drag.
				if (e.Clicks>1)
				{
					HandleDoubleClick(e.X,e.Y);
				}
				else if (e.Clicks==1)
				{
					RackItem r = m_cellarRenderer.GetItemAt(new Point(e.X,e.Y));
					if ((r!=null) && (!r.IsEmpty))
					{
						// The format name is the type's full name, the same key
						// GetDataPresent(typeof(RackItem)) checks on drop. Empty slots cannot be
						// dragged.
						DataObject obj = new DataObject(typeof(RackItem).ToString(),r);
						// DoDragDrop blocks until the drop ends; any drop result reaches listeners
						// only through RackItemDragDrop.
						DoDragDrop(obj,DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Scroll);
					}
				}
			}

			if ((e.Button&MouseButtons.Right) == MouseButtons.Right)
			{
				if (e.Clicks==1)
				{
					RackItem r = m_cellarRenderer.GetItemAt(new Point(e.X,e.Y));
					if (r!=null)
					{
						// Unlike a drag, a right click also selects empty slots before raising the
						// event.
						m_selectedItem = r;
						FireRightClick();
					}
				}
			}

			base.OnMouseDown (e);
		}



		// Handel double click
		private void HandleDoubleClick(int x,int y)
		{
			// Cleared first so that a double click off any item leaves Selected null.
			m_selectedItem = null;
			RackItem r = m_cellarRenderer.GetItemAt(new Point(x,y));
			if (r!=null)
			{
				m_selectedItem = r;
				FireDoubleClick();
			}
		}

		// public property Selected
		public RackItem Selected
		{
			get
			{
				return m_selectedItem;
			}
		}

		// handle Resize
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			// A resize while hidden or with no rack keeps the old bitmap.
			if (Visible && m_rack!=null)
			{
				ClearBitmap(false);
			}
		}

		// OnMouseMove
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Runs on every move; the setter decides which enter and leave events fire.
			SelectedRackItem = m_cellarRenderer.GetItemAt(new Point(e.X,e.Y));
			base.OnMouseMove (e);
		}
		
		// OnMouseLeave
		protected override void OnMouseLeave(EventArgs e)
		{
			// Leave fires here even when no item was under the cursor.
			m_itemOver = null;
			FireItemLeave();
			base.OnMouseLeave (e);
		}

		// Can Select
		public bool CanSelect
		{
			get
			{
				return true;
			}
		}

		// KeyState bit 8 is the Ctrl key; where the runtime leaves KeyState at 0 (Mono), the
		// keyboard's own state tells it.
		private static bool CtrlHeld(DragEventArgs drgevent)
		{
			return ((drgevent.KeyState & 8) == 8) || ((Control.ModifierKeys & Keys.Control) == Keys.Control);
		}

		// DragOver
		protected override void OnDragOver(DragEventArgs drgevent)
		{
			Point p = this.PointToClient(new Point(drgevent.X,drgevent.Y));

			// Rack items and wines follow the same rule: only an empty slot accepts a drop, Copy
			// when Ctrl is held and the source allows Copy, otherwise Move. Other data leaves
			// Effect untouched.
			if (drgevent.Data.GetDataPresent(typeof(RackItem)))
			{
				RackItem r = m_cellarRenderer.GetItemAt(p);
			
				if ((r!=null) && (r.IsEmpty))
				{
					if (CtrlHeld(drgevent) && ((drgevent.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy))
					{
						drgevent.Effect= DragDropEffects.Copy;
					}
					else
					{
						drgevent.Effect= DragDropEffects.Move;
					}
				}
				else
				{
					drgevent.Effect = DragDropEffects.None;
				}
				return;
			}

			if (drgevent.Data.GetDataPresent(typeof(Wine)))
			{
				RackItem r = m_cellarRenderer.GetItemAt(p);
			
				if ((r!=null) && (r.IsEmpty))
				{
					if (CtrlHeld(drgevent) && ((drgevent.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy))
					{
						drgevent.Effect= DragDropEffects.Copy;
					}
					else
					{
						drgevent.Effect= DragDropEffects.Move;
					}
				}
				else
				{
					drgevent.Effect = DragDropEffects.None;
				}
				return;
			}
		}




		// Don't paint background
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}	
	
		// dragDrop
		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			Point p = this.PointToClient(new Point(drgevent.X,drgevent.Y));

			if (drgevent.Data.GetDataPresent(typeof(RackItem)))
			{
				RackItem r = m_cellarRenderer.GetItemAt(p);
			
				if ((r!=null) && (r.IsEmpty))
				{
					DragDropType t = DragDropType.Move;
				
					// Matches the cursor effect chosen in OnDragOver, so the reported type agrees
					// with what the user saw.
					if (CtrlHeld(drgevent) && ((drgevent.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy))
					{
						t = DragDropType.Copy;
					}
					RackViewerEventArgs a = new RackViewerEventArgs((RackItem) drgevent.Data.GetData(typeof(RackItem)),r,t);
					OnRackItemDragDrop(a);
				}
				return;
			}

			if (drgevent.Data.GetDataPresent(typeof(Wine)))
			{
				RackItem r = m_cellarRenderer.GetItemAt(p);
			
				if ((r!=null) && (r.IsEmpty))
				{
					// A dropped wine is always reported as Move, whatever effect was shown during
					// OnDragOver.
					DragDropType t = DragDropType.Move;
					RackViewerEventArgs a = new RackViewerEventArgs((Wine) drgevent.Data.GetData(typeof(Wine)),r,t);

					OnRackItemDragDrop(a);
				}
			}

		}
	}
}
