/*
 * Orders DishItems by the numeric value of FoodType, then by name with String.Compare, so dish
 * lists group by type in flag order, e.g. Soup (2) before Fish (32).
 */
using System;
using System.Collections;

namespace MibeTo.Food.Core
{
	/// <summary>
	/// DishItemComparer
	/// </summary>
	internal class DishItemComparer : IComparer
	{
		/// <summary>
		/// Compare
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		public int Compare(object x, object y)
		 {
			int iReturn			= 0;
			DishItem diX		= (DishItem)x;
			DishItem diY		= (DishItem)y;
			if ((UInt16)diX.FoodType < (UInt16)diY.FoodType)
				iReturn			= -1;
			else if ((UInt16)diX.FoodType > (UInt16)diY.FoodType)
				iReturn			= 1;
			else
				iReturn			= String.Compare(diX.Name,diY.Name);
			return iReturn;
		 }
	}
}
