/*
 * Describes a wine being added to or removed from a rack slot: the wine, the target RackItem, and
 * the action code.
 */
using System;

namespace MibeTo.Framework.Core
{
    public class WineLocationChangeEventArgs
    {
        /// <summary>
        /// Action codes for the action byte. The constructor stores any byte as given, without
        /// checking it against these values.
        /// </summary>
        public const byte ACTION_REMOVE = 0;
        public const byte ACTION_ADD = 1;

        private Wine m_wine;
        private byte m_action = ACTION_REMOVE;
        private RackItem m_target;

        public WineLocationChangeEventArgs( Wine w, RackItem target, byte action )
        {
            m_wine = w;
            m_action = action;
            m_target = target;
        }

        public Wine Wine
        {
            get { return m_wine; }
        }
        public RackItem RackItem
        {
            get { return m_target; }
        }
        public byte Action
        {
            get { return m_action; }
        }
    }
}
