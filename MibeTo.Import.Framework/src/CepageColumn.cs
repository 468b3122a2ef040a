/*
 * Fills wine.Cepage from the "Cépage" cell through OCUtility.CreateBaseItem, using the wine's
 * cellar and ObjectType.Cepage.
 */
namespace MibeTo.Import.Framework
{
    public class CepageColumn : Column
    {
        public CepageColumn()
            : base("Cépage")
        {
        }

        public override bool Process(MibeTo.Framework.Core.Wine wine, IRow row)
        {
            if (!row.CheckIndice(Index))
            {
                return false;
            }

            // The returned item is cast to TypeOfWine, and the cast throws InvalidCastException if
            // it is anything else.
            wine.Cepage = (MibeTo.Framework.Core.TypeOfWine)OCUtility.CreateBaseItem(wine.Cellar, MibeTo.Framework.Core.ObjectType.Cepage, row[this.Index]);

            return true;
        }

        public override IColumn Clone()
        {
            return new CepageColumn();
        }

    }
}
