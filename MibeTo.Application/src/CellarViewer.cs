/*
 * Explorer pane that shows the active cellar's racks as thumbnails drawn by a background
 * ThumbRackWorkqueue. When InternalEndMibeTo fires, it fills the viewer control, queues every rack
 * and starts the engine. Each RackComplete pushes one finished thumbnail back to the control. Rack
 * edits, additions and deletions reported by the spy, legend saves and invalidation requests all
 * queue work again. Closing the cellar stops the engine and empties the control.
 */
using System;
using System.Windows.Forms;
using MibeTo.Framework;
using MibeTo.Framework.Core;
using MibeTo.Live.Framework;
using MibeTo.Application.Component;

namespace MibeTo.Application
{
	public class CellarViewer : DefaultExplorer
	{
		private RacksViewerExplorer m_viewerControl = null;
		private ThumbRackWorkqueue m_engine = null;
		/// <summary>
		/// Registered with the active cellar only while one is open; its Action says whether racks
		/// were added or deleted.
		/// </summary>
		private DefaultSpy m_rackSpy = new DefaultSpy(ObjectType.Rack);
		
		internal CellarViewer(IApplication application) : base(application.GetResourceString("EXP_VIEWER"))
		{
			SetApplication(application);
			m_viewerControl = new RacksViewerExplorer(application);
			m_viewerControl.Dock = DockStyle.Fill;

			SetValues("MibeTo Apercu","Paul Martin","Volet MibeTo Apercu");
			SetControl(m_viewerControl);
			m_viewerControl.CreateControl();

			m_viewerControl.RequestInvalidate += new EventHandler(m_viewerControl_RequestInvalidate);

			m_engine = new ThumbRackWorkqueue();
			m_engine.RackComplete += new EventHandler(m_engine_RackComplete);

			((OCApplication)application).InternalEndMibeTo+=new EventHandler(Application_MibeTo);
			application.CloseCellar += new EventHandler(Application_CloseCellar);
			m_rackSpy.Change += new EventHandler(m_rackSpy_Change);
		}

		public override void UnInitialize()
		{
			base.UnInitialize ();
			m_engine.Stop();
		}

		private void Application_MibeTo(object sender, EventArgs e)
		{
			// With no open cellar, nothing is registered, queued or started.
			if (Application.ActiveCellar == null) return;

			Application.Legends.Save += new EventHandler(Legends_Save);
			Application.ActiveCellar.RegisterSpy(m_rackSpy);
			m_engine.SetRenderer(((IApplication2)Application).CreateCellarRenderer());
        
			m_viewerControl.BeginUpdate();
			ObjectCollection racks = Application.ActiveCellar.GetCollection(ObjectType.Rack);
			if (racks != null)
			{
                racks.Sort(new RackComparer());
				for (int i = 0; i < racks.Count; i++)
				{
					m_viewerControl.Add((Rack)racks[i]);
					m_engine.Add((Rack)racks[i]);
					((Rack)racks[i]).Change +=new EventHandler(CellarViewer_Change);
				}
			}
			m_viewerControl.ExitUpdate();

			// Legends reach the engine only after all racks are queued, just before Start.
			m_engine.SetLegends(Application.Legends.Legends);
			m_engine.Start();
		}

		private void Application_CloseCellar(object sender, EventArgs e)
		{
			m_engine.Stop();
			// Lets pending UI messages run once the engine has stopped, before the spy and the
			// legend handler are removed.
			System.Windows.Forms.Application.DoEvents();
			Application.ActiveCellar.UnRegisterSpy(m_rackSpy);
			Application.Legends.Save -= new EventHandler(Legends_Save);

			m_viewerControl.ClearControls();
		}

		private void m_engine_RackComplete(object sender, EventArgs e)
		{
			// Current and Thumb are read from the engine at the moment it raises RackComplete.
			m_viewerControl.SetThumb(m_engine.Current,m_engine.Thumb);
		}


		private void m_viewerControl_RequestInvalidate(object sender, EventArgs e)
		{
			m_engine.AddWithPriority(m_viewerControl.SelectedThumbRackViewer.Rack);
		}


		/// <summary>
		/// Saving legends queues every rack of the cellar again at normal priority.
		/// </summary>
		private void Legends_Save(object sender, EventArgs e)
		{
			ObjectCollection racks = Application.ActiveCellar.GetCollection(ObjectType.Rack);
			if (racks != null)
			{
				for (int i = 0; i < racks.Count; i++)
				{
					m_engine.Add((Rack)racks[i]);
				}
			}
			racks = null;
		}

		private void m_rackSpy_Change(object sender, EventArgs e)
		{
			if (m_rackSpy.Action == MibeTo.Framework.Core.ActionType.Add)
			{
				ObjectCollection racks = Application.ActiveCellar.GetCollection(ObjectType.Rack);
				if (racks != null)
				{
					for (int i = 0; i < racks.Count; i++)
					{
						// Add is tried for every rack in the collection, and only racks for which
						// it returns false are queued and given a Change handler.
						if (!m_viewerControl.Add((Rack)racks[i]))
						{
							m_engine.Add((Rack)racks[i]);
							((Rack)racks[i]).Change +=new EventHandler(CellarViewer_Change);
						}
					}
				}
				racks = null;
			}
			else if (m_rackSpy.Action == MibeTo.Framework.Core.ActionType.Delete)
			{
				ObjectCollection racks = Application.ActiveCellar.GetCollection(ObjectType.Rack);
				if (racks != null)
				{
					// FindAndDelete receives the collection as it is after the deletion and
					// returns a rack. That rack is removed from the engine before the controls are
					// reordered.
					Rack rack = m_viewerControl.FindAndDelete(racks);
					m_engine.Remove(rack);
					m_viewerControl.ReorderControls();
				}
			}
		}
  
		private void CellarViewer_Change(object sender, EventArgs e)
		{
			// Any edited rack is queued again with priority.
			m_engine.AddWithPriority((Rack)sender);
		}
	}
}
