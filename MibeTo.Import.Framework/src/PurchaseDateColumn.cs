/*
 * Parses the "Date (fiche achats-consos)" cell into Date of the first purchase entry. When the
 * wine's purchase workqueue is empty, it creates a PurchaseSales from the cellar and registers it
 * as a Purchase entry.
 */
namespace MibeTo.Import.Framework
{
    public class PurchaseDateColumn : Column
    {
        public PurchaseDateColumn()
            : base("Date (fiche achats-consos)")
        {
        }

        public override bool Process(MibeTo.Framework.Core.Wine wine, IRow row)
        {
            if (!row.CheckIndice(Index))
            {
                return false;
            }

            // A blank cell succeeds without creating an entry or changing a date.
            if (row[this.Index] == string.Empty)
            {
                return true;
            }

            bool rt = false;
            if (wine.PurchaseWorkqueue.Count == 0)
            {
                MibeTo.Framework.Core.PurchaseSales newItem = (MibeTo.Framework.Core.PurchaseSales)wine.Cellar.CreateItem(MibeTo.Framework.Core.ObjectType.PurchaseSales);
                // The entry is registered even when the date fails to parse, and the column then
                // returns false.
                newItem.Date = OCUtility.TryParseDateTime(row[this.Index], out rt);
                wine.PurchaseWorkqueue.Set(MibeTo.Framework.Core.WorkqueueItemType.Purchase, newItem);
            }
            else
            {
                // This overwrites the date on the entry at index 0 whether or not parsing
                // succeeds.
                wine.PurchaseWorkqueue[0].Item.Date = OCUtility.TryParseDateTime(row[this.Index], out rt);
            }

            return rt;
        }

        public override IColumn Clone()
        {
            return new PurchaseDateColumn();
        }

    }
}
