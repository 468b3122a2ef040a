/*
 * Models a storage rack as a grid of Columns by Rows slots, each slot a RackItem found by scanning
 * the collection for its column and row. Layout setters are internal and are driven by
 * RackBuilder, which sets controlByBuilder. Write throws unless that flag is set, so saving goes
 * through a builder or through Delete, which raises the flag itself. Save writes the rack first
 * and then every slot, and the Change event fires only while EnableEvents is true.
 */
using System;

using MibeTo.Framework.Manager;
using MibeTo.Framework.Core;	

namespace MibeTo.Framework.Core
{
	public class Rack:BaseObject
	{
		/// <summary>
		/// Liste des items de l'emplacement.
		/// </summary>
		private RackItemCollection m_items;

		public event EventHandler Change;

		#region m_variable
		private byte m_columns = 0;
		private byte m_rows = 0;
		private byte m_rowSpace = 0;	/* Espace entre les lignes */
		private byte m_columnSpace = 0; /* Espace entre les colonnes */
		private string m_name = string.Empty;
		private RackType m_rackType = RackType.Default;
		private RackNamingType m_naming = RackNamingType.BothLetter;
		private byte m_order = 1;
		private StartLegendPositionType startLegendPosition = StartLegendPositionType.Default;
		private byte reserveForUse3 = 1;
		private byte reserveForUse4 = 1;
		private bool m_enableEvents = true;
		#endregion

		/// <summary>
		/// Write checks this gate; RackBuilder sets it when it opens the rack and clears it in
		/// Close.
		/// </summary>
		internal bool controlByBuilder = false;
		
		internal Rack()
        {
            m_items = new RackItemCollection();
		}

		#region internal events
		internal void FireChange()
		{
			if(m_enableEvents)
			{
				// The event is raised only when events are enabled and someone has subscribed;
				// Delete turns events off while it clears the slots.
				if(Change != null) Change(this, EventArgs.Empty);
			}
		}
		#endregion

		#region events propertys
		public bool EnableEvents
		{
			get{return m_enableEvents;}
			set
			{
				if(m_enableEvents != value)
				{
					m_enableEvents = value;
				}
			}
		}
		#endregion

		#region item

		public RackItem Get(byte column, byte row)
		{
			return m_items[column, row];
		}

		public bool Exist(byte column, byte row)
		{
			return m_items[column, row] != null;
		}

		public bool ExistWine(byte column, byte row)
		{
			// A cell counts as holding wine only when a slot exists there and is not empty; a
			// missing slot and an empty slot both give false.
			RackItem ri = m_items[column, row];
			if(ri != null)
			{
				if(ri.IsEmpty == false)
				{
					ri = null;
					return true;
				}
			}
			ri = null;
			return false;
		}

		internal void Add(RackItem ri)
		{
			m_items.Add(ri);
		}

		/// <summary>
		/// Returns the existing slot if there is one, so calling twice for the same cell never adds
		/// a duplicate. A new slot gets the cellar, New state and its position before it joins the
		/// collection. It takes (column, row), the reverse of RemoveRackItem.
		/// </summary>
		internal RackItem CreateRackItem(byte column, byte row)
        {
			RackItem item = this.Get(column, row);
            if (item == null)
            {
				item = new RackItem(this);
				item.SetCellar(this.Cellar);
				item.SetState(ObjectState.New);
				item.SetPosition(column, row);
				this.Add(item);
			}
			return item;
		}

		/// <summary>
		/// Takes (row, column) while Get takes (column, row); the swap below keeps them matched.
		/// The slot is deleted from storage at once, not at the next rack Save.
		/// </summary>
		internal void RemoveRackItem(byte row, byte column)
		{
			RackItem ri = this.Get(column, row);
			if(ri != null)
			{
				ri.SetState(ObjectState.Delete);
				ri.Save();
				m_items.Remove(ri);
			}
		}

		public RackItemCollection FindByWine(Wine w)
		{
			RackItemCollection result = new RackItemCollection();
			for(int i=0;i<m_items.Count;i++)
			{
				// Compares each slot's Wine with w using ==. The result is a new collection, so
				// removing slots from it leaves the rack untouched.
				if(m_items[i].Wine == w)
				{
					result.Add(m_items[i]);
				}
			}
			return result;
		}
		#endregion

