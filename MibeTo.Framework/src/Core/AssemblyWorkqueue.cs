/*
 * Collects pending add and remove operations on one wine's assemblies and applies them together.
 * Set keeps at most one entry per assembly: a repeated request is ignored and an opposite one
 * replaces the earlier entry, so adding after removing leaves only the add. Apply walks the
 * entries in order, relinks or deletes each assembly, updates the wine's Assemblies list, sorts it
 * with AssemblyComparer and empties the queue. Each Set that records an entry, and each Apply,
 * raises the wine's "AssemblyWorkqueue" property change.
 */
using System;
using System.Collections;

namespace MibeTo.Framework.Core
{
   /// <summary>
   /// Summary description for AssemblyWorkqueue.
   /// </summary>
   public sealed class AssemblyWorkqueue
   {
        #region Variables & Constructeurs

        ArrayList m_list = new ArrayList();
        Wine m_wine = null;
        #endregion
        #region Constructeur
        internal AssemblyWorkqueue(Wine wine) 
        {
            m_wine = wine;
        }
        #endregion
        #region Fonctions
        public void Apply()
        {
            for( int ix=0; ix < m_list.Count; ++ix )
            {
                AssemblyWorkqueueItem item = (AssemblyWorkqueueItem)m_list[ix];
                if( item.ItemType == WorkqueueItemType.Add )
                {
                    // Setting Wine marks the assembly updated, so the Save below has a state to
                    // persist; the Contains check keeps the list free of duplicates.
                    item.Item.Wine = this.m_wine;
                    item.Item.Save();//just set State
                    if( !m_wine.Assemblies.Contains( item.Item ) )
                    {
                        m_wine.Assemblies.Add( item.Item );
                    }
                }
                else if( item.ItemType == WorkqueueItemType.Remove )
                {
                    // Unlinking comes first because the Wine setter marks the assembly updated,
                    // and SendToDeleteQueue then overwrites that with the delete state before
                    // Save, unless the object is New, which SetState never leaves.
                    item.Item.Wine = null;
                    item.Item.SendToDeleteQueue();
                    item.Item.Save();//just set State
                    if( m_wine.Assemblies.Contains( item.Item ) )
                    {
                        m_wine.Assemblies.Remove( item.Item );
                    }
                }
            }
            // Sorting once after all entries orders the list by percent descending, then variety
            // name, whatever order the operations were queued in.
            m_wine.Assemblies.Sort( new AssemblyComparer() );
            m_wine.FirePropertyChange( "AssemblyWorkqueue" );
            // Emptying the queue keeps the same operations from being applied a second time.
            Clear();
        }


        /// <summary>
        /// An index outside 0..Count-1 throws ArgumentOutOfRangeException from the underlying
        /// ArrayList.
        /// </summary>
        public AssemblyWorkqueueItem this[int index]
        {
            get
            {
                return (AssemblyWorkqueueItem)m_list[index];
            }
        }

        public void Set( WorkqueueItemType type, Assembly target )
        {
            // None is never queued.
            if( type == WorkqueueItemType.None )
            {
                return;
            }

            if( Get( type, target ) != null )
            {
                return;
            }

            // Dropping the opposite entry before appending keeps one entry per assembly: Remove
            // then Add leaves only an Add, at the end of the list.
            if( type == WorkqueueItemType.Add )
            {
                Remove( WorkqueueItemType.Remove, target );
                m_list.Add( new AssemblyWorkqueueItem( target, type ) );
            }
            else if( type == WorkqueueItemType.Remove )
            {
                Remove( WorkqueueItemType.Add, target );
				m_list.Add(new AssemblyWorkqueueItem(target,type));
            }

            m_wine.FirePropertyChange( "AssemblyWorkqueue" );
        }

        /// <summary>
        /// Removes only the first matching entry; Set never stores two for the same type and
        /// assembly.
        /// </summary>
        public void Remove( WorkqueueItemType type, Assembly target )
        {
            for( int ix=0; ix < m_list.Count; ++ix )
            {
                AssemblyWorkqueueItem item = (AssemblyWorkqueueItem)m_list[ix];
                if( item.ItemType == type && item.Item == target )
                {
                    m_list.RemoveAt( ix );
                    return;
                }
            }
        }
        /// <summary>
        /// Returns the operation queued for the assembly, or None; entries match by reference, not
        /// by uid.
        /// </summary>
        public WorkqueueItemType GetType( Assembly target )
        {
            for( int ix=0; ix < m_list.Count; ++ix )
            {
                AssemblyWorkqueueItem item = (AssemblyWorkqueueItem)m_list[ix];
                if( item.Item == target  )
                {
                    return item.ItemType;
                }
            }
            return WorkqueueItemType.None;        
        }
        public AssemblyWorkqueueItem Get( WorkqueueItemType type, Assembly target )
        {
            for( int ix=0; ix < m_list.Count; ++ix )
            {
                AssemblyWorkqueueItem item = (AssemblyWorkqueueItem)m_list[ix];
                if( item.ItemType == type && item.Item == target )
                {
                    return item;
                }
            }
            return null;
        }

        public void Clear()
        {
            m_list.Clear();
        }
            ///////////////////////////////////
            // Properties
            ///////////////////////////////////

        public int Count
        {
            get
            {
                return m_list.Count;
            }
        }
        /// <summary>
        /// Counts by a linear scan on each read, as ItemRemoved does.
        /// </summary>
        public int ItemAdded
        {
            get
            {
                int count = 0;
                for( int ix=0; ix < m_list.Count; ++ix )
                {
                    AssemblyWorkqueueItem item = (AssemblyWorkqueueItem)m_list[ix];
                    if( item.ItemType == WorkqueueItemType.Add )
                    {
                        count++;
                    }
                }
                return count;
            }
        }
        public int ItemRemoved
        {
            get
            {
                int count = 0;
                for( int ix=0; ix < m_list.Count; ++ix )
                {
                    AssemblyWorkqueueItem item = (AssemblyWorkqueueItem)m_list[ix];
                    if( item.ItemType == WorkqueueItemType.Remove )
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        public Wine Wine
        {
            get
            {
                return m_wine;
            }
        }

        #endregion
    }
}
