using System;

namespace MibeTo.Application
{
	/// <summary>
	/// Définit un élément du Bureau.
	/// </summary>
	public class SmartItem
	{
		#region Members

		private string m_systemId = null;
		private string m_name = null;
		/// <summary>
		/// New items start visible; only an explicit false hides them.
		/// </summary>
		private bool m_enabled = true;

		#endregion

		#region Constructors

		/// <summary>
		/// Crée une nouvelle instance de la classe SmartItem.
		/// </summary>
		/// <param name="systemId"></param>
		/// <param name="name"></param>
		public SmartItem( string systemId, string name )
		{
			if( systemId == null )
			{
				throw new ArgumentNullException( "systemId" );
			}
			else if( name == null )
			{
				throw new ArgumentNullException( "name" );
			}

			m_name = name;
			m_systemId = systemId;
		}
		#endregion

		/// <summary>
		/// Remplace le nom de l'élément.
		/// </summary>
		/// <param name="newValue">Nouveau nom.</param>
		internal void ReplaceName( string newValue )
		{
			m_name = newValue;
		}

		#region Properties

		/// <summary>
		/// Retourne l'identifiant de l'élément.
		/// </summary>
		public string SystemId
		{
			get
			{
				return m_systemId;
			}
		}

		/// <summary>
		/// Retourne le nom de l'élément.
		/// </summary>
		public string Name
		{
			get
			{
				return m_name;
			}
		}

		/// <summary>
		/// Retourne ou définit une valeur indiquant la visibilité de l'élément.
		/// </summary>
		public bool Enabled
		{
			get
			{
				return m_enabled;
			}
			// Assigning the current value changes nothing.
			set
			{
				if( value != m_enabled )
				{
					m_enabled = value;
				}
			}
		}


		#endregion

		#region Methods

		/// <summary>
		/// Returns the name so the item can be shown directly in list controls.
		/// </summary>
		public override string ToString()
		{
			return m_name;
		}

		#endregion
	}
}
