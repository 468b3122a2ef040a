/*
 * Fills wine.Category from the "Catégorie" cell by passing the text, the wine's cellar and
 * ObjectType.Category to OCUtility.CreateBaseItem.
 */
namespace MibeTo.Import.Framework
{
    public class CategoryColumn : Column
    {
        public CategoryColumn()
            : base("Catégorie")
        {
        }

        public override bool Process(MibeTo.Framework.Core.Wine wine, IRow row)
        {
            if (!row.CheckIndice(Index))
            {
                return false;
            }

            // Any readable cell counts as success, because the text itself is not checked here.
            wine.Category = (MibeTo.Framework.Core.Category)OCUtility.CreateBaseItem(wine.Cellar, MibeTo.Framework.Core.ObjectType.Category, row[this.Index]);

            return true;
        }

        public override IColumn Clone()
        {
            return new CategoryColumn();
        }

    }
}
