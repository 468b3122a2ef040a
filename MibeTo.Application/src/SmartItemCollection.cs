using System;
using System.Collections;

namespace MibeTo.Application
{
	#region Collection object

	/// <summary>
	/// Définit une collection de SmartItem.
	/// </summary>
	public class SmartItemCollection
	{
		/// <summary>
		/// Items are kept in insertion order; lookups by identifier are linear scans.
		/// </summary>
		private ArrayList m_list = new ArrayList();

		#region Constructor

		/// <summary>
		/// Crée une nouvelle instance de la classe SmartItemCollection.
		/// </summary>
		public SmartItemCollection()
		{
		}

		#endregion


		#region Properties

		/// <summary>
		/// Retourne le nombre dans cet ensemble.
		/// </summary>
		public int Count
		{
			get
			{
				return m_list.Count;
			}
		}

		/// <summary>
		/// Retourne l'élément correspondant à <param name="systemId"></param>.
		/// </summary>
		public SmartItem this[ string systemId ]
		{
			// Returns the first match and null when none exists; Add does not reject duplicates,
			// so later duplicates are unreachable here.
			get
			{
				for( int i = 0; i < m_list.Count; i++ )
				{
					SmartItem item = ( SmartItem ) m_list[ i ];

					if( item.SystemId == systemId )
					{
						return item;
					}
				}
				
				return null;
			}
		}


	
		/// <summary>
		/// Définit un élément déjà présent.
		/// </summary>
		/// <param name="item"></param>
		private void Set( SmartItem item )
		{
			SmartItem smartItem = this[ item.SystemId ];

			if( smartItem != null )
			{
				smartItem.ReplaceName( item.Name );
			}
		}

		/// <summary>
		/// Throws for indexes outside 0..Count-1 instead of returning null.
		/// </summary>
		public SmartItem this[ int index ]
		{
			get
			{
				if( index > -1 && index < m_list.Count )
				{
					return ( SmartItem ) m_list[ index ];
				}

				throw( new ArgumentOutOfRangeException( "index" ) );
			}
		}


		#endregion

		#region Methods

		/// <summary>
		/// Détermine l'existence de cet élément dans l'ensemble.
		/// </summary>
		/// <param name="systemId">Identifiant de l'élément.</param>
		public bool Contains( string systemId )
		{
			for( int i = 0; i < this.Count; i++ )
			{
				if( this[ i ].SystemId == systemId )
				{
					return true;
				}
			}

			return false;
		}


		/// <summary>
		/// Fusionne des éléments.
		/// </summary>
		/// <param name="source">Source des éléments à fusionner.</param>
		public void Merge( SmartItemCollection source )
		{
			if( source == null )
			{
				throw( new ArgumentNullException( "source" ) );
			}

			for( int i = 0; i < source.Count; i++)
			{
				if( Contains( source[i].SystemId ) == false )
				{
					m_list.Add( source[i] );
				}
				else
				{
					Set( source[i] );
				}
			}
		}


		/// <summary>
		/// Null is rejected, but duplicate identifiers are accepted.
		/// </summary>
		public void Add( SmartItem smartItem )
		{
			if( smartItem == null )
			{
				throw( new ArgumentNullException("smartItem") );
			}

			m_list.Add( smartItem );
		}



		public void Clear()
		{
			m_list.Clear();
		}

		#endregion
	}

	#endregion
}
