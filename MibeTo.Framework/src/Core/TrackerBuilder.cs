/*
 * Creates or edits a Tracker and persists it. The first constructor makes a new tracker in New
 * state bound to a cellar, and the second wraps an existing tracker. Save and Delete set
 * controlByBuilder around the tracker's Save so that its Write accepts the call, then start or
 * stop listening to the wine.
 */
using System;
using MibeTo.Framework.Core;

namespace MibeTo.Framework.Core
{
    public class TrackerBuilder
    {
        private Tracker m_tracker = null;

        public TrackerBuilder(Cellar cellar)
        {
            if (cellar == null)
                throw new ArgumentNullException("cellar");

            m_tracker = new Tracker();
            m_tracker.SetCellar(cellar);
            m_tracker.SetState(ObjectState.New);
        }

        public TrackerBuilder(Tracker tracker)
        {
            if (tracker == null)
                throw new ArgumentNullException("tracker");

            m_tracker = tracker;
        }

        public Tracker Tracker
        {
            get { return m_tracker; }
        }

        public void SetType(TrackerType type)
        {
            m_tracker.SetTrackerType(type);
        }

        public void SetCompareValue(ushort value)
        {
            m_tracker.SetCompareValue(value);
        }

        public void SetEnabled(bool value)
        {
            m_tracker.SetEnabled(value);
        }

        public void SetWine(Wine w)
        {
            m_tracker.SetWine(w); 
        }

        public void Save()
        {
            m_tracker.controlByBuilder = true;
            m_tracker.Save();
            m_tracker.controlByBuilder = false;
            // Listening and Track come after the save, so the indicator reflects the saved
            // configuration.
            m_tracker.CreateListener();
            m_tracker.Track();
        }

        public void Delete()
        {
            // A tracker still in New state is left untouched.
            if (m_tracker.State != ObjectState.New)
            {
                m_tracker.SetState(ObjectState.Delete);
                m_tracker.controlByBuilder = true;
                m_tracker.Save();
                m_tracker.RemoveListener();
                m_tracker.controlByBuilder = false;
            }
        }

    }
}
