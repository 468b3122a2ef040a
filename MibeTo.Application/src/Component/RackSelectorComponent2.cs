/*
 * Shows a rack for selection like the grid selector, but leaves drawing and hit-testing to an
 * ICellarRenderer and caches the drawn image in m_buffer. A change of data, size or queue state
 * drops the buffer and invalidates, and the next OnPaint redraws it once through the renderer.
 * Clicks ask the renderer which RackItem lies under the point. SetDataSource and each click on an
 * item raise Changed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using MibeTo.Framework.Core;

namespace MibeTo.Application.Component
{
	public sealed class RackSelectorComponent2 : Control
	{
		Rack m_rack = null;
		Wine m_wine = null;
		/// <summary>
		/// Backing delegate for Changed; subscription changes are made under a lock on this
		/// instance.
		/// </summary>
		EventHandler onChange;

		ICellarRenderer m_cellarRenderer = null;
		Bitmap m_buffer = null;

		internal RackSelectorComponent2(ICellarRenderer renderer)
		{	
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.StandardDoubleClick, true);
			SetStyle(ControlStyles.Opaque, true);
			UpdateStyles();

			if(renderer == null)
				throw new ArgumentNullException("renderer");
			m_cellarRenderer = renderer;
		}

		public event EventHandler Changed
		{
			add
			{
				lock(this)
				{
					onChange+=value;
				}
			}
			remove
			{
				lock(this)
				{
					onChange-=value;
				}
			}
		}

		private void OnChanged()
		{
			if(onChange!=null)
				onChange(this,EventArgs.Empty);
		}

		/// <summary>
		/// Releases the buffer bitmap without invalidating, since the control is being finalized.
		/// </summary>
		~RackSelectorComponent2()
		{
			Clear(true);
		}

		public void SetDataSource(Rack rack, Wine wine)
		{
			m_rack = rack;
			m_wine = wine;
			Clear(false);
			OnChanged();
		}


		/// <summary>
		/// With disposing true, only the bitmap is freed; with false, a repaint that rebuilds it is
		/// also scheduled.
		/// </summary>
		private void Clear(bool disposing)
		{
			if(m_buffer!=null)
			{
				m_buffer.Dispose();
				m_buffer = null;
			}
			if(!disposing)
				base.Invalidate();
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			
		}

		protected override void OnPaint(PaintEventArgs e)
		{	
			// The buffer is sized to the control when built; Clear on resize forces a rebuild at
			// the new size.
			if(m_buffer==null)
			{
				m_buffer = new Bitmap(Width,Height);
				Graphics g = Graphics.FromImage(m_buffer);
				g.SmoothingMode = SmoothingMode.AntiAlias;
				g.Clear(BackColor);
				m_cellarRenderer.Draw(g,new Rectangle(0,0,Width,Height),m_rack,m_wine,null, RendererMode.Select);
				g.Dispose();
			}
			e.Graphics.DrawImageUnscaled(m_buffer,0,0);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if((e.Button & MouseButtons.Left)==MouseButtons.Left)
			{
				HandleClick(e.X,e.Y);
			}
			base.OnMouseDown (e);
		}

		private void HandleClick(int x, int y)
		{
			// The renderer returns null when the point is on no item, and then nothing changes.
			RackItem item = m_cellarRenderer.GetItemAt(new Point(x,y));
			if(item!=null)
			{


				// An empty slot in None or Remove becomes Add, and Add becomes Remove; a slot
				// holding this wine goes from Add or None to Remove and from Remove to Add.
				if(item.IsEmpty)
				{
					WorkqueueItemType wit = m_wine.RackItemWorkqueue.GetAt(item);
					// quick set is also for "remove from the queue" 
					if(wit == WorkqueueItemType.None || wit==WorkqueueItemType.Remove)
						m_wine.RackItemWorkqueue.Set(WorkqueueItemType.Add,item);
					// remove from the queue and add as "remove" item
					else if(wit == WorkqueueItemType.Add)
						m_wine.RackItemWorkqueue.Set(WorkqueueItemType.Remove, item);

				}
				else 
				{
					if(item.Wine==m_wine)
					{
						WorkqueueItemType wit = m_wine.RackItemWorkqueue.GetAt(item);
						if(wit == WorkqueueItemType.Add || wit == WorkqueueItemType.None)
							m_wine.RackItemWorkqueue.Set(WorkqueueItemType.Remove,item);
						else if(wit == WorkqueueItemType.Remove)
							m_wine.RackItemWorkqueue.Set(WorkqueueItemType.Add, item);
					}
				}

				// Redraws and notifies even when the item belongs to another wine and the queue
				// was not touched.
				Clear(false);
				OnChanged();
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			if(m_rack!=null)
			{
				Clear(false);
			}
		}

		internal void ForceToRefresh()
		{
			Clear(false);			
		}
	}
}
