/*
 * Parses the "Nb bouteilles consommées (fiche achats)" cell as a byte into ConsumeBottles of the
 * first purchase entry. When the wine's purchase workqueue is empty, it creates a PurchaseSales
 * and registers it as a Purchase entry.
 */
namespace MibeTo.Import.Framework
{
    public class PurchaseConsumedColumn : Column
    {
        public PurchaseConsumedColumn()
            : base("Nb bouteilles consommées (fiche achats)")
        {
        }

        public override bool Process(MibeTo.Framework.Core.Wine wine, IRow row)
        {
            if (!row.CheckIndice(Index))
            {
                return false;
            }

            // A blank cell succeeds without touching the queue.
            if (row[this.Index] == string.Empty)
            {
                return true;
            }

            bool rt = false;
            if (wine.PurchaseWorkqueue.Count == 0)
            {
                MibeTo.Framework.Core.PurchaseSales newItem = (MibeTo.Framework.Core.PurchaseSales)wine.Cellar.CreateItem(MibeTo.Framework.Core.ObjectType.PurchaseSales);
                // The new entry is registered even when parsing fails, and rt then makes the
                // column report false.
                newItem.ConsumeBottles = OCUtility.TryParseByte(row[this.Index], out rt);
                wine.PurchaseWorkqueue.Set(MibeTo.Framework.Core.WorkqueueItemType.Purchase, newItem);
            }
            else
            {
                // Only the entry at index 0 is updated, the same one the other purchase columns
                // edit.
                wine.PurchaseWorkqueue[0].Item.ConsumeBottles = OCUtility.TryParseByte(row[this.Index], out rt);
            }

            return rt;
        }

        public override IColumn Clone()
        {
            return new PurchaseConsumedColumn();
        }

    }
}
