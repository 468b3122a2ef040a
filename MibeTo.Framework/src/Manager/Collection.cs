using System;
using System.Text;
using System.Collections;
using MibeTo.Framework.Core;
using MibeTo.Framework.Interface;

namespace MibeTo.Framework.Manager
{
	/// <summary>
	/// Maipulationd de byte[]. 
	/// </summary>
	public class BytesManager
	{
		/// <summary>
		/// The buffer is never grown, so every Write must fit in the remaining space or Array.Copy
		/// and the indexer throw.
		/// </summary>
		private byte[] m_bytes;
		/// <summary>
		/// Reads and writes share this one cursor, so switching between them without Move continues
		/// from wherever the last call stopped.
		/// </summary>
		private int m_position;
		
		/// <summary>
		/// Instanciate <see cref="BytesManager" /> object
		/// </summary>
		/// <param name="size">Size of the array</param>
		public BytesManager(int size)
		{
			// We create data container
			m_bytes = new byte[size];
			m_position = 0;
		}

		/// <summary>
		/// Instanciate <see cref="BytesManager" /> object
		/// </summary>
		public BytesManager(byte[] bytes)
		{
			// We create data container
			m_bytes = bytes;
			m_position = 0;
		}

		/// <summary>
		/// Returns byte[] that the object encapsulate
		/// </summary>
		public byte[] GetBytes()
		{
			return m_bytes;
		}

		/// <summary>
		/// Returns from binary
		/// </summary>
		/// <param name="start">The start offset</param>
		public byte[] GetBytes(int start)
		{
			// The copy runs from start to the end of the buffer whatever the cursor says; for a
			// 10-byte buffer and start 4 it returns 6 bytes.
			byte[] bTemp = new byte[m_bytes.Length - start];
			Array.Copy(m_bytes, start, bTemp, 0, bTemp.Length);

			return bTemp;
		}

		/// <summary>
		/// Current position in the array
		/// </summary>
		public int Position
		{
			get {return m_position;}
		}

		/// <summary>
		/// Writes <see cref="String" /> value
		/// </summary>
		/// <param name="value">String value to write</param>
		public void Write(string value)
		{
			// The string goes out in the Western code page, one byte a character, with no length
			// prefix, so a reader must know the byte count and use the same code page.
			this.Write(Encoding.GetEncoding(1252).GetBytes(value));
		}

		/// <summary>
		/// Writes <see cref="Boolean" /> value
		/// </summary>
		/// <param name="value"><see cref="Boolean" /> value to write</param>
		public void Write(bool value)
		{
			// Stores 1 for true and 0 for false in a single byte.
			m_bytes[m_position] = Convert.ToByte(value);
			m_position++;
		}

		/// <summary>
		/// Writes <see cref="Byte" /> value
		/// </summary>
		/// <param name="value"><see cref="Byte" /> value to write</param>
		public void Write(byte value)
		{
			m_bytes[m_position] = value;
			m_position++;
		}

		/// <summary>
		/// Write
		/// </summary>
		/// <param name="value">Write</param>
		public void Write(ushort value)
		{
			// BitConverter uses the machine byte order, so buffers move between machines only if
			// both use the same order.
			this.Write(BitConverter.GetBytes(value));
		}

		/// <summary>
		/// Write
		/// </summary>
		/// <param name="value">Write</param>
		public void Write(float value)
		{
			this.Write(BitConverter.GetBytes(value));
		}

		/// <summary>
		/// Write
		/// </summary>
		/// <param name="value">Write</param>
		public void Write(ulong value)
		{
			this.Write(BitConverter.GetBytes(value));
		}

		/// <summary>
		/// Write
		/// </summary>
		/// <param name="b">Write</param>
		public void Write(byte[] b)
		{
			// The cursor advances by the full array length; an empty array writes nothing and
			// leaves the cursor unchanged.
			Array.Copy(b, 0, m_bytes, m_position, b.Length);
			m_position += b.Length;
		}

		/// <summary>
		/// Read a <see cref="String" /> in binary.
		/// </summary>
		public string GetString(int chars)
		{
			// The chars argument counts bytes; the cursor moves by exactly that count even when
			// Trim strips padding from the result.
			string sTemp = Encoding.GetEncoding(1252).GetString(m_bytes, m_position, chars);
			m_position += chars;
			return sTemp.Trim();
		}

		/// <summary>
		/// Read a <see cref="Boolean" /> value
		/// </summary>
		public bool GetBool()
		{
			// Any non-zero byte reads back as true.
			bool bTemp = Convert.ToBoolean(m_bytes[m_position]);
			m_position ++;
			return bTemp;
		}

		/// <summary>
		/// Read a <see cref="Byte" /> value
		/// </summary>
		public byte GetByte()
		{
			byte bTemp = m_bytes[m_position];
			m_position ++;
			return bTemp;
		}

		/// <summary>
		/// Read a <see cref="Short" /> value
		/// </summary>
		public ushort GetShort()
		{
			// Reads the 2 bytes that Write(ushort) produced, in the same machine byte order.
			ushort sTemp = BitConverter.ToUInt16(m_bytes, m_position);
			m_position += 2;
			return sTemp;
		}

		/// <summary>
		/// Read a <see cref="Float" /> value
		/// </summary>
		public float GetFloat()
		{
			// Reads the 4 bytes that Write(float) produced.
			float fTemp = BitConverter.ToSingle(m_bytes, m_position);
			m_position += 4;
			return fTemp;
		}

