/*
 * Keeps the pending add and remove operations on one wine's rack items, so placements can be
 * edited before they are committed. Set records an operation and cancels the opposite pending one
 * for the same item, which keeps at most one entry per rack item. GetCount, GetAt and
 * GetUnpresents combine the wine's current RackItems with the pending list to show the state after
 * committing. Apply saves each pending item, updates the wine's RackItems, notifies the wine and
 * the affected racks, then empties the queue. Assert drops entries whose item was deleted in the
 * meantime.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MibeTo.Framework.Core
{
    public sealed class RackItemWorkqueue
    {
        private Wine m_wine = null;
        /// <summary>
        /// Entries of type RackItemWorkqueueItem in insertion order. Only Set adds to it, and it
        /// adds at most one entry per rack item.
        /// </summary>
        private ArrayList m_list = new ArrayList();

        internal RackItemWorkqueue(Wine wine)
        {
            m_wine = wine;
        }

        /// <summary>
        /// Ignores None and an exact duplicate, and returns without raising a change. Example:
        /// Set(Add, x) then Set(Remove, x) deletes the Add entry and queues a Remove, so x ends up
        /// with a single Remove entry.
        /// </summary>
        public void Set(WorkqueueItemType type, RackItem target)
        {
            if (type == WorkqueueItemType.None) return;

            if (Get(type, target) != null) return;

            if (type == WorkqueueItemType.Add)
            {
                Remove(WorkqueueItemType.Remove, target);
                m_list.Add(new RackItemWorkqueueItem(target, type));
            }
            else if (type == WorkqueueItemType.Remove)
            {
                Remove(WorkqueueItemType.Add, target);
                m_list.Add(new RackItemWorkqueueItem(target, type));
            }
            m_wine.FirePropertyChange("RackItemWorkqueue");
        }

        /// <summary>
        /// Removes only the first entry matching both type and target, and does nothing when none
        /// matches. Since each item has at most one entry, there is never a second match.
        /// </summary>
        public void Remove(WorkqueueItemType type, RackItem target)
        {
            for (int i = 0; i < m_list.Count; i++)
            {
                RackItemWorkqueueItem item = (RackItemWorkqueueItem)m_list[i];

                if (item.ItemType == type && item.Item == target)
                {
                    m_list.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Linear search that returns null when no entry has this exact type and target.
        /// </summary>
        public RackItemWorkqueueItem Get(WorkqueueItemType type, RackItem target)
        {
            for (int i = 0; i < m_list.Count; i++)
            {
                RackItemWorkqueueItem item = (RackItemWorkqueueItem)m_list[i];

                if (item.ItemType == type && item.Item == target)
                {
                    return item;
                }
            }
            return null;
        }

        public RackItemWorkqueueItem this[int index]
        {
            get { return (RackItemWorkqueueItem)m_list[index]; }
        }

        public int Count
        {
            get { return m_list.Count; }
        }


        /// <summary>
        /// Gathers the matches first and removes them afterwards, because removing inside the
        /// indexed loop would shift later entries down and skip the entry after each removal.
        /// </summary>
        public void Assert()
        {
            // creer une liste temporaire des items a retirer
            ArrayList toRemove = new ArrayList();

            for (int i = 0; i < m_list.Count; i++)
            {
                RackItemWorkqueueItem item = (RackItemWorkqueueItem)m_list[i];

                // Entries whose rack item is in Delete state are purged so that GetCount and the
                // other queries no longer include them.
                if (item.Item.State == ObjectState.Delete)
                {
                    toRemove.Add(item);
                }
            }

            while (toRemove.Count > 0)
            {
                Remove((RackItemWorkqueueItem)toRemove[0]);
                toRemove.RemoveAt(0);
            }
            toRemove.Clear();
        }

        /// <summary>
        /// Matches by reference to the entry object, unlike the public Remove, which matches by
        /// type and target.
        /// </summary>
        private void Remove(RackItemWorkqueueItem target)
        {
            for (int i = 0; i < m_list.Count; i++)
            {
                RackItemWorkqueueItem item = (RackItemWorkqueueItem)m_list[i];

                if (item == target)
                {
                    m_list.RemoveAt(i);
                    return;
                }
            }
        }

        public void Apply()
        {
            for (int i = 0; i < m_list.Count; i++)
            {
                RackItemWorkqueueItem item = (RackItemWorkqueueItem)m_list[i];

                // Deleted rack items are skipped here but still leave the queue through Clear at
                // the end.
                if (item.Item.State == ObjectState.Delete) continue;

                if (item.ItemType == WorkqueueItemType.Add)
                {
                    // The item is attached to the wine before Save, so the saved state carries the
                    // link. The Contains check avoids a duplicate when the item is already in
                    // RackItems.
                    item.Item.Wine = m_wine;
                    item.Item.Save();
                    if (!m_wine.RackItems.Contains(item.Item))
                    {
                        m_wine.RackItems.Add(item.Item);
                    }
                }
                else if (item.ItemType == WorkqueueItemType.Remove)
                {
                    // Detaches the item and saves it before taking it out of the wine's
                    // collection.
                    item.Item.Wine = null;
                    item.Item.Save();
                    m_wine.RackItems.Remove(item.Item);
                }
            }

            // validation du vin.
            m_wine.FirePropertyChange("RackItems");
            
            // The racks must be gathered before Clear, because GetRacks derives them from the
            // pending entries that Clear discards. This includes racks of skipped deleted items.
            ObjectCollection racks = GetRacks();
            for (int i = 0; i < racks.Count; i++)
            {
                ((Rack)racks[i]).FireChange();
            }
            racks = null;
            
            Clear();
        }

        public int ItemAdded
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Projects how many rack items the wine would hold after Apply, for one rack or, with a
        /// null rack, in total. It returns -1 when there is no wine. Example: a rack holds 5 items,
        /// with a pending Remove for one of them and a pending Add for a new item, giving 5 - 1 + 1
        /// = 5.
        /// </summary>
        public int GetCount(Rack rack)
        {
            if (m_wine == null)
                return -1;

            RackItemCollection m_items = m_wine.RackItems;
            int m_count = m_items.Count;

            if (!(rack == null))
            {
                m_count = 0;

                for (int i = 0; i < m_items.Count; i++)
                {
                    if (m_items[i].Parent == rack)
                    {
                        m_count++;
                    }
                }
            }

            for (int i = 0; i < m_list.Count; i++)
            {
                RackItemWorkqueueItem item = (RackItemWorkqueueItem)m_list[i];

                // A Remove counts only for an item already in RackItems, and an Add only for one
                // not yet in it, so redundant operations leave the count unchanged.
                if (rack == null || item.Item.Parent == rack)
                {
                    if (m_items.Contains(item.Item))
                    {
                        if (item.ItemType == WorkqueueItemType.Remove)
                        {
                            m_count--;
                        }
                    }
                    else
                    {
                        if (item.ItemType == WorkqueueItemType.Add)
                        {
                            m_count++;
                        }
                    }
                }
            }
            return m_count;
        }

        public int ItemRemoved
        {
            get
            {
                return 0;
            }
        }

        public Wine Wine
        {
            get
            {
                return m_wine;
            }
        }

        public void Clear()
        {
            m_list.Clear();
        }

        /// <summary>
        /// Returns each distinct parent rack of the pending items once, in order of first
        /// appearance.
        /// </summary>
        public ObjectCollection GetRacks()
        {
            ObjectCollection result = new ObjectCollection((ushort)ObjectType.Rack);

            for (int i = 0; i < m_list.Count; i++)
            {
                RackItemWorkqueueItem item = (RackItemWorkqueueItem)m_list[i];

                if (!result.Contains(item.Item.Parent))
                {
                    result.Add(item.Item.Parent);
                }
            }
            return result;
        }

        /// <summary>
        /// Lists pending additions to this rack whose items are not yet in the wine's RackItems,
        /// which are the items that will appear there after Apply.
        /// </summary>
        public ObjectCollection GetAt(Rack rack)
        {
            ObjectCollection items = new ObjectCollection((ushort)ObjectType.RackItem);

            for (int i = 0; i < m_list.Count; i++)
            {
                RackItemWorkqueueItem item = (RackItemWorkqueueItem)m_list[i];
                if (item.Item.Parent == rack && item.ItemType == WorkqueueItemType.Add && !m_wine.RackItems.Contains(item.Item))
                {
                    items.Add(item.Item);
                }
            }
            return items;
        }

        /// <summary>
        /// Returns the pending operation for the item, or None. The first match is the only one,
        /// because each item has at most one entry.
        /// </summary>
        public WorkqueueItemType GetAt(RackItem item)
        {
            for (int i = 0; i < m_list.Count; i++)
            {
                RackItemWorkqueueItem workitem = (RackItemWorkqueueItem)m_list[i];

                if (workitem.Item == item)
                {
                    return workitem.ItemType;
                }
            }
            return WorkqueueItemType.None;
        }


        /// <summary>
        /// Uses the same filter as GetAt(Rack), but counts the items instead of collecting them.
        /// </summary>
        public int GetUnpresents(Rack rack)
        {
            int result = 0;

            for (int i = 0; i < m_list.Count; i++)
            {
                RackItemWorkqueueItem item = (RackItemWorkqueueItem)m_list[i];
                if (item.Item.Parent == rack && item.ItemType == WorkqueueItemType.Add && !m_wine.RackItems.Contains(item.Item))
                {
                    result++;
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Immutable pair of a rack item and the operation queued for it.
    /// </summary>
    public sealed class RackItemWorkqueueItem
    {
        private WorkqueueItemType m_type = WorkqueueItemType.Add;
        private RackItem m_item = null;

        internal RackItemWorkqueueItem(RackItem item, WorkqueueItemType type)
        {
            m_item = item;
            m_type = type;
        }

        public WorkqueueItemType ItemType
        {
            get { return m_type; }
        }

        public RackItem Item
        {
            get { return m_item; }
        }


    }
}
