/*
 * Maps a cell to the unit price of the wine's first purchase record, creating that record when the
 * workqueue is empty.
 */
namespace MibeTo.Import.Framework
{
	using System;
	using MibeTo.Framework.Core;

	public class PurchaseUnitPriceColumn : Column
	{
		public PurchaseUnitPriceColumn() : base("Prix achat unitaire (fiche achats)") {}

		public override bool Process(Wine wine, IRow row)
		{
			if(!row.CheckIndice(this.Index))
			{
				return false;
			}
			// An empty cell leaves the price unchanged and counts as success.
			if(row[this.Index] == string.Empty)
			{
				return true;
			}
			
			bool result = false;
			if(wine.PurchaseWorkqueue.Count == 0)
			{
				PurchaseSales purchaseSales = (PurchaseSales)wine.Cellar.CreateItem(ObjectType.PurchaseSales);
				// The parse flag from OCUtility becomes the return value.
				purchaseSales.Price = OCUtility.TryParseFloat(row[this.Index], out result);
				wine.PurchaseWorkqueue.Set(WorkqueueItemType.Default, purchaseSales); 
			}
			else
			{
				wine.PurchaseWorkqueue[0].Item.Price = OCUtility.TryParseFloat(row[this.Index], out result);
			}
			return result;
		}

		public override IColumn Clone()
		{
			return new PurchaseUnitPriceColumn();
		}
	}
}