		/// <summary>
		/// Move cursor in the stream
		/// </summary>
		public void Move(int pos)
		{
			// The offset is relative and may be negative; it is not checked against the buffer
			// bounds.
			m_position += pos;
		}
	}

	/// <summary>
	/// Object collections manager
	/// </summary>
	internal class CollectionManager
	{
		private ArrayList m_list;
		
		/// <summary>
		/// Instanciate a <see cref="CollectionManager" /> object
		/// </summary>
		public CollectionManager()
		{
			// The set of codes is fixed here; a code not added below makes the indexer return
			// null.
			m_list = new ArrayList();
			m_list.Add(new ObjectCollection(10));
			((ObjectCollection)m_list[0]).addFastIndex = true;

			// The remaining collections use default flags; only the first one gets addFastIndex.
			m_list.Add(new ObjectCollection(102));
			m_list.Add(new ObjectCollection(105));
			m_list.Add(new ObjectCollection(106));
			m_list.Add(new ObjectCollection(103));
			m_list.Add(new ObjectCollection(104));
			m_list.Add(new ObjectCollection(100));
			m_list.Add(new ObjectCollection(101));
			m_list.Add(new ObjectCollection(61));
			m_list.Add(new ObjectCollection(60));
			m_list.Add(new ObjectCollection(50));
			m_list.Add(new ObjectCollection(85));
			m_list.Add(new ObjectCollection(86));
			ObjectCollection internalOne = new ObjectCollection(71);
			// Code 71 is the only collection marked for internal use.
			internalOne.internalUse = true;

			m_list.Add(internalOne);
		}
		
		public void CreateAll()
		{}

		/// <summary>
		/// Getter <see cref="ObjectCollection" />
		/// </summary>
		public ObjectCollection this[ushort code]
		{
			get
			{
				for (int i = 0; i < m_list.Count; i++)
				{
					// Linear search where the first match wins, so a duplicate code would hide any
					// later entry.
					if (((ObjectCollection)m_list[i]).Name == code)
					{
						return (ObjectCollection)m_list[i];
					}
				}
				return null;
			}
		}
		
		/// <summary>
		/// Release of the collections
		/// </summary>
		public void Clear()
		{
			// After Clear the list is null, so the indexer, Dispose or a second Clear will throw.
			m_list.Clear();
			m_list = null;
		}

		internal void Dispose()
		{
			// Each collection is disposed before the list is dropped; unlike Clear, this also
			// releases the collections themselves.
			for (int index = 0; index < m_list.Count; index++)
			{
				((ObjectCollection)m_list[index]).Dispose();
			}
			m_list.Clear();
			m_list = null;
		}
	}

	/// <summary>
	/// Keeps the registered observers and forwards change events to those that watch the object's
	/// type.
	/// </summary>
	internal class SpyManager
	{
		private ArrayList m_list = new ArrayList();

		public SpyManager()
		{
		}

		public void Register(ISpy spy)
		{
			// Duplicate registrations are ignored, so each observer is notified at most once per
			// change.
			if (!m_list.Contains(spy))
			{
				m_list.Add(spy);
			}
		}

		public void UnRegister(ISpy spy)
		{
			if (m_list.Contains(spy))
			{
				m_list.Remove(spy);
			}
		}

		public void Notify(BaseObject source, ActionType action)
		{
			// Registering or removing an observer from inside a Notify callback changes the list
			// during the loop, and the enumerator then throws.
			IEnumerator itrObj = m_list.GetEnumerator();

			ISpy spyStunt;
			while(itrObj.MoveNext())
			{
				spyStunt = (ISpy)itrObj.Current;
				// Only observers whose Contains accepts the source's ObjectType are called; source
				// must not be null.
				if (spyStunt != null && spyStunt.Contains(source.ObjectType))
				{
					spyStunt.Notify(source, action);
				}
			}

			itrObj = null;
		}
	}

	/// <summary>
	/// Index tables manager
	/// </summary>
	internal class TableIndexManager
	{
		private ArrayList m_list;
		
		// Constructor
		public TableIndexManager()
		{
			// We create data container
			m_list = new ArrayList();

			// Definition of the data container
			m_list.Add(new Table(70));
			m_list.Add(new Table(80));
			m_list.Add(new Table(81));
			m_list.Add(new Table(72));
		}

		/// <summary>
		/// Getter <see cref="Table" />
		/// </summary>
		public Table this[ushort code]
		{
			get
			{
				for (int i = 0; i < m_list.Count; i++)
				{
					// Linear search where the first match wins.
					if (((Table)m_list[i]).Code == code)
					{
						return (Table)m_list[i];
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Getter <see cref="Table" />
		/// </summary>
		internal Table this[Int32 index]
		{
			get
			{
				// Positional access in insertion order; an index outside 0 to Count-1 throws.
				return (Table)m_list[index];
			}
		}

		internal int Count
		{
			get
			{
				return m_list.Count;
			}
		}
		/// <summary>
		/// Release of the tables
		/// </summary>
		public void Clear()
		{
			// After Clear the list is null, so every other member of this class throws.
			m_list.Clear();
			m_list = null;
		}

		internal void Dispose()
		{
			// Each table is disposed before the list is dropped; unlike Clear, this also releases
			// the tables themselves.
			for (int index = 0; index < m_list.Count; index++)
			{
				((Table)m_list[index]).Dispose();
			}

			m_list.Clear();
			m_list = null;
		}
	}
}
