namespace MibeTo.Food.Core
{
	/// <summary>
	/// FoodItem, classe de base pour les filles WineItem et DishItem
	/// </summary>
	/// <remarks>
	/// Ces objets sont des proxy vers les objets de scans-favoris
	/// </remarks>
	public abstract class FoodItem
	{
		/// <summary>
		/// Both fields start as empty strings, but the constructor overwrites them, so a null uid
		/// or name passed in stays null.
		/// </summary>
		private string m_uid		= string.Empty;
		private string m_name		= string.Empty;
		
		/// <summary>
		/// Constructeur
		/// </summary>
		/// <param name="uid">Identifiant d'un IFoodItem de scans-favoris</param>
		/// <param name="name">Nom de l'élément comme défini dans scans-favoris</param>
		protected FoodItem(string uid, string name)
		{
			m_uid	= uid;
			m_name	= name;
		}


		/// <summary>
		/// SystemUid
		/// </summary>
		internal string SystemUid
		{
			// Used by FoodItemCollection.FindOne to match Relation entries; read-only, so an
			// item's identity never changes after creation.
			get	{ return m_uid;		}
		}


		/// <summary>
		/// Name
		/// </summary>
		public string Name
		{
			get	{ return m_name;	}
			// Name is writable, so FindByName results can change after an edit made through a
			// FoodRelation.
			set { m_name	= value;	}
		}

	}
}
