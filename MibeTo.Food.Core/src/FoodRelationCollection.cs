/*
 * A bindable list of FoodRelation for data-bound views. The CollectionBase hooks raise ListChanged
 * for changes made through the base list, but Add and Remove work on InnerList directly and raise
 * nothing; NotifyEx lets callers send a Reset afterwards and reapply the current sort. ApplySort
 * sorts InnerList with a BaseObjectComparer and keeps a snapshot of the unsorted order that
 * RemoveSort restores.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace MibeTo.Food.Core
{
	/// <summary>
	/// FoodRelationCollection
	/// </summary>
	/// 
	public class FoodRelationCollection : CollectionBase, IBindingList
	{
		/// <summary>
		/// ConstructeurInterne
		/// </summary>
		/// 
		internal FoodRelationCollection()
		{
		}


		/// <summary>
		/// Add
		/// </summary>
		/// <param name="item">MibeTo.Food.Core.FoodRelation</param>
		/// 
		public void Add(FoodRelation item)
		{
			this.InnerList.Add(item);
		}


		/// <summary>
		/// Permet de forcer le recalcul de l'affichage depuis une methode
		/// exterieure à la classe
		/// </summary>
		public void NotifyEx()
		{
			// The Reset goes out before the sort is reapplied; ApplySort then raises a second
			// Reset once the order has changed.
			this.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset,0));
			if (m_sortProperty != null)
				ApplySort(m_sortProperty, m_sortDirection);
		}
		
		/// <summary>
		/// l'index entre les crochets
		/// </summary>
		/// <param name="index"></param>
		/// <returns>MibeTo.Food.Core.FoodRelation</returns>
		/// 
		public FoodRelation this[Int32 index]
		{
			get  
			{
				return (FoodRelation)this.InnerList[index];
			}

			set
			{
				this.InnerList[index] = value;
			}
		}
		
		public void Remove(FoodRelation fr)
		{
			this.InnerList.Remove(fr);
		}
		
		private ListChangedEventHandler onListChanged;
		
		protected virtual void OnListChanged(ListChangedEventArgs ev)
		{
			if (onListChanged != null)
			{
				onListChanged(this, ev);
			}
		}
		
		protected override void OnClearComplete()
		{
			OnListChanged(resetEvent);
		}
		
		protected override void OnInsertComplete(Int32 index, object value)
		{
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded,index));
		}
		
		protected override void OnRemoveComplete(Int32 index, object value)
		{
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted,index));
		}
		
		protected override void OnSetComplete(Int32 index, object oldValue, object newValue)
		{
			// The test compares references, so setting the same instance again raises no event.
			if (oldValue != newValue)
			{
				OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
			}
		}
		
		public event ListChangedEventHandler ListChanged
		{
			add
			{
				onListChanged += value;
			}
			
			remove
			{
				onListChanged -= value;
			}
		}
		
		/// <summary>
		/// One shared Reset argument is reused for every Clear.
		/// </summary>
		private ListChangedEventArgs resetEvent = new ListChangedEventArgs(ListChangedType.Reset, -1);
		
		private bool m_allowAddNew = false;
		private PropertyDescriptor m_sortProperty = null;
		private ListSortDirection m_sortDirection = ListSortDirection.Ascending;
		private ArrayList m_originalList = null;
		public void RemoveSort()
		{
			// With snapshot [A,B,C] and current [C,D,A], where B was removed and D added, the
			// snapshot pass gives [A,C], and the leftover D is appended to give [A,C,D].
			if (m_originalList != null)
			{
				ArrayList remaining = new ArrayList(this.InnerList);
				ArrayList restored = new ArrayList();
				foreach (object o in m_originalList)
				{
					if (remaining.Contains(o))
					{
						remaining.Remove(o);
						restored.Add(o);
					}
				}
				restored.AddRange(remaining);
				ResetList(restored);
			}
			m_originalList = null;
			m_sortProperty = null;

			// Notify that things may have changed
			this.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, 0));
		}

		public bool SupportsChangeNotification
		{
			get
			{
				return true;
			}
		}

		public bool AllowEdit
		{
			get
			{
				return true;
			}
		}
		public void RemoveIndex(PropertyDescriptor property)
		{
		}

		private void DoSort()
		{
			this.InnerList.Sort(new BaseObjectComparer(m_sortProperty, m_sortDirection));
		}

		private void SaveList()
		{
			// A snapshot taken at the first sort; RemoveSort restores its order, keeping items
			// added later and dropping items removed later.
			m_originalList = new ArrayList(this);
		}

		private void ResetList(ArrayList newList)
		{
			// Clear raises a single Reset through OnClearComplete; the AddRange on InnerList then
			// raises no per-item events.
			this.Clear();
			this.InnerList.AddRange(newList);
		}

		public virtual object AddNew()
		{
			return null;
		}

		protected virtual void SetAllowAddNew(bool value)
		{
			m_allowAddNew = value;
		}

		public void AddIndex(PropertyDescriptor property)
		{
		}

		public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{
			m_sortProperty	= property;
			m_sortDirection	= direction;

			// The snapshot is taken only on the first sort, so sorting again by another property
			// still lets RemoveSort return to the order from before any sort.
			if (m_originalList == null)
				SaveList();
		
			DoSort();

			// Notify that things may have changed
			this.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, 0));
		}

		public bool AllowNew
		{
			get 
			{ 
				return false;
			}
		}

		public PropertyDescriptor SortProperty
		{
			get 
			{ 
				return m_sortProperty;
			}
		}

		public int Find(PropertyDescriptor property, object key)
		{
			return 0;
		}

		public bool SupportsSorting
		{
			get
			{
				return true;
			}
		}

		public bool IsSorted
		{
			get
			{
				// True from the first ApplySort until RemoveSort clears the property.
				return (m_sortProperty != null ? true : false);
			}
		}

		public bool AllowRemove
		{
			get
			{
				return true;
			}
		}

		public bool SupportsSearching
		{
			get
			{
				return false;
			}
		}

		public ListSortDirection SortDirection
		{
			get
			{
				return m_sortDirection;
			}
		}
	}
}
