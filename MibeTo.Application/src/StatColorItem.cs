using System.Collections;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	#region StatColorItem

	/// <summary>
	/// Item d'une statistique de couleur.
	/// </summary>
	public class StatColorItem
	{
		#region Members

		private Hashtable m_colorsCount = new Hashtable();

		#endregion

		#region Constructors

		public StatColorItem()
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Incrémente ou decrémente le contenu d'une couleur.
		/// </summary>
		/// <param name="color">Couleur.</param>
		public void Increment( ColorType color )
		{
			Increment( color, 1 );
		}

		/// <summary>
		/// Incrémente ou decrémente le contenu d'une couleur d'une valeur.
		/// </summary>
		/// <param name="color">Couleur.</param>
		/// <param name="count">Valeur (Incrément/Decrément).</param>
		public void Increment( ColorType color, int count )
		{
			// A zero count never creates an entry, so Filled stays false until a non-zero change.
			if( count == 0 )
			{
				return;
			}

			//
			// Couleur existante ?
			//
			if( m_colorsCount.ContainsKey( color ) )
			{
				int colorCount = ( int ) m_colorsCount[ color ];
				// Negative counts are added as-is and can take a total below zero.
				m_colorsCount[ color ] = colorCount + count;
			}
			//
			// Couleur non présente, on en crée une nouvelle.
			//
			else
			{
				// A first negative count creates the entry with that negative value.
				m_colorsCount.Add( color, count );
			}
		}

		/// <summary>
		/// Retourne le nombre de vin booké dans la couleur.
		/// </summary>
		/// <param name="color">Couleur</param>
		/// <returns>Le nombre de vin booké </returns>
		public int GetCount( ColorType color )
		{
			if( m_colorsCount.ContainsKey( color ) )
			{
				return ( int ) m_colorsCount[ color ];
			}
				
			return 0;
		}


		/// <summary>
		/// Vide l'ensemble.
		/// </summary>
		public void Clear()
		{
			m_colorsCount.Clear();
		}
		#endregion

		#region Properties

		/// <summary>
		/// Retourne une valeur indiquant si l'ensemble est remplis.
		/// </summary>
		public bool Filled
		{
			// True once any colour has an entry, even one whose total has returned to zero.
			get
			{
				return m_colorsCount.Count > 0;
			}
		}

		#endregion
	}

	#endregion
}
