/*
 * A cuvee record holds the uid of its wine and a name of up to 60 characters. Cellar.Open collects
 * the cuvees and links each one to its wine through WineUID once every record has been read.
 */
using System;
using MibeTo.Framework.Manager;

namespace MibeTo.Framework.Core
{
	/// <summary>
	/// The cuvee name of a wine, kept in its own record linked to the wine.
	/// </summary>
	internal class Cuvee : BaseObject
	{
		private string m_wineUid = "0000";
		private string m_name = string.Empty;

		internal Cuvee()
		{
		}

		public override ObjectType ObjectType
		{
			get { return ObjectType.Cuvee; }
		}

		public override ushort Length
		{
			// 4 characters of wine uid plus the 60-character padded name.
			get { return (ushort)(base.Length + 4 + 60); }
		}

		internal string WineUID
		{
			get { return m_wineUid; }
		}

		internal void SetParent(Wine wine)
		{
			// Only copies the wine's uid; the state is left as it is.
			m_wineUid = wine.SystemUID;
		}

		public string Name
		{
			get { return m_name; }
			set
			{
				m_name = Utils.EnsureString(value, 60);
				SetState(ObjectState.Update);
			}
		}

		internal override bool Write(BytesManager manager)
		{
			base.Write(manager);
			manager.Write(m_wineUid);
			manager.Write(m_name.PadRight(60, ' '));
			return true;
		}

		internal override bool Load(BytesManager manager)
		{
			base.Load(manager);
			m_wineUid = manager.GetString(4);
			m_name = manager.GetString(60);
			return true;
		}
	}
}
