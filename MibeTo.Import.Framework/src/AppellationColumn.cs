/*
 * Fills wine.Appellation from the "Appellation" cell. It hands the cell text, the wine's cellar
 * and ObjectType.Appellation to OCUtility.CreateBaseItem and stores the returned item, cast to
 * Name.
 */
namespace MibeTo.Import.Framework
{
    public class AppellationColumn : Column
    {
        public AppellationColumn()
            : base("Appellation")
        {
        }

        public override bool Process(MibeTo.Framework.Core.Wine wine, IRow row)
        {
            // On false the wine is left unchanged and the column counts as not processed.
            if (!row.CheckIndice(Index))
            {
                return false;
            }

            wine.Appellation = (MibeTo.Framework.Core.Name)OCUtility.CreateBaseItem(wine.Cellar, MibeTo.Framework.Core.ObjectType.Appellation, row[this.Index]);
            return true;
        }

        public override IColumn Clone()
        {
            return new AppellationColumn();
        }

    }
}
