using System;
using System.Collections;

namespace MibeTo.Framework.Core
{
	/// <summary>
	/// Liste d'items nécessaires pour un emplacement.
	/// </summary>
	public class RackItemCollection : CollectionBase
	{
		internal RackItemCollection()
		{
		}

		public RackItem this[int index]
		{
			get{return (RackItem)List[index];}
			set{ List[index] = value;}
		}

		/// <summary>
		/// A linear search over the items; returns null when no item is at that position.
		/// </summary>
		public RackItem this[byte column, byte row]
		{
			get
			{
				for(int i=0; i<List.Count;i++)
				{
					RackItem ri = (RackItem)List[i];
					if(ri.Column == column && ri.Row == row) return ri;
				}
				return null;
			}
		}

		/// <summary>
		/// Ajoute la value à la collection de RackItem.
		/// </summary>
		/// <returns> index de value </returns>
		public int Add(RackItem value)
		{
			return List.Add(value);
		}

		internal int IndexOf(RackItem value)
		{
			return List.IndexOf(value);
		}

		internal void Insert(int index, RackItem value)
		{
			List.Insert(index, value);
		}
		/// <summary>
		/// Supprime la value de la collection de RackItem.
		/// </summary>
		internal void Remove(RackItem value)
		{
			if(Contains(value))
			{
				List.Remove(value);
			}
		}
		/// <summary>
		/// Determine si la value est présente dans la collection de RackItem.
		/// </summary>
		public bool Contains(RackItem value)
		{
			for(int i=0; i<List.Count;i++)
			{
				// Equality is by SystemUID, not by reference, so a different instance with the
				// same UID is treated as present.
				if(((RackItem)List[i]).SystemUID == value.SystemUID) return true;
			}
			return false;
		}
		/// <summary>
		/// Trie la collection.
		/// </summary>
		public void Sort()
		{
			this.InnerList.Sort(new RackItemComparer());
		}
	}
}
