/*
 * In-memory index of Index entries for one table code, keyed by primary key in a Hashtable. A
 * lookup by primary key is direct, while Find scans every entry for a matching foreign key.
 */
using System;
using System.Xml.Serialization;
using System.Collections;

namespace MibeTo.Framework.Core
{
    internal class Table
    {
        private Hashtable m_index;
        private ushort m_code;

        public Table(ushort code)
        {
            m_index = new Hashtable();
            m_code = code;
        }

        public ushort Code
        {
            get
            {
                return m_code;
            }
        }

        public void Set(Index index)
        {
            // Hashtable.Add throws ArgumentException when the primary key is already present, so
            // an existing entry must be removed before it is replaced.
            m_index.Add(index.PrimaryKey, index);
        }

        public Index Get(string primaryKey)
        {
            // Returns null when the key is absent.
            return (Index)m_index[primaryKey];
        }

        public bool Contains(string primaryKey)
        {
            return m_index.ContainsKey(primaryKey);
        }

        public void Remove(string primaryKey)
        {
            m_index.Remove(primaryKey);
        }

        public ArrayList Find(string foreignKey)
        {
            ArrayList result = new ArrayList();
            // Scans every entry. Results come in Hashtable order, which is not insertion order.
            IDictionaryEnumerator indexEnum = m_index.GetEnumerator();

            while (indexEnum.MoveNext())
            {
                Index rk = (Index)indexEnum.Value;
                if (rk.ForeignKey == foreignKey)
                {
                    result.Add(rk);
                }
            }
            return result;
        }


        /// <summary>
        /// The enumerator becomes invalid if the table is changed while it is being enumerated.
        /// </summary>
        public IDictionaryEnumerator Get()
        {
            return m_index.GetEnumerator();
        }

        public int Count
        {
            get
            {
                return m_index.Count;
            }
        }

        internal void Dispose()
        {
            m_index.Clear();
        }
    }
}
