using System;

namespace MibeTo.Food.Core
{
	/// <summary>
	/// FoodType
	/// </summary>
	[Flags]
	public enum FoodType : ushort
	{
		/// <summary>
		/// None means a dish in no category; with flag subset filtering, it passes every mask.
		/// </summary>
		None				= 0,
		Aperitif			= 1,
		Soup				= 2,
		Entry				= 4,
		PorkButchery		= 8,
		SeaFood				= 16,
		Fish				= 32,
		PoultryAndRabbit	= 64,
		Game				= 128,
		WhiteAndRedMeat		= 256,
		DishAndVegetable	= 512,
		/// <summary>
		/// Pasta dishes are of the dish and vegetable family.
		/// </summary>
		Pasta				= DishAndVegetable,
		Cheese				= 1024,
		Dessert				= 2048
	}
}
