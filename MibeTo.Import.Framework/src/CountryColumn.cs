/*
 * Fills wine.Country from the "Pays" cell by passing the text, the wine's cellar and
 * ObjectType.Country to OCUtility.CreateBaseItem.
 */
namespace MibeTo.Import.Framework
{
    public class CountryColumn : Column
    {
        public CountryColumn()
            : base("Pays")
        {
        }

        public override bool Process(MibeTo.Framework.Core.Wine wine, IRow row)
        {
            if (!row.CheckIndice(Index))
            {
                return false;
            }

            // The cast throws InvalidCastException if the returned item is not a Country.
            wine.Country = (MibeTo.Framework.Core.Country)OCUtility.CreateBaseItem(wine.Cellar, MibeTo.Framework.Core.ObjectType.Country, row[this.Index]);

            return true;
        }

        public override IColumn Clone()
        {
            return new CountryColumn();
        }

    }
}
