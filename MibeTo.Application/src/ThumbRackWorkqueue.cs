using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;

using MibeTo.Application.Component;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	/// <summary>
	/// Draws the thumbnails of the cellar pane on a background thread, one rack at a time in
	/// queue order. After each one it sets Current and Thumb and raises RackComplete on that
	/// thread; the handler hands them to the pane, which marshals to the window's thread.
	/// </summary>
	public class ThumbRackWorkqueue
	{
		public event EventHandler RackComplete;

		#region variables
		private object m_lock = new object();
		private ArrayList m_queue = new ArrayList();
		private ICellarRenderer m_renderer = null;
		private LegendCollection m_legends = null;
		private bool m_running = false;
		/// <summary>
		/// Raised by each Stop: a worker of an older generation ends at its next step, so Stop
		/// never waits for it and a new Start may begin at once.
		/// </summary>
		private int m_generation = 0;
		private Rack m_current = null;
		private Bitmap m_thumb = null;
		#endregion

		public ThumbRackWorkqueue()
		{
		}

		/// <summary>
		/// The queue draws with its own renderer, not one shared with a window.
		/// </summary>
		public void SetRenderer(ICellarRenderer renderer)
		{
			lock(m_lock)
			{
				m_renderer = renderer;
				Monitor.PulseAll(m_lock);
			}
		}

		public void SetLegends(LegendCollection legends)
		{
			lock(m_lock)
			{
				m_legends = legends;
			}
		}

		/// <summary>
		/// Queued at the end, unless already waiting.
		/// </summary>
		public void Add(Rack rack)
		{
			lock(m_lock)
			{
				if(rack != null && !m_queue.Contains(rack))
				{
					m_queue.Add(rack);
					Monitor.PulseAll(m_lock);
				}
			}
		}

		/// <summary>
		/// Queued first, ahead of the racks already waiting.
		/// </summary>
		public void AddWithPriority(Rack rack)
		{
			lock(m_lock)
			{
				if(rack != null)
				{
					m_queue.Remove(rack);
					m_queue.Insert(0, rack);
					Monitor.PulseAll(m_lock);
				}
			}
		}

		public void Remove(Rack rack)
		{
			lock(m_lock)
			{
				m_queue.Remove(rack);
			}
		}

		public void Start()
		{
			lock(m_lock)
			{
				if(m_running)
				{
					return;
				}
				m_running = true;
				Worker worker = new Worker(this, m_generation);
				Thread thread = new Thread(new ThreadStart(worker.Run));
				thread.IsBackground = true;
				thread.Name = "ThumbRackWorkqueue";
				thread.Start();
			}
		}

		/// <summary>
		/// Empties the queue; a thumbnail being drawn is dropped.
		/// </summary>
		public void Stop()
		{
			lock(m_lock)
			{
				m_running = false;
				m_generation++;
				m_queue.Clear();
				Monitor.PulseAll(m_lock);
			}
		}

		/// <summary>
		/// The rack of the last thumbnail drawn.
		/// </summary>
		public Rack Current
		{
			get { return m_current; }
		}

		/// <summary>
		/// The last thumbnail drawn; it belongs to whoever takes it.
		/// </summary>
		public Bitmap Thumb
		{
			get { return m_thumb; }
		}

		/// <summary>
		/// Waits for a rack and a renderer, and takes the next rack; null once Stop ended this
		/// generation.
		/// </summary>
		private Rack Next(int generation, out ICellarRenderer renderer, out LegendCollection legends)
		{
			lock(m_lock)
			{
				while(generation == m_generation && (m_queue.Count == 0 || m_renderer == null))
				{
					Monitor.Wait(m_lock);
				}
				renderer = m_renderer;
				legends = m_legends;
				if(generation != m_generation)
				{
					return null;
				}
				Rack rack = (Rack)m_queue[0];
				m_queue.RemoveAt(0);
				return rack;
			}
		}

		private bool IsCurrent(int generation)
		{
			lock(m_lock)
			{
				return generation == m_generation;
			}
		}

		private void OnRackComplete(Rack rack, Bitmap thumb)
		{
			m_current = rack;
			m_thumb = thumb;
			if(RackComplete != null)
			{
				RackComplete(this, EventArgs.Empty);
			}
		}

		private static Bitmap Draw(ICellarRenderer renderer, Rack rack, LegendCollection legends)
		{
			Bitmap thumb = new Bitmap(ThumbRackViewer.ThumbSize.Width, ThumbRackViewer.ThumbSize.Height);
			using(Graphics g = Graphics.FromImage(thumb))
			{
				g.SmoothingMode = SmoothingMode.AntiAlias;
				g.Clear(Color.Transparent);
				renderer.Draw(g, new Rectangle(Point.Empty, ThumbRackViewer.ThumbSize), rack, null, legends, RendererMode.Normal);
			}
			return thumb;
		}

		/// <summary>
		/// One background thread, for the generation it was started in. A rack that cannot be
		/// drawn (deleted meanwhile, say) or a pane that cannot take the thumbnail is written to
		/// the event log and the queue goes on.
		/// </summary>
		private sealed class Worker
		{
			private ThumbRackWorkqueue m_owner;
			private int m_generation;

			internal Worker(ThumbRackWorkqueue owner, int generation)
			{
				m_owner = owner;
				m_generation = generation;
			}

			internal void Run()
			{
				ICellarRenderer renderer;
				LegendCollection legends;
				Rack rack;
				while((rack = m_owner.Next(m_generation, out renderer, out legends)) != null)
				{
					try
					{
						Bitmap thumb = Draw(renderer, rack, legends);
						if(!m_owner.IsCurrent(m_generation))
						{
							thumb.Dispose();
							return;
						}
						m_owner.OnRackComplete(rack, thumb);
					}
					catch(Exception ex)
					{
						MibeTo.Application.EventLog.Write(ex);
					}
				}
			}
		}
	}
}
