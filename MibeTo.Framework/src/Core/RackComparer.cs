using System;
using System.Collections;

namespace MibeTo.Framework.Core
{
	/// <summary>
	/// Comparer une liste d'emplacement en fonction de l'ordre de tri.
	/// </summary>
	public class RackComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			if(x is Rack && y is Rack)
			{
				int u1 = ((Rack)x).Order;
				int u2 = ((Rack)y).Order;
				// Higher Order sorts first, and equal orders fall back to comparing by name.
				if(u1 > u2) return -1;
				if(u1 < u2) return 1;
				return String.Compare(x.ToString(), y.ToString());
			}
			else
			{
				throw new ArgumentException("X + Y != typeof(rack)");
			}
		}
	}
}
