/*
 * Holds IRootKit instances in insertion order behind a read-only indexer. Add accepts duplicates,
 * and an out-of-range index throws from the underlying ArrayList.
 */
using System.Collections;
using MibeTo.Framework.Core;
using MibeTo.Framework;

namespace MibeTo.Application
{
	/// <summary>
	/// Collection de RootKit
	/// </summary>
	internal sealed class RootKitCollection
	{
		private ArrayList m_list = new ArrayList();

		internal RootKitCollection()
		{
		}

		internal int Count
		{
			get
			{
				return m_list.Count;
			}
		}

		internal IRootKit this[int index]
		{
			get
			{
				return (IRootKit)m_list[index];
			}
		}

		internal void Add(IRootKit rootKit)
		{
			m_list.Add(rootKit);
		}
	}
}
