using System;
using System.IO;
using MibeTo.Framework.Manager;

namespace MibeTo.Framework.Core
{
	/// <summary>
	/// A picture of a wine. Its record holds the bytes of the picture file, so it is the only
	/// record whose length varies. It is read only when asked for (Cellar.Get) and its bytes are
	/// dropped with Dispose.
	/// </summary>
	public class Image : BaseObject
	{
		private byte[] m_data = new byte[0];

		/// <summary>
		/// Largest picture file a record can hold: the record length (the 4-character uid and the
		/// bytes) is a ushort.
		/// </summary>
		public const int MaxFileLength = ushort.MaxValue - 4;

		internal Image()
		{
		}

		public override ObjectType ObjectType
		{
			get { return ObjectType.Image; }
		}

		public override ushort Length
		{
			get { return (ushort)(base.Length + m_data.Length); }
		}

		/// <summary>
		/// Takes the bytes of the picture file.
		/// </summary>
		public void SetPath(string file)
		{
			m_data = File.ReadAllBytes(file);
			SetState(ObjectState.Update);
		}

		/// <summary>
		/// The picture; the caller disposes it.
		/// </summary>
		public System.Drawing.Image GetImage()
		{
			return System.Drawing.Image.FromStream(new MemoryStream(m_data));
		}

		public void Dispose()
		{
			m_data = new byte[0];
		}

		internal override bool Write(BytesManager manager)
		{
			base.Write(manager);
			manager.Write(m_data);
			return true;
		}

		internal override bool Load(BytesManager manager)
		{
			base.Load(manager);
			m_data = manager.GetBytes(manager.Position);
			return true;
		}
	}
}
