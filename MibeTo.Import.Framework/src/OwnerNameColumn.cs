/*
 * Sets wine.Owner from the "Producteur (nom)" cell by passing the text, the wine's cellar and
 * ObjectType.Owner to OCUtility.CreateContact.
 */
namespace MibeTo.Import.Framework
{
    public class OwnerNameColumn : Column
    {
        /// <summary>
        /// Uses priority 100 instead of the default 1000, and the other owner columns edit the
        /// owner this column assigns.
        /// </summary>
        public OwnerNameColumn()
            : base("Producteur (nom)", 100)
        {
        }

        public override bool Process(MibeTo.Framework.Core.Wine wine, IRow row)
        {
            if (!row.CheckIndice(Index))
            {
                return false;
            }

            wine.Owner = (MibeTo.Framework.Core.Owner)OCUtility.CreateContact(wine.Cellar, MibeTo.Framework.Core.ObjectType.Owner, row[this.Index]);

            return true;
        }

        public override IColumn Clone()
        {
            return new OwnerNameColumn();
        }

    }
}
