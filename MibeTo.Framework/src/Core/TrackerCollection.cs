/*
 * Keeps a list of the cellar's trackers and relays their events. At construction it copies every
 * tracker from the cellar, computes each indicator and subscribes to its EnabledChanged and
 * ActivityChange, which it re-raises with a TrackerEventArgs naming the tracker. A spy registered
 * with the cellar reports tracker additions, removals and updates, and EnsureList adjusts the list
 * and raises ListChanged. Dispose removes the subscriptions and unregisters the spy.
 */
using System;
using System.Collections;

namespace MibeTo.Framework.Core
{
    public class TrackerCollection
    {
        public event EventHandler ListChanged;

        private ArrayList m_trackers = new ArrayList();
        private Cellar m_cellar = null;
        /// <summary>
        /// Spy for Tracker objects. Its Action tells EnsureList which kind of change occurred.
        /// </summary>
        private DefaultSpy m_trackerSpy = new DefaultSpy(ObjectType.Tracker);

        public TrackerCollection(Cellar cellar)
        {
            if (cellar == null)
                throw new ArgumentNullException("cellar");
            m_cellar = cellar;

            CreateList();
            RegisterSpy();
        }

        public void Dispose()
        {
            for (int i = 0; i < m_trackers.Count; i++)
            {
                RemoveTrackerListener( (Tracker) m_trackers[i] );
            }
            m_trackers.Clear();
            m_cellar.UnRegisterSpy(m_trackerSpy);
        }

        private void CreateList()
        {
            ObjectCollection colTracker = m_cellar.GetCollection(ObjectType.Tracker);
            for (int i = 0; i < colTracker.Count; i++)
            {
                Tracker tracker = (Tracker)colTracker[i];
                
                m_trackers.Add(tracker);
                // The indicator is computed before subscribing, so this initial computation is not
                // relayed through the collection's events.
                tracker.Track();
                AddTrackerListener(tracker);
            }
        }

        public Cellar Cellar
        {
            get { return m_cellar; }
        }

        public int Count
        {
            get { return m_trackers.Count; }
        }

        /// <summary>
        /// retourne le nombre de tracker qui ont un certain etat.
        /// </summary>
        /// <param name="indicator"></param>
        /// <returns></returns>
        public int GetTrackersCount(IndicatorType indicator)
        {
            int result = 0;
            for (int i = 0; i < m_trackers.Count; i++)
            {
                Tracker tracker = (Tracker)m_trackers[i];
                // Trackers with no wine, or with a wine in Delete state, are not counted, whatever
                // their indicator. GetTrackers uses the same filter.
                if (tracker.Indicator == indicator && tracker.Wine != null && tracker.Wine.State != ObjectState.Delete) result++;
            }
            return result;
        }

        /// <summary>
        /// retourne les tracker qui on le meme etat.
        /// </summary>
        /// <param name="indicator"></param>
        /// <returns></returns>
        public ArrayList GetTrackers(IndicatorType indicator)
        {
            ArrayList list = new ArrayList();
            for (int i = 0; i < m_trackers.Count; i++)
            {
                Tracker tracker = (Tracker)m_trackers[i];
                if (tracker.Indicator == indicator && tracker.Wine != null && tracker.Wine.State != ObjectState.Delete)
                    list.Add(tracker);
            }
            return list;
        }


        #region listener

        private void RegisterSpy()
        {
            m_trackerSpy.Change+=new EventHandler(m_trackerSpy_Change);
            m_cellar.RegisterSpy(m_trackerSpy);
        }

        void m_trackerSpy_Change(object sender, EventArgs e)
        {
            EnsureList();
        }

        private void EnsureList()
        {
            if (m_trackerSpy.Action == ActionType.Add)
            {
                ObjectCollection tracker = m_cellar.GetCollection(ObjectType.Tracker);
                // The added tracker is taken to be the last one of the cellar collection, so new
                // trackers must be appended there.
                m_trackers.Add(tracker[tracker.Count - 1]);
                AddTrackerListener((Tracker)m_trackers[m_trackers.Count - 1]);
                FireListChanged();
            }
            else if (m_trackerSpy.Action == ActionType.Remove)
            {
                // Only the first tracker found in Delete state is removed per notification.
                // ListChanged is raised even when none is found.
                for (int i = 0; i < m_trackers.Count; i++)
                {
                    Tracker tracker = (Tracker)m_trackers[i];
                    if (tracker.State == ObjectState.Delete)
                    {
                        RemoveTrackerListener(tracker);
                        m_trackers.RemoveAt(i);
                        break;
                    }
                }

                FireListChanged();
            }
            else if (m_trackerSpy.Action == ActionType.Update)
            {
                // Updates leave the list as it is and only raise ListChanged.
                FireListChanged();
            }
        }

        private void FireListChanged()
        {
            if (ListChanged != null)
                ListChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Each tracker is subscribed once, when it enters the list. RemoveTrackerListener must be
        /// called when it leaves, as Dispose and EnsureList do.
        /// </summary>
        private void AddTrackerListener(Tracker tracker)
        {
            tracker.EnabledChanged += new EventHandler(tracker_EnabledChanged);
            tracker.ActivityChange += new EventHandler(tracker_ActivityChange);
        }

        private void RemoveTrackerListener(Tracker tracker)
        {
            tracker.EnabledChanged -= new EventHandler(tracker_EnabledChanged);
            tracker.ActivityChange -= new EventHandler(tracker_ActivityChange);
        }

        public event TrackerEventHandler EnabledChanged;
        
        private void FireEnabledChanged(Tracker tracker)
        {
            if (EnabledChanged != null)
            {
                TrackerEventArgs e = new TrackerEventArgs(tracker);
                EnabledChanged(this, e);
            }
        }
        
        
        public event TrackerEventHandler ActivityChange;

        private void FireActivityChange(Tracker tracker)
        {
            if (ActivityChange != null)
            {
                TrackerEventArgs e = new TrackerEventArgs(tracker);
                ActivityChange(this, e);
            }
        }

        void tracker_EnabledChanged(object sender, System.EventArgs e)
        {
            // The sender is the subscribed Tracker that raised the event, so the cast holds.
            FireEnabledChanged((Tracker)sender);
        }

        void tracker_ActivityChange(object sender, System.EventArgs e)
        {
            FireActivityChange((Tracker)sender);
        }

        #endregion

    }
}
