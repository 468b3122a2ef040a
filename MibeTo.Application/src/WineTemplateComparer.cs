/*
 * Orders WineTemplate objects by Filter1 and, when Filter1 ties, by Name, using culture-sensitive
 * string.Compare.
 */
using System;
using System.Collections;

namespace MibeTo.Application
{
	internal class WineTemplateComparer : IComparer
	{
		public int Compare(Object x, Object y)
		{
			int result = 0;
			WineTemplate wt1 = (WineTemplate) x;
			WineTemplate wt2 = (WineTemplate) y;

			result = string.Compare(wt1.Filter1, wt2.Filter1);
			if (result == 0)
			{
				result = string.Compare(wt1.Name, wt2.Name);
			}
			return result;
		}
	}
}