		#region rack type

		public RackType RackType
		{
			get{return m_rackType;}
		}

		internal void SetRackType(RackType rt)
		{
			m_rackType = rt;
			this.SetState(ObjectState.Update);
		}

		#endregion

		#region size

		public byte Columns
		{
			get{return m_columns;}
		}

		internal void SetColumns(byte value)
		{
			m_columns = value;
			this.SetState(ObjectState.Update);
		}


		public byte Rows
		{
			get{return m_rows;}
		}

		/// <summary>
		/// Retourne la quantité d'items de l'emplacement.
		/// </summary>
		public int Count
		{
			get{return m_items.Count;}
		}

		internal bool AllowRemoveColumns(byte start)
		{
			// Scans every row of the columns from start up to the current count; for example,
			// shrinking 10 columns to 8 checks columns 8 and 9.
			for(int i = start; i < this.Columns; i++)
			{
				for(int j = 0; j < this.Rows; j++)
				{
					if(this.ExistWine((byte)i, (byte)j)) return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Deletes and saves the slots beyond start but leaves m_columns unchanged. Because it
		/// loops up to Columns, the caller must lower the count only afterwards.
		/// </summary>
		internal void TrimToColumns(byte start)
		{
			for(int i = start; i < this.Columns; i++)
			{
				for(int j = 0; j < this.Rows; j++)
				{
					RackItem item = this.Get((byte)i, (byte)j);
					if(item != null)
					{
						item.SetState(ObjectState.Delete);
						item.Save();
						m_items.Remove(item);
					}
				}
			}
		}

		internal bool AllowRemoveRows(byte start)
		{
			// Here i walks rows and j walks columns, so ExistWine and Get receive (j, i) to keep
			// their (column, row) order.
			for(int i = start; i < this.Rows; i++)
			{
				for(int j = 0; j < this.Columns; j++)
				{
					if(this.ExistWine((byte)j, (byte)i)) return false;
				}
			}
			return true;
		}

		internal void TrimToRows(byte start)
		{
			for(int i = start; i < this.Rows; i++)
			{
				for(int j = 0; j < this.Columns; j++)
				{
					RackItem item = this.Get((byte)j, (byte)i);
					if(item != null)
					{
						item.SetState(ObjectState.Delete);
						item.Save();
						m_items.Remove(item);
					}
				}
			}
		}

		internal void SetRows(byte value)
		{
			m_rows = value;
			this.SetState(ObjectState.Update);
		}
		#endregion

		#region sapce

		public byte ColumnSpace
		{
			get{return m_columnSpace;}
		}

		public RackNamingType NamingType
		{
			get{ return m_naming;}
		}

		public StartLegendPositionType StartLegendPosition
		{
			get{return this.startLegendPosition;}
		}

		internal void SetStartLegendType(StartLegendPositionType value)
		{
			this.startLegendPosition = value;
			this.SetState(ObjectState.Update);
		}

		internal void SetNamingType(RackNamingType value)
		{
			m_naming = value;
			this.SetState(ObjectState.Update);
		}

		internal void SetColumnSpace(byte value)
		{
			m_columnSpace = value;
			this.SetState(ObjectState.Update);
		}

		public byte RowSpace
		{
			get{return m_rowSpace;}
		}

		internal void SetRowSpace(byte value)
		{
			m_rowSpace = value;
			this.SetState(ObjectState.Update);
		}
		#endregion
		
		public override ObjectType ObjectType
		{
			get{return ObjectType.Rack;}
		}

		public override UInt16 Length
		{
			// 60 is the width Write produces: ten single bytes plus 50 name characters.
			get{return (UInt16)(base.Length + 60);}
		}

		public string Name
		{
			get{return m_name;}
		}

		internal void SetName(string name)
		{
			m_name = Utils.EnsureString(name, 50);
			this.SetState(ObjectState.Update);
		}

		internal override bool Write(BytesManager manager)
		{
			// Without the builder flag the rack refuses to serialise, so a rack edited outside
			// RackBuilder or Delete cannot be written.
			if(this.controlByBuilder == true)
			{
				base.Write(manager);
				manager.Write(m_columns);
				manager.Write(m_rows);
				manager.Write(m_rowSpace);
				manager.Write(m_columnSpace);
				manager.Write((byte)m_rackType);
				manager.Write((byte)m_naming);
				manager.Write(m_name.PadRight(50, ' '));
				manager.Write(m_order);
				manager.Write((byte)this.startLegendPosition);
				manager.Write(this.reserveForUse3);
				manager.Write(this.reserveForUse4);
			}
			else
			{
				throw new Exception("Impossible d'appeler la méthode Write de l'objet Rack");
			}
			return true;
		}

		/// <summary>
		/// Reads the same sequence as Write up to the legend position; the two reserved bytes are
		/// not read and keep their initial value of 1.
		/// </summary>
		internal override bool Load(BytesManager manager)
		{
			base.Load(manager);
			m_columns = manager.GetByte();
			m_rows = manager.GetByte();
			m_rowSpace = manager.GetByte();
			m_columnSpace = manager.GetByte();
			m_rackType = (RackType)manager.GetByte();
			m_naming = (RackNamingType)manager.GetByte();
			m_name = manager.GetString(50);
			m_order = manager.GetByte();
			this.startLegendPosition = (StartLegendPositionType)manager.GetByte();
			return true;	
		}

		public override string ToString()
		{
			return m_name;
		}

		/// <summary>
		/// The slots are saved with their rack, after it, so a new rack has its uid before them.
		/// </summary>
		public override void Save()
		{
			base.Save();
			for(int i=0;i<m_items.Count;i++)
			{
				m_items[i].Save();
			}
		}

		internal void SetOrder(byte value)
		{
			m_order = value;
			this.SetState(ObjectState.Update);
		}

		/// <summary>
		/// Get the Order value.
		/// </summary>
		public byte Order
		{
			get{return m_order;}
		}

		public bool IsEmpty
		{
			get
			{
				for(int i=0;i<m_items.Count;i++)
				{
					if(m_items[i].IsEmpty == false)
						return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Supprime, si vide sinon il ne fait rien, de la cave
		/// </summary>
		public void Delete()
		{
			// A rack that holds any wine is left alone, and no error is raised.
			if(this.IsEmpty)
			{
				// Write throws unless this flag is set, so Delete raises it for its own Save and
				// lowers it at the end.
				this.controlByBuilder = true;
				this.m_enableEvents = false;
				for(int i=0;i<m_items.Count;i++)
				{
					m_items[i].SetState(ObjectState.Delete);
					m_items[i].Save();
				}
				// Clearing the slots before the rack's Save stops Save from saving the already
				// deleted slots again.
				m_items.Clear();
				this.m_enableEvents = true;
				this.SetState(ObjectState.Delete);
				this.Save();
				this.controlByBuilder = false;
			}
		}

		public float GetSpaceUsed()
		{
			if(m_items.Count > 0)
			{
				float totalUsed = 0;
				for(int i=0;i<m_items.Count;i++)
				{
					if(m_items[i].WineUID != "0000")
						totalUsed++;
				}
				// Returns the percentage of slots whose WineUID is set; for example, 5 filled out
				// of 25 gives 5 / 25 * 100 = 20. With no slots it returns 0 instead of dividing by
				// zero.
				return (float)(totalUsed / m_items.Count) * 100;
			}
			return 0;
		}

		public int GetSpace()
		{
			// Counts the slots that exist, which can be fewer than Columns × Rows because slots
			// are created and removed per cell.
			return m_items.Count;
		}

		public float GetSpaceUsedEx()
		{
			int totalUsed = 0;
			for(int i=0;i<m_items.Count;i++)
			{
				if(m_items[i].WineUID != "0000")
					totalUsed++;
			}
			// Counts the same filled slots as GetSpaceUsed but returns the raw number, not a
			// percentage.
			return (float)totalUsed;
		}
	}
}
