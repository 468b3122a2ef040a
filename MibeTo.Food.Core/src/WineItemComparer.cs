/*
 * Orders WineItems by the numeric value of WineColor, Red (1), White (2), Rosy (4), Liqueur (8),
 * Yellow (32), and then by name with String.Compare; wine lists are sorted this way.
 */
using System;
using System.Collections;

namespace MibeTo.Food.Core
{
	/// <summary>
	/// WineItemComparer
	/// </summary>
	internal class WineItemComparer : IComparer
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
			WineItem wiX		= (WineItem)x;
			WineItem wiY		= (WineItem)y;
			if ((byte)wiX.WineColor < (byte)wiY.WineColor)
				iReturn			= -1;
			else if ((byte)wiX.WineColor > (byte)wiY.WineColor)
				iReturn			= 1;
			else
				iReturn			= String.Compare(wiX.Name,wiY.Name);
			return iReturn;
		 }
	}
}
