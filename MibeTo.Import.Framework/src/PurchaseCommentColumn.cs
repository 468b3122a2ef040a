/*
 * Writes the "Commentaire (fiche achats)" cell onto the first entry of the wine's purchase
 * workqueue. When the queue is empty, it creates a PurchaseSales from the cellar and registers it
 * as a Purchase entry.
 */
namespace MibeTo.Import.Framework
{
    public class PurchaseCommentColumn : Column
    {
        public PurchaseCommentColumn()
            : base("Commentaire (fiche achats)")
        {
        }

        public override bool Process(MibeTo.Framework.Core.Wine wine, IRow row)
        {
            if (!row.CheckIndice(Index))
            {
                return false;
            }

            // An empty cell succeeds without change, so no purchase entry is created just for a
            // blank comment.
            if (row[this.Index] == string.Empty)
            {
                return true;
            }

            if (wine.PurchaseWorkqueue.Count == 0)
            {
                MibeTo.Framework.Core.PurchaseSales newItem = (MibeTo.Framework.Core.PurchaseSales)wine.Cellar.CreateItem(MibeTo.Framework.Core.ObjectType.PurchaseSales);
                newItem.Comment = row[this.Index];
                wine.PurchaseWorkqueue.Set(MibeTo.Framework.Core.WorkqueueItemType.Purchase, newItem);
            }
            else
            {
                // Only index 0 is edited, and the other purchase columns also read and write index
                // 0 once the queue is non-empty.
                wine.PurchaseWorkqueue[0].Item.Comment = row[this.Index];
            }

            // The comment has been written, so the row counts as handled.
            return true;
        }

        public override IColumn Clone()
        {
            return new PurchaseCommentColumn();
        }

    }
}
