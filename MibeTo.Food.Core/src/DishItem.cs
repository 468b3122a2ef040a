namespace MibeTo.Food.Core
{
	/// <summary>
	/// DishItem
	/// </summary>
	public class DishItem : FoodItem
	{
		/// <summary>
		/// Holds one or more FoodType flags; GetDishesList keeps a dish only if every flag it holds
		/// is in the requested mask.
		/// </summary>
		private FoodType m_foodType;

		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="uid">System identifier</param>
		/// <param name="name">Name</param>
		/// <param name="foodType">bitmask of FoodType</param>
		public DishItem(
			string uid,
			string name,
			FoodType foodType) : base(uid, name)
		{
			m_foodType	= foodType;
		}


		/// <summary>
		/// FoodType
		/// </summary>
		public FoodType FoodType
		{
			get { return m_foodType; }
			set { m_foodType = value; }
		}

	}
}
