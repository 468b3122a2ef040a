/*
 * Keeps an ordered list of BaseObject items and finds them by SystemUID. Get, Contains, Set and
 * Remove scan the list and compare uids as strings. GetFast instead uses a hashtable from uid to
 * list position, which Add fills only while addFastIndex is set. Sort with no argument sorts once
 * with BaseObjectComparer and does not sort again until needSorting is set back to true.
 */
#region Usings
using System;
using System.Collections;

#endregion

namespace MibeTo.Framework.Core
{

#region Delegate
#endregion

#region Flags
#endregion

#region Enum
#endregion

#region ObjectCollection
//============================================================================
// ObjectCollection
//============================================================================
/// <summary>
/// Summary description for ObjectCollection.
/// </summary>
public class ObjectCollection
{
	// Attributes
	private	ushort	m_name;
	private ArrayList	m_list;
	// Private to this class
	private Hashtable m_listIndex = new Hashtable();
	internal bool	addFastIndex = false;
	internal bool	internalUse = false;
	internal bool	needSorting = true;

    // constructor
	internal ObjectCollection(ushort name)
	{
		m_name	= name;
		m_list = new ArrayList();

	}

    // properties
	public BaseObject this[int index]
	{
		get 
		{
			return (BaseObject) m_list[index];
		}

	}

	public object[] ToArray()
	{
		return m_list.ToArray();
	}
	/// <summary>
	/// Returns a new ArrayList holding the same items, so adding to or removing from it leaves this
	/// collection unchanged.
	/// </summary>
	public ArrayList ToArrayList()
	{
		return new ArrayList(m_list);
	}



	public ushort Name
	{
		get
		{
			return m_name;
		}
	}
	public BaseObject Find(string filter)
	{
		return null;
	}
	public int Count
	{
		get
		{
			return m_list.Count;
		}
	}
	public BaseObject Get(string systemUid)
	{
		for(int i=0;i<m_list.Count;i++)
		{
			if(((BaseObject)m_list[i]).SystemUID == systemUid)
				return (BaseObject)m_list[i];
		}
		return null;
	}
	// Used internaly for loading data
	internal BaseObject GetFast(string systemUid)
	{
		// The index holds list positions recorded by Add. Remove and both Sort overloads do not
		// adjust them, so GetFast matches them only while the list keeps its add order.
		object o = m_listIndex[systemUid];
		if(o!=null)
		return (BaseObject) m_list[Convert.ToInt32(o)];
		return null;
	}
	internal void Set(BaseObject obj)
	{
		// Replaces the first item with the same uid; when no item has that uid, nothing is added.
		for(int i=0;i<m_list.Count;i++)
		{
			if(((BaseObject)m_list[i]).SystemUID == obj.SystemUID)
			{
				m_list[i] = obj;
				return ;
			}
		}
	}
	public bool Contains(BaseObject obj)
	{
		for(int i=0;i<m_list.Count;i++)
		{
			if(((BaseObject)m_list[i]).SystemUID == obj.SystemUID)
				return true;
		}
		return false;
	}
	internal void Add (BaseObject obj)
	{
		m_list.Add(obj);

		if(addFastIndex)
		{
			// Hashtable.Add throws on a uid already in the index, so with addFastIndex set a
			// duplicate uid fails here, after the item is already in the list.
			m_listIndex.Add(obj.SystemUID,m_list.Count-1);
		}
	}
	internal void ClearFastIndex()
	{
		m_listIndex.Clear();
	}
	internal void Remove (BaseObject obj)
	{
		for(int i=0;i<m_list.Count;i++)
		{
			if(((BaseObject)m_list[i]).SystemUID == obj.SystemUID)
			{
				m_list.RemoveAt(i);
				return ;
			}
		}
	}
	internal void	Dispose()
	{
		m_list.Clear();
	}
	public void Sort()
	{
		if(needSorting)
		{
			m_list.Sort(new BaseObjectComparer());
			needSorting = false;
		}
	}
	public void Sort(IComparer comparer)
	{
		m_list.Sort(comparer);
	}
}
#endregion
}
