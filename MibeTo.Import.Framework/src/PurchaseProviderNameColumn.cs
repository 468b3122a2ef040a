/*
 * Sets the provider of the wine's first purchase entry from the "Fournisseur (fiche
 * achats-consos)" cell through OCUtility.CreateContact with ObjectType.Provider. When the
 * workqueue is empty, it creates a PurchaseSales and registers it as a Purchase entry.
 */
namespace MibeTo.Import.Framework
{
    public class PurchaseProviderNameColumn : Column
    {
        /// <summary>
        /// Uses priority 100 rather than the default 1000, and the provider detail columns only
        /// edit a provider already attached to entry 0.
        /// </summary>
        public PurchaseProviderNameColumn()
            : base("Fournisseur (fiche achats-consos)", 100)
        {
        }

        public override bool Process(MibeTo.Framework.Core.Wine wine, IRow row)
        {
            if (!row.CheckIndice(Index))
            {
                return false;
            }

            // A blank cell leaves the queue and any existing provider as they are.
            if (row[this.Index] == string.Empty)
            {
                return true;
            }

            if (wine.PurchaseWorkqueue.Count > 0)
            {
                // This replaces the provider on the entry at index 0, which is the entry the
                // provider detail columns read.
                wine.PurchaseWorkqueue[0].Item.Provider = (MibeTo.Framework.Core.Provider)OCUtility.CreateContact(wine.Cellar, MibeTo.Framework.Core.ObjectType.Provider, row[this.Index]);
            }
            else
            {
                MibeTo.Framework.Core.PurchaseSales newItem = (MibeTo.Framework.Core.PurchaseSales)wine.Cellar.CreateItem(MibeTo.Framework.Core.ObjectType.PurchaseSales);
                newItem.Provider = (MibeTo.Framework.Core.Provider)OCUtility.CreateContact(wine.Cellar, MibeTo.Framework.Core.ObjectType.Provider, row[this.Index]);
                wine.PurchaseWorkqueue.Set(MibeTo.Framework.Core.WorkqueueItemType.Purchase, newItem);
            }

            return true;
        }

        public override IColumn Clone()
        {
            return new PurchaseProviderNameColumn();
        }

    }
}
