/*
 * Fills wine.Area from the "Région" cell by passing its text, the wine's cellar and
 * ObjectType.Area to OCUtility.CreateBaseItem.
 */
namespace MibeTo.Import.Framework
{
    public class AreaColumn : Column
    {

        public AreaColumn()
            : base("Région")
        {
        }

        public override bool Process(MibeTo.Framework.Core.Wine wine, IRow row)
        {
            if (!row.CheckIndice(this.Index))
            {
                return false;
            }

            // The cast throws InvalidCastException if the returned item is not an Area.
            wine.Area = (MibeTo.Framework.Core.Area)OCUtility.CreateBaseItem(wine.Cellar, MibeTo.Framework.Core.ObjectType.Area, row[this.Index]);

            return true;
        }

        public override IColumn Clone()
        {
            return new AreaColumn();
        }

    }
}
