/*
 * Writes the "Producteur (adresse 1)" cell into Address1 of the wine's current owner and saves the
 * owner. It skips owners whose SystemUID is "0000" and addresses that already match, and returns
 * true for any readable cell.
 */
namespace MibeTo.Import.Framework
{
    public class OwnerAddress1Column : Column
    {
        public OwnerAddress1Column()
            : base("Producteur (adresse 1)")
        {
        }

        public override bool Process(MibeTo.Framework.Core.Wine wine, IRow row)
        {
            if (!row.CheckIndice(Index))
            {
                return false;
            }

            // This is whatever wine.Owner holds now, such as the contact OwnerNameColumn assigned,
            // and a null owner throws NullReferenceException below.
            MibeTo.Framework.Core.Owner owner = wine.Owner;
            if (owner.SystemUID != "0000")
            {
                if (owner.Address1 != row[this.Index])
                {
                    owner.Address1 = row[this.Index];
                    owner.Save();
                }
            }

            return true;
        }

        public override IColumn Clone()
        {
            return new OwnerAddress1Column();
        }

    }
}
