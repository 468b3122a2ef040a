using System;
using System.Globalization;
using System.IO;
using MibeTo.Framework.Manager;

namespace MibeTo.Framework.Core
{
	/// <summary>
	/// Where a record of an index table sits in the file: its uid, its parent's uid and the
	/// position of its data.
	/// </summary>
	internal class Index
	{
		private string m_primaryKey;
		private string m_foreignKey;
		private long m_offset;

		public Index(string primaryKey, string foreignKey, long offset)
		{
			m_primaryKey = primaryKey;
			m_foreignKey = foreignKey;
			m_offset = offset;
		}

		public string PrimaryKey
		{
			get { return m_primaryKey; }
		}

		public string ForeignKey
		{
			get { return m_foreignKey; }
		}

		public long Offset
		{
			get { return m_offset; }
		}
	}

	/// <summary>
	/// Reads a cellar file record by record: a header (code and length), then its data.
	/// </summary>
	internal class DocumentReader
	{
		private FileStream m_stream = null;
		private RecordHeader m_header;
		private BytesManager m_data = null;

		public void Open(string path)
		{
			// Writers open the file on their own while it is read, so it is shared.
			m_stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
		}

		/// <summary>
		/// Reads the 4 bytes of the next record header; false at the end of the file.
		/// </summary>
		public bool ReadHeader()
		{
			byte[] b = new byte[4];
			if(m_stream.Read(b, 0, 4) != 4)
			{
				return false;
			}
			m_header = new RecordHeader(BitConverter.ToUInt16(b, 0), BitConverter.ToUInt16(b, 2));
			return true;
		}

		/// <summary>
		/// Reads the data of the record whose header was just read; false if the file ends first.
		/// </summary>
		public bool ReadData()
		{
			byte[] b = new byte[m_header.Length];
			if(m_stream.Read(b, 0, b.Length) != b.Length)
			{
				return false;
			}
			m_data = new BytesManager(b);
			return true;
		}

		public RecordHeader RecordHeader
		{
			get { return m_header; }
		}

		public BytesManager Data
		{
			get { return m_data; }
		}

		/// <summary>
		/// Position in the file, that is of the data right after ReadHeader.
		/// </summary>
		public long Position
		{
			get { return m_stream.Position; }
		}

		public void Close()
		{
			if(m_stream != null)
			{
				m_stream.Close();
				m_stream = null;
			}
		}
	}

	/// <summary>
	/// The header record of a cellar file (code 11): the version that wrote it, the name and
	/// description of the cellar, and its identity.
	/// </summary>
	internal class DocumentInfo : BaseObject
	{
		private byte m_majorVersion = 0;
		private byte m_minorVersion = 0;
		private string m_name = string.Empty;
		private string m_description = string.Empty;
		private string m_identifier = Guid.NewGuid().ToString();

		public override ObjectType ObjectType
		{
			get { return ObjectType.Header; }
		}

		/// <summary>
		/// Fixed, since the header is rewritten in place: 2 version bytes, a 50-character name, a
		/// 200-character description and a 36-character identifier.
		/// </summary>
		public override ushort Length
		{
			get { return (ushort)(base.Length + 288); }
		}

		public byte MajorVersion
		{
			get { return m_majorVersion; }
		}

		public byte MinorVersion
		{
			get { return m_minorVersion; }
		}

		public string Name
		{
			get { return m_name; }
		}

		public string Description
		{
			get { return m_description; }
		}

		public string Identifier
		{
			get { return m_identifier; }
		}

		internal void SetVersion(byte major, byte minor)
		{
			m_majorVersion = major;
			m_minorVersion = minor;
			SetState(ObjectState.Update);
		}

		internal void SetInfos(string name, string description)
		{
			m_name = Utils.EnsureString(name, 50);
			m_description = Utils.EnsureString(description, 200);
			SetState(ObjectState.Update);
		}

		internal void GenerateNewID()
		{
			m_identifier = Guid.NewGuid().ToString();
			SetState(ObjectState.Update);
		}

		internal override bool Write(BytesManager manager)
		{
			base.Write(manager);
			manager.Write(m_majorVersion);
			manager.Write(m_minorVersion);
			manager.Write(m_name.PadRight(50, ' '));
			manager.Write(m_description.PadRight(200, ' '));
			manager.Write(m_identifier.PadRight(36, ' '));
			return true;
		}

		internal override bool Load(BytesManager manager)
		{
			base.Load(manager);
			m_majorVersion = manager.GetByte();
			m_minorVersion = manager.GetByte();
			m_name = manager.GetString(50);
			m_description = manager.GetString(200);
			m_identifier = manager.GetString(36);
			return true;
		}
	}

	/// <summary>
	/// Dates are stored as 10 characters, year-month-day.
	/// </summary>
	internal class DateTimeUtility
	{
		private const string FORMAT = "yyyy-MM-dd";

		public static string Get(DateTime date)
		{
			return date.ToString(FORMAT, CultureInfo.InvariantCulture);
		}

		public static DateTime Get(string date)
		{
			return DateTime.ParseExact(date.Trim(), FORMAT, CultureInfo.InvariantCulture);
		}
	}
}
