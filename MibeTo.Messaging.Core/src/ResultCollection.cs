/*
 * Wraps an unsorted list of results, plus a comparer that orders them by Rank, then UnitPrice,
 * then Name, each ascending.
 */
using System;
using System.Collections;

namespace MibeTo.Messaging.Core
{
	public class ResultCollection
	{
		private ArrayList m_list = new ArrayList();

		internal ResultCollection()
		{
		}

		internal void Add(Result result)
		{
			m_list.Add(result);
		}

		internal void Sort()
		{
			m_list.Sort(new ResultComparer());
		}

		public int Count
		{
			get
			{
				return m_list.Count;
			}
		}

		public Result this[int index]
		{
			get
			{
				// Unlike the banner and message collections, an out-of-range index throws instead
				// of returning null.
				return (Result)m_list[index];
			}
		}
	}

	public class ResultComparer : IComparer 
	{
		int IComparer.Compare(object a, object b) 
		{
			int iResult = 0;
			Result resultA = (Result)a;
			Result resultB = (Result)b;

			if (resultA.Rank > resultB.Rank)
			{
				iResult = 1;
			}
			else if (resultA.Rank < resultB.Rank)
			{
				iResult = -1;
			}
			else if (resultA.UnitPrice > resultB.UnitPrice)
			{
				iResult = 1;
			}
			else if (resultA.UnitPrice < resultB.UnitPrice)
			{
				iResult = -1;
			}
			else
			{
				 // string.Compare is culture-sensitive; two results equal on all three keys
				 // compare as 0.
				 iResult = string.Compare(resultA.Name, resultB.Name);
			}
			return iResult;
		}
	}
}
