/*
 * Carries the tracker behind the EnabledChanged and ActivityChange events that TrackerCollection
 * relays.
 */
namespace MibeTo.Framework.Core
{
    public class TrackerEventArgs
    {
        private Tracker m_tracker = null;

        public TrackerEventArgs(Tracker tracker)
        {
            m_tracker = tracker;
        }

        public Tracker Tracker
        {
            get { return m_tracker; }
        }
    }
}
