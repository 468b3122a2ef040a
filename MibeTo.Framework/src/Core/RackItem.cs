using System;
using MibeTo.Framework.Manager;

namespace MibeTo.Framework.Core
{
	/// <summary>
	/// One slot of a rack, empty or holding a bottle of a wine. It is created by RackBuilder and
	/// saved with its rack.
	/// </summary>
	public class RackItem : BaseObject
	{
		private Rack m_parent;
		private string m_parentUid = "0000";
		/// <summary>
		/// "0000" marks an empty slot.
		/// </summary>
		private string m_wineUid = "0000";
		private byte m_column = 0;
		private byte m_row = 0;

		internal RackItem(Rack parent)
		{
			m_parent = parent;
		}

		public override ObjectType ObjectType
		{
			get { return ObjectType.RackItem; }
		}

		/// <summary>
		/// The rack uid, the wine uid, the column and the row.
		/// </summary>
		public override ushort Length
		{
			get { return (ushort)(base.Length + 10); }
		}

		public Rack Parent
		{
			get { return m_parent; }
		}

		/// <summary>
		/// The uid of the rack; taken from the rack once it is linked, since a new rack gets its
		/// uid when it is saved.
		/// </summary>
		public string ParentUID
		{
			get { return m_parent != null ? m_parent.SystemUID : m_parentUid; }
		}

		internal void SetParent(Rack parent)
		{
			m_parent = parent;
		}

		public byte Column
		{
			get { return m_column; }
		}

		public byte Row
		{
			get { return m_row; }
		}

		internal void SetPosition(byte column, byte row)
		{
			m_column = column;
			m_row = row;
		}

		public string WineUID
		{
			get { return m_wineUid; }
		}

		public bool IsEmpty
		{
			get { return m_wineUid == "0000"; }
		}

		/// <summary>
		/// The wine in the slot, or null; null empties the slot. The wine's RackItems are left to
		/// the caller (RackItemWorkqueue).
		/// </summary>
		public Wine Wine
		{
			get
			{
				if(m_wineUid == "0000")
				{
					return null;
				}
				return (Wine)Cellar.Get(ObjectType.Wine, m_wineUid);
			}
			set
			{
				m_wineUid = value == null ? "0000" : value.SystemUID;
				SetState(ObjectState.Update);
			}
		}

		/// <summary>
		/// The label of the slot: the row then the column, each a letter from 'A' or a number
		/// from 1 as the rack's naming type says.
		/// </summary>
		public string GetLegend()
		{
			string row = Convert.ToChar(65 + m_row).ToString();
			string column = Convert.ToChar(65 + m_column).ToString();
			switch(m_parent.NamingType)
			{
				case RackNamingType.Number:
					row = Convert.ToString(m_row + 1);
					column = Convert.ToString(m_column + 1);
					break;
				case RackNamingType.NumberLetter:
					row = Convert.ToString(m_row + 1);
					break;
				case RackNamingType.BothLetter:
					break;
				default:
					column = Convert.ToString(m_column + 1);
					break;
			}
			return row + column;
		}

		/// <summary>
		/// Takes the bottle out: the slot is emptied and saved, and leaves the wine's RackItems.
		/// </summary>
		public void Consume()
		{
			Wine wine = this.Wine;
			this.Wine = null;
			Save();
			if(wine != null)
			{
				wine.RackItems.Remove(this);
				wine.FirePropertyChange("RackItems");
			}
			m_parent.FireChange();
		}

		/// <summary>
		/// Moves the bottle to the empty slot target, in this rack or another: the target takes
		/// the wine, this slot is emptied, both are saved and the wine's RackItems follow.
		/// </summary>
		public void MoveTo(RackItem target)
		{
			Wine wine = CheckTarget(target);
			target.Wine = wine;
			target.Save();
			this.Wine = null;
			Save();
			wine.RackItems.Remove(this);
			wine.RackItems.Add(target);
			wine.FirePropertyChange("RackItems");
			FireChanges(target);
		}

		/// <summary>
		/// Puts one more bottle of this slot's wine in the empty slot target; this slot keeps its
		/// bottle. Recording the purchase is left to the caller.
		/// </summary>
		public void CopyTo(RackItem target)
		{
			Wine wine = CheckTarget(target);
			target.Wine = wine;
			target.Save();
			wine.RackItems.Add(target);
			wine.FirePropertyChange("RackItems");
			FireChanges(target);
		}

		/// <summary>
		/// A bottle goes from a filled slot to an empty one only; returns the wine of this slot.
		/// </summary>
		private Wine CheckTarget(RackItem target)
		{
			if(target == null)
				throw new ArgumentNullException("target");
			Wine wine = this.Wine;
			if(wine == null)
				throw new InvalidOperationException("L'emplacement " + GetLegend() + " est vide.");
			if(!target.IsEmpty)
				throw new InvalidOperationException("L'emplacement " + target.GetLegend() + " est occupé.");
			return wine;
		}

		private void FireChanges(RackItem target)
		{
			m_parent.FireChange();
			if(target.Parent != m_parent)
			{
				target.Parent.FireChange();
			}
		}

		internal override bool Write(BytesManager manager)
		{
			base.Write(manager);
			manager.Write(ParentUID);
			manager.Write(m_wineUid);
			manager.Write(m_column);
			manager.Write(m_row);
			return true;
		}

		internal override bool Load(BytesManager manager)
		{
			base.Load(manager);
			m_parentUid = manager.GetString(4);
			m_wineUid = manager.GetString(4);
			m_column = manager.GetByte();
			m_row = manager.GetByte();
			return true;
		}
	}
}
