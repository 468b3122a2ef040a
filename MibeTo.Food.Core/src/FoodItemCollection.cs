/*
 * Holds FoodItems in an ArrayList that ignores repeated adds, finds an item by system uid or by
 * name, returning the first match or null, and sorts in place with any supplied comparer.
 */
using System;
using System.Collections;

namespace MibeTo.Food.Core
{
	/// <summary>
	/// FoodItemCollection
	/// </summary>
	public class FoodItemCollection
	{
		private ArrayList m_list = new ArrayList();
		internal FoodItemCollection()
		{
		}


		/// <summary>
		/// Add
		/// </summary>
		/// <param name="item"></param>
		internal void Add(FoodItem item)
		{
			// FoodItem and its subclasses do not override Equals, so this test is by reference:
			// two separate items with the same name are both kept.
			if (!m_list.Contains(item))
				m_list.Add(item);
		}


		/// <summary>
		/// Count
		/// </summary>
		public int Count
		{
			get { return m_list.Count; }
		}


		public FoodItem this[int index]
		{
			get	{ return (FoodItem)m_list[index]; }
		}
	
		/// <summary>
		/// FindOne
		/// </summary>
		/// <param name="systemUid"></param>
		/// <returns></returns>
		internal FoodItem FindOne(string systemUid)
		{
			for (int i=0 ; i<m_list.Count ; i++)
			{
				if (((FoodItem)m_list[i]).SystemUid == systemUid)
					return (FoodItem)m_list[i];
			}
			return null;
		}

		/// <summary>
		/// FindByName
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		internal FoodItem FindByName(string name)
		{
			// The name match is exact and case-sensitive, so "Brie" does not find "brie".
			for (int i=0 ; i<m_list.Count ; i++)
			{
				if (((FoodItem)m_list[i]).Name == name)
					return (FoodItem)m_list[i];
			}
			return null;
		}

		internal void Sort(IComparer comparer)
		{
			m_list.Sort(comparer);
		}
	}
}
