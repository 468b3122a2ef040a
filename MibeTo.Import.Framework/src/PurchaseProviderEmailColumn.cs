/*
 * Writes the "Fournisseur email (fiche achats-consos)" cell into Email of the first purchase
 * entry's provider and saves it. It never creates an entry, and with an empty queue, no provider,
 * or SystemUID "0000" it does nothing but still returns true.
 */
namespace MibeTo.Import.Framework
{
    public class PurchaseProviderEmailColumn : Column
    {
        public PurchaseProviderEmailColumn()
            : base("Fournisseur email (fiche achats-consos)")
        {
        }

        public override bool Process(MibeTo.Framework.Core.Wine wine, IRow row)
        {
            if (!row.CheckIndice(Index))
            {
                return false;
            }

            if (row[this.Index] == string.Empty)
            {
                return true;
            }

            MibeTo.Framework.Core.Provider provider = null;

            if (wine.PurchaseWorkqueue.Count > 0)
            {
                provider = wine.PurchaseWorkqueue[0].Item.Provider;
            }

            // There is no comparison with the stored email, so Save runs for every non-empty cell
            // that passes this check.
            if (provider != null && provider.SystemUID != "0000")
            {
                provider.Email = row[this.Index];
                provider.Save();
            }

            return true;
        }

        public override IColumn Clone()
        {
            return new PurchaseProviderEmailColumn();
        }

    }
}
