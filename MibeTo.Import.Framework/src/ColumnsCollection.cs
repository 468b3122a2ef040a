using System;
using System.Collections;

namespace MibeTo.Import.Framework
{
	/// <summary>
	/// Collection de colonnes
	/// </summary>
	public class ColumnCollection : IColumnCollection
	{
		private EventHandler _listChanged;
		private bool readOnly=false;
		private ArrayList list = new ArrayList();
		private bool notifyEvent=true;

		public ColumnCollection(bool readOnly)
		{
			this.readOnly = readOnly;
		}

		#region Méthodes privées
		/// <summary>
		/// Verifie si la liste est en lecture seule
		/// </summary>
		private void AssertReadOnly()
		{
			if (this.readOnly)
			{
				throw new Exception("La liste est en lecture seule.");
			}
		}
		#endregion

		#region IColumnsCollection
		/// <summary>
		/// Lecture seule
		/// </summary>
		public bool ReadOnly
		{
			get
			{
				return this.readOnly;
			}
		}

		/// <summary>
		/// Nombre de colonnes
		/// </summary>
		public int Count
		{
			get
			{
				return this.list.Count;
			}
		}

		/// <summary>
		/// A column with a non-negative Index replaces the first existing one with the same Index;
		/// -1 means unindexed and always appends. The replacement goes at the end, not the old
		/// position.
		/// </summary>
		public void Add(IColumn column)
		{
			AssertReadOnly();

			if (column == null)
			{
				throw new ArgumentException("column");
			}

			int indexColumn = column.Index;

			if (indexColumn != -1)
			{
				for (int i=0;i<this.Count;i++)
				{
					if (this[i].Index == indexColumn)
					{
						this.list.RemoveAt(i);
						break;
					}
				}
			}

			this.list.Add(column);

			OnListChanged();
		}

		#region Methodes inernes
		/// <summary>
		/// Indique si les evenements peuvent être notifiés
		/// </summary>
		protected internal bool NotifyEvent
		{
			get
			{
				return this.notifyEvent;
			}
			set
			{
				this.notifyEvent = value;
			}
		}

		/// <summary>
		/// Ajoute une colonne sans notifier
		/// </summary>
		protected internal void __Add(IColumn column)
		{
			if (column == null)
			{
				throw new ArgumentException("column");
			}

			this.list.Add(column);
		}

		/// <summary>
		/// Supprime une colonne sans notifier
		/// </summary>
		protected internal void __Remove(IColumn column)
		{
			if (column == null)
			{
				throw new ArgumentException("column");
			}

			this.list.Remove(column);
		}

		/// <summary>
		/// Merge une collection dans cette collection
		/// </summary>
		/// <param name="columns"></param>
		internal void Merge(ColumnCollection columns)
		{
			// test les arguments
			if (columns == null)
				throw new ArgumentNullException("columns");
			
			// merge
			for (int i=0;i<columns.Count;i++)
			{
				IColumn c = columns[i];
				if (Contains(c))
				{
					// notifie pas le parent de la suppression
					columns.__Remove(c);
					// Steps back so the item shifted into slot i after removal is not skipped.
					i--;
				}
			}
		}
		#endregion
		
		public bool Contains(IColumn column)
		{
			if (column == null)
			{
				throw new ArgumentNullException("column");
			}

			// ArrayList.Contains uses Equals, so this is reference identity unless IColumn types
			// override it.
			return this.list.Contains(column);
		}
		
		public void Remove(IColumn column)
		{
			AssertReadOnly();

			if (column == null)
			{
				throw new ArgumentException("column");
			}

			this.list.Remove(column);

			OnListChanged();

		}
		
		public IColumn this[int index]
		{
			get
			{
				if ((index > -1) && (index < this.list.Count))
				{
					return (IColumn)this.list[index];
				}
				else
				{
					throw new ArgumentOutOfRangeException("index");
				}
			}
		}

		/// <summary>
		/// Changement de liste ou objet
		/// </summary>
		public event EventHandler ListChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this._listChanged += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this._listChanged -= value;
			}
		}

		protected void OnListChanged()
		{
			if ((NotifyEvent) && (_listChanged != null))
			{
				_listChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Sorts in place without raising ListChanged.
		/// </summary>
		public void Sort()
		{
			list.Sort(new ColumnComparer());
		}
		#endregion
	}

	/// <summary>
	/// Classe de tri des colonnes
	/// </summary>
	public class ColumnComparer : IComparer
	{
		#region IComparer

		/// <summary>
		/// Orders by ascending Priority, then by Name with culture-sensitive comparison; both
		/// arguments must be IColumn, otherwise the cast throws.
		/// </summary>
		public int Compare(object x, object y)
		{
			IColumn col1 = (IColumn)x;
			IColumn col2 = (IColumn)y;

			// Compare les priorités
			int diff = col1.Priority.CompareTo(col2.Priority);

			if (diff == 0)
			{
				// Compare les noms
				diff = String.Compare(col1.Name,col2.Name);
			}

			return diff;
		}

		#endregion
	}
}
