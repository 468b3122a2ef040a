/*
 * Holds one purchase or consumption entry for a wine, with links to the wine and the provider kept
 * only as uid strings, where "0000" means no link. Every setter marks the object for update
 * through SetState, and Wine and Provider are looked up through the Cellar on each read. Load and
 * Write move the same fields in the same fixed-width order, and Length must stay equal to their
 * total width.
 */
using System;

using MibeTo.Framework.Manager;
using MibeTo.Framework.Core;	

namespace MibeTo.Framework.Core
{
	public class PurchaseSales : BaseObject, MibeTo.Framework.Interface.IIndexContainer
	{
		private DateTime m_date = DateTime.Now;
		private string m_comment = string.Empty;
		private byte m_purchaseBottle = 0;
		private byte m_consumeBottle = 0;
		private float m_price = 0;
		private string m_providerUid = "0000";
		private string m_wineUid = "0000";

		/// <summary>
		/// Links the entry to its wine by copying the parent's SystemUID; the parameterless
		/// constructor keeps the "0000" uid until Load replaces it.
		/// </summary>
		internal PurchaseSales(Wine parent)
		{
			m_wineUid = parent.SystemUID;
		}

		
		internal PurchaseSales()
		: base()
		{
			
		}
		
		public override ObjectType ObjectType
		{
			get{ return ObjectType.PurchaseSales; }
		}

		public override UInt16 Length
		{
			// 279 is the width of the fields Write adds: 4 + 4 uid characters, 10 date characters,
			// 4 for the float price, 1 + 1 bottle bytes and 255 comment characters.
			get{return Convert.ToUInt16(base.Length + 279);}
		}
		#region purchase

		public float Price
		{
			get{return m_price;}
			set
			{
				m_price = value;
				base.SetState(ObjectState.Update);
			}
		}

		public float Amount
		{
			// Gives the total cost of the purchase; for example, price 12.5 with 6 purchased
			// bottles gives 75. Consumed bottles play no part.
			get{return m_price * m_purchaseBottle;}
		}

		public byte PurchaseBottles
		{
			get{return m_purchaseBottle;}
			set
			{
				m_purchaseBottle = value;
				base.SetState(ObjectState.Update);
			}
		}

		
		public Wine Wine
		{
			get
			{
				if(m_wineUid == "0000") return null;
				Wine result = (Wine)this.Cellar.Get(ObjectType.Wine, m_wineUid);
				return result;
			}
			set
			{
				if(value == null)
				{
					m_wineUid = "0000";
				}
				else
				{
					m_wineUid = value.SystemUID;
				}
				base.SetState(ObjectState.Update);
			}
		}

		public void SendToDeleteQueue()
		{
			// Only flags the object; the record is removed at the next Save, as
			// PurchaseWorkqueue.Apply does right after this call.
			base.SetState(ObjectState.Delete);			
		}
		
		#endregion

		#region consume

		public byte ConsumeBottles
		{
			get{return m_consumeBottle;}
			set
			{
				m_consumeBottle = value;
				base.SetState(ObjectState.Update);
			}
		}

		
		#endregion
		
		#region common

		public string Comment
		{
			get{return m_comment;}
			set
			{
				m_comment = Utils.EnsureString(value, 255);
				base.SetState(ObjectState.Update);
			}
		}

		public DateTime Date
		{
			get{return m_date;}
			set
			{
				m_date = value;
				base.SetState(ObjectState.Update);
			}
		}

		public Provider Provider
		{
			get
			{
				// Unlike Wine, which returns null, a missing provider comes back as
				// Provider.Empty. A uid that no longer resolves is reset to "0000" so later reads
				// skip the lookup.
				if(m_providerUid == "0000") return Provider.Empty;
				Provider result = (Provider)this.Cellar.Get(ObjectType.Provider, m_providerUid);
				if(result == null)
				{
					result = Provider.Empty;
					m_providerUid = "0000";
				}
				return result;
			}
			set
			{
				if(value == null)
				{
					m_providerUid = "0000";
				}
				else
				{
					m_providerUid = value.SystemUID;
				}
				base.SetState(ObjectState.Update);
			}
		}
		#endregion

		#region state

		public bool IsSold
		{
			get{return PurchaseBottles > 0;}
		}

		public bool IsConsumed
		{
			get{return ConsumeBottles > 0;}
		}
		#endregion

		#region read-write

		internal override bool Load(BytesManager manager)
		{
			base.Load (manager);
            // The read order must mirror Write field for field, since each value is taken by
            // position.
            m_wineUid = manager.GetString(4);
            m_providerUid = manager.GetString(4);
            m_date = DateTimeUtility.Get(manager.GetString(10));
			m_price = manager.GetFloat();
			m_consumeBottle = manager.GetByte();
			m_purchaseBottle = manager.GetByte();
			m_comment = manager.GetString(255);
			return true;	
		}

		internal override bool Write(BytesManager manager)
		{
			base.Write(manager);
			manager.Write(m_wineUid);
			manager.Write(m_providerUid);
			manager.Write(DateTimeUtility.Get(m_date));
			manager.Write(m_price);
			manager.Write(m_consumeBottle);
			manager.Write(m_purchaseBottle);
			// Padding to 255 keeps the record at the fixed width that Length reports, whatever the
			// comment's length.
			manager.Write(m_comment.PadRight(255, ' '));
			return true;
		}
		#endregion

		#region Interface IIndexContainer
		public string ForeignKey
		{
			// Entries are indexed under their wine's uid.
			get{return m_wineUid;}
		}
		#endregion
	}
}
