using System;
using System.Collections;

namespace MibeTo.Framework.Core
{
	public class RackItemComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			RackItem r1 = (RackItem)x;
			RackItem r2 = (RackItem)y;
			// Sorts by rack UID first, then by row, then by column.
			int c = String.Compare(r1.ParentUID, r2.ParentUID); 
			if(c == 0)
			{
				// si c'est le même rack, faire le tri par ligne puis par colonne
				int result = r1.Column - r2.Column;
				int result2 = r1.Row - r2.Row;
				if(result2 > 0) return 1;
				if(result2 < 0) return -1;
				if(result > 0) return 1;
				if(result < 0) return -1;				
				return 0;
			}
			else
			{
				// sinon, trier par rack.
				return c;
			}
		}
	}
}
