using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	/// <summary>
	/// Objet permettant de réaliser un tri des vins comme l'affiche les fiches de cave.
	/// </summary>
	public class WineBookComparer : System.Collections.IComparer  
	{
		/// <summary>
		/// Compare 2 vins.
		/// </summary>
		public int Compare(object x, object y) 
		{
			Wine wine1 = (Wine) x;
			Wine wine2 = (Wine) y;

			// Sort order is country, then area, then wine name; string.Compare uses the current
			// culture and orders null before any text.
			int result = string.Compare(wine1.Country.Name, wine2.Country.Name);
			if (result == 0)
			{
				result = string.Compare(wine1.Area.Name, wine2.Area.Name);
				if (result == 0)
				{
					result = string.Compare(wine1.Name, wine2.Name);
				}
			}
			
			return result; 
		}
	}

	/// <summary>
	/// Objet permettant de réaliser un tri des vins comme l'affiche les fiches de cave.
	/// </summary>
	public class WineBookComparer2 : System.Collections.IComparer  
	{
		/// <summary>
		/// Compare 2 vins.
		/// </summary>
		public int Compare(object x, object y) 
		{
			Wine wine1 = (Wine) x;
			Wine wine2 = (Wine) y;

			// Same keys in a different order: name first, then country, then area.
			int result = string.Compare(wine1.Name, wine2.Name);
			if (result == 0)
			{
				result = string.Compare(wine1.Country.Name, wine2.Country.Name);
				if (result == 0)
				{
					result = string.Compare(wine1.Area.Name, wine2.Area.Name);
				}
			}
			
			return result; 
		}
	}
}
