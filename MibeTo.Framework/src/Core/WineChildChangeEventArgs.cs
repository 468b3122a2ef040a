/*
 * Carries which kind of wine child changed, defaulting to ChildType.Note until the constructor
 * sets it.
 */
using System;

namespace MibeTo.Framework.Core
{
    public class WineChildChangeEventArgs
    {
        private ChildType m_child = ChildType.Note;
        public WineChildChangeEventArgs( ChildType child )
        {
            m_child = child;
        }
        public ChildType Type
        {
            get { return m_child; }
        }
    }
}
