/*
 * Keeps CheckedItem objects in an untyped ArrayList and casts them back to CheckedItem on every
 * read through the indexer. The CheckedItems property walks the list in order and copies each item
 * whose Checked flag is true into a fresh collection. The items themselves are shared between the
 * two collections.
 */
using System;
using System.Collections;

namespace MibeTo.Application
{
    /// <summary>
    /// A list of CheckedItem objects.
    /// </summary>
    public class CheckedItemCollection
    {
        private ArrayList m_list = new ArrayList();

        /// <summary>
        /// ctor
        /// </summary>
        public CheckedItemCollection()
        {
        }

        /// <summary>
        /// Get the CheckedItem at the index
        /// </summary>
        public CheckedItem this[int index]
        { 
            get 
                { 
                    // Checks the range here so that a bad index throws ArgumentOutOfRangeException
                    // naming "index" before it can reach the ArrayList.
                    if( index > -1 && index < m_list.Count)
                    {
                        return (CheckedItem)m_list[index];
                    }
                    else
                    {
                        throw new ArgumentOutOfRangeException ("index");
                    }
                }
        }

        public int Count
        {
            get
            {
                return m_list.Count;
            }
        }

        public void Add( CheckedItem item )
        {
            m_list.Add( item );
        }

        public void Remove( CheckedItem item )
        {
            // ArrayList.Remove drops only the first entry equal to item and does nothing if there
            // is none.
            m_list.Remove( item );
        }

        public void Clear()
        {
            m_list.Clear();
        }

        /// <summary>
        /// Each read builds a new collection, so adding to or clearing the result never changes
        /// this one.
        /// </summary>
        public CheckedItemCollection CheckedItems
        {
            get
            {
                CheckedItemCollection result = new CheckedItemCollection();
                for( int x = 0; x < m_list.Count; x++)
                {
                    CheckedItem item = this[x];
                    if(item.Checked)
                    {
                        result.Add(item);
                    }
                }

                return result;
            }
        }
    }
}
