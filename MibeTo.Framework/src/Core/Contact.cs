/*
 * A contact record adds eight text fields after the BaseItem data, each stored at a fixed width.
 * Write and Load walk the same fields in the same order, and Length grows by their total so every
 * contact record has one size.
 */
using System;
using MibeTo.Framework.Manager;

namespace MibeTo.Framework.Core
{
	/// <summary>
	/// Base of the owners and providers: a named item with an address and ways to reach it.
	/// </summary>
	public class Contact : BaseItem
	{
		#region Variables
		private string m_email = string.Empty;
		private string m_fax = string.Empty;
		private string m_phone = string.Empty;
		private string m_web = string.Empty;
		private string m_city = string.Empty;
		private string m_zipCode = string.Empty;
		private string m_address1 = string.Empty;
		private string m_address2 = string.Empty;
		#endregion

		internal Contact() : base()
		{
		}

		#region Propriétés
		// Each value is cut to the width it gets in the record.
		public string Email
		{
			get { return m_email; }
			// Every setter marks the object Update, so the next save rewrites its record in place.
			set { m_email = Utils.EnsureString(value, 50); SetState(ObjectState.Update); }
		}
		public string Fax
		{
			get { return m_fax; }
			set { m_fax = Utils.EnsureString(value, 20); SetState(ObjectState.Update); }
		}
		public string Phone
		{
			get { return m_phone; }
			set { m_phone = Utils.EnsureString(value, 20); SetState(ObjectState.Update); }
		}
		public string Web
		{
			get { return m_web; }
			set { m_web = Utils.EnsureString(value, 100); SetState(ObjectState.Update); }
		}
		public string City
		{
			get { return m_city; }
			set { m_city = Utils.EnsureString(value, 50); SetState(ObjectState.Update); }
		}
		public string ZipCode
		{
			get { return m_zipCode; }
			set { m_zipCode = Utils.EnsureString(value, 10); SetState(ObjectState.Update); }
		}
		public string Address1
		{
			get { return m_address1; }
			set { m_address1 = Utils.EnsureString(value, 100); SetState(ObjectState.Update); }
		}
		public string Address2
		{
			get { return m_address2; }
			set { m_address2 = Utils.EnsureString(value, 100); SetState(ObjectState.Update); }
		}
		/// <summary>
		/// The widths add up to 450 characters on top of the base length: 50 email, 20 fax, 20
		/// phone, 100 web, 50 city, 10 zip code, and 100 for each address line.
		/// </summary>
		public override ushort Length
		{
			get { return (ushort)(base.Length + 450); }
		}
		#endregion

		#region Fonctions
		internal override bool Write(BytesManager manager)
		{
			base.Write(manager);
			// PadRight fills each value out to its width, and the setters have already cut longer
			// values, so each field takes exactly its width and Load finds the next one at the
			// right place.
			manager.Write(m_email.PadRight(50, ' '));
			manager.Write(m_fax.PadRight(20, ' '));
			manager.Write(m_phone.PadRight(20, ' '));
			manager.Write(m_web.PadRight(100, ' '));
			manager.Write(m_city.PadRight(50, ' '));
			manager.Write(m_zipCode.PadRight(10, ' '));
			manager.Write(m_address1.PadRight(100, ' '));
			manager.Write(m_address2.PadRight(100, ' '));
			return true;
		}
		internal override bool Load(BytesManager manager)
		{
			// Fields are read back in the order and widths Write used, and are assigned directly
			// so loading marks nothing as changed.
			base.Load(manager);
			m_email = manager.GetString(50);
			m_fax = manager.GetString(20);
			m_phone = manager.GetString(20);
			m_web = manager.GetString(100);
			m_city = manager.GetString(50);
			m_zipCode = manager.GetString(10);
			m_address1 = manager.GetString(100);
			m_address2 = manager.GetString(100);
			return true;
		}
		#endregion
	}
}
