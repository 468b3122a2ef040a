/*
 * Collects pending add and remove requests for the notes of one wine and commits them together.
 * Set records a request and cancels any opposite request already queued for the same note, so each
 * note has at most one entry. Apply then saves each note, updates the wine's Notes collection,
 * sorts it and empties the queue. Set and Apply both raise a NoteWorkqueue property change on the
 * wine.
 */
using System;
using System.Collections;

namespace MibeTo.Framework.Core
{

#region NoteWorkqueue
//============================================================================
// NoteWorkqueue
//============================================================================
	/// <summary>
	/// Summary description for NoteWorkqueue.
	/// </summary>
	public sealed class NoteWorkqueue
	{
	// Attributes
	private	ArrayList	m_list = new ArrayList();
	private	Wine	m_wine = null;

	// Constructors
	internal NoteWorkqueue(Wine wine)
	{
		// Set and Apply use the wine without a null check, so a queue needs a wine.
		m_wine = wine;
	}

	public void Apply()
	{
		for(int i=0;i<m_list.Count;i++)
		{
			NoteWorkqueueItem item = (NoteWorkqueueItem) m_list[i];
			if(item.ItemType == WorkqueueItemType.Add)
			{
				// The wine link is stored before Save so the saved note carries it; for a removal
				// the link is cleared and the note is marked Delete before Save.
				item.Item.Wine = m_wine;
				item.Item.Save();
				// These Contains checks keep a second copy out of the wine's Notes and skip notes
				// that are not in it.
				if(!m_wine.Notes.Contains(item.Item))
				{
					m_wine.Notes.Add(item.Item);
				}
			}
			else if(item.ItemType == WorkqueueItemType.Remove)
			{
				item.Item.Wine = null;
				item.Item.SendToDeleteQueue();
				item.Item.Save();
				if(m_wine.Notes.Contains(item.Item))
				{
					m_wine.Notes.Remove(item.Item);
				}
			}
		}
		// Sorting and the change event happen even when the queue is empty; Clear runs last, after
		// every entry has been handled.
		m_wine.Notes.Sort(new NoteComparer());
		m_wine.FirePropertyChange("NoteWorkqueue");
		Clear();
	}
	public NoteWorkqueueItem this[int index]
	{
		get
		{
			return (NoteWorkqueueItem) m_list[index];
		}
	}
    public void Set(WorkqueueItemType type,Note target)
    {
		if(type == WorkqueueItemType.None)
		{
			return;
		}

		// A request of the same type already queued for this note is ignored; Get compares notes
		// with ==.
		if(Get(type,target)!=null) 
		{
			return;
		}
		if(type == WorkqueueItemType.Add)
		{
			// An add cancels a queued removal of the same note and a removal cancels a queued add,
			// then the new request is appended. For example, Remove followed by Add leaves a
			// single Add entry.
			Remove(WorkqueueItemType.Remove,target);
			m_list.Add( new NoteWorkqueueItem(target,type));
		}
		else if(type == WorkqueueItemType.Remove)
		{
			Remove(WorkqueueItemType.Add,target);
			m_list.Add( new NoteWorkqueueItem(target,type));
		}
		m_wine.FirePropertyChange("NoteWorkqueue");
	}
	/// <summary>
	/// Takes out only the first entry that matches both type and note, and raises no change event.
	/// </summary>
	public void Remove(WorkqueueItemType type,Note target)
	{
		for(int i=0;i<m_list.Count;i++)
		{
			NoteWorkqueueItem item = (NoteWorkqueueItem) m_list[i];
			if(item.ItemType == type && item.Item ==target)
			{
				m_list.RemoveAt(i);
				return;
			}
		}	
	}
	/// <summary>
	/// Returns the first entry found for the note, or None. While Set keeps one entry per note,
	/// that first entry is the only one.
	/// </summary>
	public WorkqueueItemType GetType(Note target)
	{
		for(int i=0;i<m_list.Count;i++)
		{
			NoteWorkqueueItem item = (NoteWorkqueueItem) m_list[i];
			if(item.Item ==target)
			{
				return item.ItemType;
			}
		}	
		return	WorkqueueItemType.None;
	}
	public NoteWorkqueueItem Get(WorkqueueItemType type,Note target)
	{
		for(int i=0;i<m_list.Count;i++)
		{
			NoteWorkqueueItem item = (NoteWorkqueueItem) m_list[i];
			if(item.ItemType == type && item.Item ==target)
			{
				return item;
			}
		}	
		return	null;
	}	
	public void Clear()
	{
		m_list.Clear();
	}
	public int Count
	{
		get
		{
			return m_list.Count;
		}
	}
	public int ItemAdded
	{
		get
		{
			return 0;	
		}
	}

	public int ItemRemoved
	{
		get
		{
			return 0;	
		}
	}

	public Wine Wine
	{
		get
		{
			return m_wine;
		}
	}

	}
#endregion

#region NoteWorkqueueItem
//============================================================================
// NoteWorkqueueItem
//============================================================================
/// <summary>
/// Summary description for NoteWorkqueueItem.
/// </summary>
public sealed class NoteWorkqueueItem
{
	// Attributes
	private	WorkqueueItemType	m_type = WorkqueueItemType.Add;
	private	Note	m_note = null;

	// Constructors

	internal NoteWorkqueueItem(Note note,WorkqueueItemType type)
	{
		m_note = note;
		m_type = type;
	}

	public WorkqueueItemType ItemType
	{
		get
		{
			return m_type;
		}
	}
	public Note Item
	{
		get
		{
			return m_note;
		}
	}
}
#endregion
}
