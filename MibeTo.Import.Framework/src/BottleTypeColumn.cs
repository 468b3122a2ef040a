/*
 * Fills wine.BottleType from the "Format (bouteille)" cell, using OCUtility.CreateBaseItem with
 * the wine's cellar and ObjectType.BottleType.
 */
namespace MibeTo.Import.Framework
{
    public class BottleTypeColumn : Column
    {

        public BottleTypeColumn()
            : base("Format (bouteille)")
        {

        }

        public override bool Process(MibeTo.Framework.Core.Wine wine, IRow row)
        {
            if (!row.CheckIndice(Index))
            {
                return false;
            }

            // The text is passed through unparsed, and the cast throws InvalidCastException if the
            // returned item is not a BottleType.
            wine.BottleType = (MibeTo.Framework.Core.BottleType)OCUtility.CreateBaseItem(wine.Cellar, MibeTo.Framework.Core.ObjectType.BottleType, row[this.Index]);

            return true;
        }

        public override IColumn Clone()
        {
            return new BottleTypeColumn();
        }

    }
}
