namespace MibeTo.Food.Core
{
	/// <summary>
	/// FoodRelation
	/// </summary>
	public class FoodRelation
	{
		private WineItem m_wine;
		private DishItem m_dish;

		/// <summary>
		/// True only for relations read from the custom file.
		/// </summary>
		internal bool userDefined			= false;

		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="dishItem"></param>
		/// <param name="wineItem"></param>
		public FoodRelation(DishItem dishItem, WineItem wineItem)
		{
			m_wine		= wineItem;
			m_dish		= dishItem;
		}


		/// <summary>
		/// Wine
		/// </summary>
		internal WineItem Wine
		{
			get { return m_wine; }
		}


		/// <summary>
		/// Dish
		/// </summary>
		internal DishItem Dish
		{
			get { return m_dish; }
		}


		/// <summary>
		/// Name
		/// </summary>
		public string Name
		{
			get { return m_wine.Name; }
			// Renames the shared WineItem, so every relation and list that holds that wine sees
			// the new name.
			set { m_wine.Name = value; }
		}


		/// <summary>
		/// DishName
		/// </summary>
		public string DishName
		{
			get { return m_dish.Name; }
			// Renames the shared DishItem for every relation that uses it.
			set { m_dish.Name = value; }
		}
		
			
		/// <summary>
		/// Color
		/// </summary>
		public WineColor Color
		{
			get { return m_wine.WineColor; }
			// Changes the shared wine's color for every relation pointing to it.
			set { Wine.WineColor = value; }
		}


		/// <summary>
		/// Food
		/// </summary>
		public FoodType Food
		{
			get { return m_dish.FoodType; }
			// Changes the shared dish's categories, which affects GetDishesList filtering.
			set { m_dish.FoodType = value; }
		}
	}
}
