/*
 * Fills wine.Classification from the "Classement" cell by handing the text, the wine's cellar and
 * ObjectType.Classification to OCUtility.CreateBaseItem.
 */
namespace MibeTo.Import.Framework
{
    public class ClassificationColumn : Column
    {
        public ClassificationColumn()
            : base("Classement")
        {
        }

        public override bool Process(MibeTo.Framework.Core.Wine wine, IRow row)
        {
            if (!row.CheckIndice(this.Index))
            {
                return false;
            }

            // Returns true for any readable cell, so only the index check can make this column
            // fail.
            wine.Classification = (MibeTo.Framework.Core.Classification)OCUtility.CreateBaseItem(wine.Cellar, MibeTo.Framework.Core.ObjectType.Classification, row[this.Index]);
            return true;
        }

        public override IColumn Clone()
        {
            return new ClassificationColumn();
        }

    }
}
