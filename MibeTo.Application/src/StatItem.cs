/*
 * Counts occurrences per name and reports the largest counts. StatBaseItem passes increments to a
 * StatBaseItemObjectCollection, a list searched linearly by name that holds one entry per name.
 * GetTop sorts that list with StatBaseItemObjectComparer and folds every entry past the limit into
 * a single "(Autres)" entry.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace MibeTo.Application
{
	/// <summary>
	/// Statistique de base par nom d'élément.
	/// </summary>
	public class StatBaseItem
	{
		#region Members

		private StatBaseItemObjectCollection m_items = new StatBaseItemObjectCollection();

		#endregion

		#region Constructors

		public StatBaseItem()
		{
		}

		#endregion

		#region Methods

		public void Increment( string item )
		{
			m_items.Increment( item, 1 );
		}

		public void Increment( string item, int count )
		{
			m_items.Increment( item, count );
		}

		/// <summary>
		/// Retourne les premiers éléments, les suivants étant regroupés sous "(Autres)".
		/// </summary>
		/// <param name="max">Nombre maximum d'éléments.</param>
		public StatBaseItemObjectCollection GetTop( int max )
		{
			if( max < 1 )
			{
				throw( new ArgumentNullException( "max" ) );
			}

			// Sorts the stored list in place, so later index access sees the items in this order.
			m_items.Sort();

			StatBaseItemObjectCollection topItems = new StatBaseItemObjectCollection();

			for( int i = 0; i < m_items.Count && i < max; i++ )
			{
				topItems.Add( m_items[ i ] );
			}

			int othersCount = 0;

			// For example, counts A 5, B 3, C 3 and D 1 with max 2 sort to A, B, C, D and give A
			// 5, B 3 and (Autres) 4. With at most max items, no (Autres) entry is added.
			for( int i = max; i < m_items.Count; i++ )
			{
				othersCount += m_items[ i ].Count;
			}

			if( othersCount > 0 )
			{
				StatBaseItemObject others = new StatBaseItemObject();
				others.Count = othersCount;
				others.Name = "(Autres)";
				topItems.Add( others );
			}

			return topItems;
		}

		public void Clear()
		{
			m_items.Clear();
		}

		#endregion

		#region Properties

		public bool Filled
		{
			get
			{
				return m_items.Count > 0;
			}
		}

		#endregion
	}

	/// <summary>
	/// Collection StatItemObject.
	/// </summary>
	public class StatBaseItemObjectCollection
	{
		private ArrayList m_list = new ArrayList();

		#region Constructor

		public StatBaseItemObjectCollection()
		{
		}

		#endregion

		#region Properties

		public int Count
		{
			get
			{
				return m_list.Count;
			}
		}

		#endregion

		#region Methods

		internal void Add( StatBaseItemObject item )
		{
			// Null items are dropped without error.
			if( item != null )
			{
				m_list.Add( item );
			}
		}

		public StatBaseItemObject this[ int index ]
		{
			get
			{
				// An out-of-range index throws, unlike the name indexer, which returns null.
				if( index > -1 && index < m_list.Count )
				{
					return ( StatBaseItemObject ) m_list[ index ];
				}

				throw( new ArgumentOutOfRangeException( "index" ) );
			}
		}

		public void Increment( string name )
		{
			Increment( name, 1 );
		}

		public void Increment( string name, int value )
		{
			// Values below 1 are ignored, so counts can only grow and are never decremented here.
			if( value < 1 )
			{
				return;
			}

			// Lookup is by exact name. The first match gets the added value; otherwise a new entry
			// is appended at the end.
			StatBaseItemObject item = this[ name ];

			//
			// Si deja compté
			//
			if( item != null )
			{
				item.Count += value;
				return;
			}

			item = new StatBaseItemObject();
			item.Name = name;
			item.Count = value;

			m_list.Add( item );
		}

		public void Clear()
		{
			m_list.Clear();
		}

		/// <summary>
		/// Retourne l'élément correspondant.
		/// </summary>
		/// <param name="name">Nom de l'élément.</param>
		public StatBaseItemObject this[ string name ]
		{
			get
			{
				for( int i = 0; i < m_list.Count; i++ )
				{
					StatBaseItemObject item = ( StatBaseItemObject ) m_list[ i ];

					if( item.Name == name )
					{
						return item;
					}
				}

				return null;
			}
		}

		/// <summary>
		/// Tri l'ensemble par Count Desc, puis Alpha Asc.
		/// </summary>
		public void Sort()
		{
			m_list.Sort( new StatBaseItemObjectComparer() );
		}

		#endregion
	}

	internal class StatBaseItemObjectComparer : IComparer
	{
		#region IComparer Members

		public int Compare( object x, object y )
		{
			StatBaseItemObject firstItem = ( StatBaseItemObject ) x;
			StatBaseItemObject secondItem = ( StatBaseItemObject ) y;

			// Higher counts sort first. Equal counts fall back to ascending string.Compare on the
			// names, which is culture-sensitive.
			if( firstItem.Count > secondItem.Count )
			{
				return -1;
			}
			else if( firstItem.Count < secondItem.Count )
			{
				return 1;
			}

			//
			// Count are equals...
			//
			return string.Compare( firstItem.Name, secondItem.Name );
		}

		#endregion
	}
}
