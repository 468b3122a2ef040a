/*
 * Sorts purchase entries by date, newest first, because y's date is compared against x's.
 */
using System;
using System.Collections;

namespace MibeTo.Framework.Core
{
	public class PurchaseSalesComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			PurchaseSales ps1 = (PurchaseSales)x;
			PurchaseSales ps2 = (PurchaseSales)y;
			return ps2.Date.CompareTo(ps1.Date);
		}
	}
}
