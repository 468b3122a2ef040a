/*
 * Print renderer exposing an image Size; GetWines is a read-only property, not a method, returning
 * an ArrayList.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;

namespace MibeTo.Application
{
	public interface IPrintRenderer
	{
		#region properties..

		Size ImageSize
		{
			get;
		}

		ArrayList GetWines
		{
			get;
		}

		#endregion
	}
}
