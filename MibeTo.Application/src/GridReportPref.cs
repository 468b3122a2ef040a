/*
 * Keeps the display preferences of a grid report's columns: a column name and a width percentage,
 * in an ordered list owned by a GridReportWrapper. Add and InsertAt set each preference's
 * back-reference to its collection, and Remove clears it. ColumnIndex uses that back-reference to
 * ask the wrapper where the column sits. MoveToTop and MoveToBottom use it to shift the preference
 * one slot within the list.
 */
using System;
using System.Collections;

namespace MibeTo.Application
{
	/// <summary>
	/// Represente l'affichage d'une colonne.
	/// </summary>
	public class GridColumnPref
	{
		string name;
		int percent = 0;

		/// <summary>
		/// Stays -1 until a lookup returns a real index. After that, the value is reused on every
		/// later read without asking the wrapper again.
		/// </summary>
		int cachedColumnIndex = -1; // cache de l'index de la colonne

		#region Constructors
		public GridColumnPref(string name, int percent)
		{
			Name = name;
			Percent = percent;
		}

		/// <summary>
		/// Back-reference set by the collection's Add and InsertAt and cleared by Remove. While it
		/// is null, ColumnIndex returns -1 and both Move methods do nothing.
		/// </summary>
		internal GridColumnPrefCollection parent = null;
		#endregion

		#region Properties
		/// <summary>
		/// Index de cette colonne.
		/// </summary>
		public int ColumnIndex
		{
			get 
			{	
				// ne fonctionne pas sinon.
				if(parent == null)
					return -1;
				
				// A lookup that gave -1 is not kept, so the wrapper is asked again on the next
				// read.
				if(cachedColumnIndex != -1)
					return cachedColumnIndex;

				// cache :
				cachedColumnIndex = parent.Parent.GetColumnIndex(name);

				return cachedColumnIndex;
			}
		}
		
		/// <summary>
		/// Nom de cette colonne.
		/// </summary>
		public string Name
		{
			get {return name;}
			set {if(value == null) throw new ArgumentNullException("name"); name = value;}
		}

		/// <summary>
		/// Pourcentage alloué à cette colonne.
		/// </summary>
		public int Percent
		{
			get {return percent;}
			// Accepts 0 to 100 inclusive; anything else throws and the old value is kept.
			set {if(value > -1 && value < 101) percent = value; else throw new ArgumentOutOfRangeException("Percent");}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Scales the given width by the percentage. Convert.ToInt32 rounds to even, so 50% of 41
		/// gives 20.5, which becomes 20, while 25% of 400 gives 100.
		/// </summary>
		public int ToWidth(int columnWidth)
		{
			if(Percent == 0)
				return 0;
			
			float ret = ((float)Percent) / 100.0f * (float)columnWidth;
			
			return Convert.ToInt32(ret);
		}

		/// <summary>
		/// Moves one slot toward the front, not to the very top. A preference at index 3 is removed
		/// and reinserted at 2.
		/// </summary>
		public void MoveToTop()
		{
			if(parent == null)
				return;

			int currentIndex = parent.IndexOf(this);

			// Index 0 is already first, and -1 means the preference is not in the list; both leave
			// it unchanged.
			if(currentIndex < 1)
				return;

			parent.RemoveAt(currentIndex);

			parent.InsertAt(this, --currentIndex);
		}

		/// <summary>
		/// Moves one slot toward the end. A preference at index 1 in a list of 4 is reinserted at
		/// 2; the last one stays put.
		/// </summary>
		public void MoveToBottom()
		{
			if(parent == null)
				return;

			int currentIndex = parent.IndexOf(this);

			if((currentIndex + 1) == parent.Count)
				return;

			// After RemoveAt the list is one shorter, so inserting at currentIndex + 1 lands
			// exactly one slot further back.
			parent.RemoveAt(currentIndex);

			parent.InsertAt(this, ++currentIndex);
		}

		public override string ToString()
		{
			return Name;
		}
		#endregion
	}

	public class GridColumnPrefCollection
	{
		GridReportWrapper parent;
		ArrayList list = new ArrayList();

		public GridColumnPrefCollection(GridReportWrapper parent)
		{
			if(parent == null)
				throw new ArgumentNullException("parent");

			this.parent = parent;
		}

		#region Properties
		public GridReportWrapper Parent
		{
			get { return parent;}
		}

		public int Count
		{
			get {return list.Count;}
		}
		#endregion

		#region Methods
		public void Clear()
		{
			list.Clear();
		}
	
		/// <summary>
		/// Duplicates are not checked, so two preferences may share a name.
		/// </summary>
		public void Add(GridColumnPref gcp)
		{
			if(gcp == null)
				throw new ArgumentNullException("gcp");

			gcp.parent = this;

			list.Add(gcp);
		}

		public void Remove(GridColumnPref gcp)
		{
			if(gcp == null)
				throw new ArgumentNullException("gcp");

			gcp.parent = null;
			
			list.Remove(gcp);
		}

		public GridColumnPref this[int index]
		{
			get 
			{	
				if(index < 0 | index > list.Count)
					throw new ArgumentOutOfRangeException("Index");

				return (GridColumnPref) list[index];
			}
		}

		public bool Contains(string name)
		{
			for(int i=0; i<list.Count; i++)
			{
				// Exact, case-sensitive comparison by name, scanning from the front.
				if(((GridColumnPref)list[i]).Name == name)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the first preference with that name, or null when none matches.
		/// </summary>
		public GridColumnPref Find(string name)
		{
			for(int i=0; i<list.Count; i++)
			{
				if(((GridColumnPref)list[i]).Name == name)
					return (GridColumnPref)list[i];
			}
			return null;
		}

		public int IndexOf(GridColumnPref gcp)
		{
			return list.IndexOf(gcp);
		}

		public void InsertAt(GridColumnPref gcp, int index)
		{
			if(gcp == null)
				throw new ArgumentNullException("gcp");

			gcp.parent = this;

			list.Insert(index, gcp);
		}

		public void RemoveAt(int index)
		{
			list.RemoveAt(index);
		}
		#endregion
	}
}
