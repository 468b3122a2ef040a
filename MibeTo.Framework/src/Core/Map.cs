using System;
using System.Collections;
using MibeTo.Framework.Manager;

namespace MibeTo.Framework.Core
{
	/// <summary>
	/// A plan of the cellar: racks laid out at a position and a size. The racks are kept in the
	/// map's own record, which has room for a fixed number of them; the last one is drawn on top.
	/// </summary>
	public class Map : BaseObject
	{
		/// <summary>
		/// Room in the record for this many racks.
		/// </summary>
		private const int CAPACITY = 20;

		private string m_name = string.Empty;
		private ArrayList m_racks = new ArrayList();
		private int m_updating = 0;
		private bool m_changed = false;

		public event EventHandler Changed;

		internal Map()
		{
		}

		public override ObjectType ObjectType
		{
			get { return ObjectType.Map; }
		}

		/// <summary>
		/// A 50-character name, a count byte and 12 bytes for each rack of the capacity.
		/// </summary>
		public override ushort Length
		{
			get { return (ushort)(base.Length + 50 + 1 + CAPACITY * 12); }
		}

		public string Name
		{
			get { return m_name; }
			set
			{
				m_name = Utils.EnsureString(value, 50);
				OnChanged();
			}
		}

		public override string ToString()
		{
			return m_name;
		}

		public int Count
		{
			get { return m_racks.Count; }
		}

		public ArrayList GetMaps()
		{
			return new ArrayList(m_racks);
		}

		public bool CanAdd()
		{
			return m_racks.Count < CAPACITY;
		}

		public void Add(MapRackInfo info)
		{
			m_racks.Add(info);
			OnChanged();
		}

		public void Remove(MapRackInfo info)
		{
			m_racks.Remove(info);
			OnChanged();
		}

		internal void MoveTo(MapRackInfo info, bool front)
		{
			m_racks.Remove(info);
			if(front)
			{
				m_racks.Add(info);
			}
			else
			{
				m_racks.Insert(0, info);
			}
			OnChanged();
		}

		public void Delete()
		{
			SetState(ObjectState.Delete);
			Save();
		}

		/// <summary>
		/// Changes made until EndUpdate raise Changed once, at EndUpdate.
		/// </summary>
		public void BeginUpdate()
		{
			m_updating++;
		}

		public void EndUpdate()
		{
			if(m_updating > 0)
			{
				m_updating--;
			}
			if(m_updating == 0 && m_changed)
			{
				m_changed = false;
				if(Changed != null)
				{
					Changed(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Marks the map as updated and raises Changed, or keeps it for EndUpdate.
		/// </summary>
		internal void OnChanged()
		{
			SetState(ObjectState.Update);
			m_changed = true;
			if(m_updating == 0)
			{
				EndUpdate();
			}
		}

		internal override bool Write(BytesManager manager)
		{
			base.Write(manager);
			manager.Write(m_name.PadRight(50, ' '));
			manager.Write((byte)m_racks.Count);
			for(int i = 0; i < CAPACITY; i++)
			{
				if(i < m_racks.Count)
				{
					((MapRackInfo)m_racks[i]).Write(manager);
				}
				else
				{
					manager.Move(12);
				}
			}
			return true;
		}

		internal override bool Load(BytesManager manager)
		{
			base.Load(manager);
			m_name = manager.GetString(50);
			int count = manager.GetByte();
			m_racks.Clear();
			for(int i = 0; i < count; i++)
			{
				MapRackInfo info = new MapRackInfo(this);
				info.Load(manager);
				m_racks.Add(info);
			}
			return true;
		}
	}

	/// <summary>
	/// A rack placed on a map.
	/// </summary>
	public class MapRackInfo
	{
		private Map m_map;
		private string m_rackUid = "0000";
		private ushort m_x = 0;
		private ushort m_y = 0;
		private ushort m_width = 0;
		private ushort m_height = 0;

		public MapRackInfo(Map map)
		{
			m_map = map;
		}

		/// <summary>
		/// The rack, looked up in the cellar; null when it no longer exists.
		/// </summary>
		public Rack Rack
		{
			get { return (Rack)m_map.Cellar.Get(ObjectType.Rack, m_rackUid); }
			set
			{
				m_rackUid = value.SystemUID;
				m_map.OnChanged();
			}
		}

		/// <summary>
		/// False once the rack was deleted.
		/// </summary>
		public bool IsValid
		{
			get { return Rack != null; }
		}

		public ushort X
		{
			get { return m_x; }
			set { m_x = value; m_map.OnChanged(); }
		}

		public ushort Y
		{
			get { return m_y; }
			set { m_y = value; m_map.OnChanged(); }
		}

		public ushort Width
		{
			get { return m_width; }
			set { m_width = value; m_map.OnChanged(); }
		}

		public ushort Height
		{
			get { return m_height; }
			set { m_height = value; m_map.OnChanged(); }
		}

		public void BringToFront()
		{
			m_map.MoveTo(this, true);
		}

		public void SendToBack()
		{
			m_map.MoveTo(this, false);
		}

		internal void Write(BytesManager manager)
		{
			manager.Write(m_rackUid);
			manager.Write(m_x);
			manager.Write(m_y);
			manager.Write(m_width);
			manager.Write(m_height);
		}

		internal void Load(BytesManager manager)
		{
			m_rackUid = manager.GetString(4);
			m_x = manager.GetShort();
			m_y = manager.GetShort();
			m_width = manager.GetShort();
			m_height = manager.GetShort();
		}
	}
}
