/*
 * Writes the "Producteur (web)" cell into Web of the wine's current owner and saves the owner.
 * Nothing changes when the owner's SystemUID is "0000" or the value already matches.
 */
namespace MibeTo.Import.Framework
{
    public class OwnerWebColumn : Column
    {
        public OwnerWebColumn()
            : base("Producteur (web)")
        {
        }

        public override bool Process(MibeTo.Framework.Core.Wine wine, IRow row)
        {
            if (!row.CheckIndice(Index))
            {
                return false;
            }

            MibeTo.Framework.Core.Owner owner = wine.Owner;
            if (owner.SystemUID != "0000")
            {
                // Save runs only when the value differs, yet the column reports true in every
                // branch.
                if (owner.Web != row[this.Index])
                {
                    owner.Web = row[this.Index];
                    owner.Save();
                }
            }
            return true;
        }

        public override IColumn Clone()
        {
            return new OwnerWebColumn();
        }

    }
}
