/*
 * Copies the "Cuvée" cell text unchanged into wine.Cuvee, and any readable cell, empty or not,
 * counts as success.
 */
namespace MibeTo.Import.Framework
{
    public sealed class CuveeColumn : Column
    {

        public CuveeColumn()
            : base("Cuvée")
        {
        }

        public override bool Process(MibeTo.Framework.Core.Wine wine, IRow row)
        {
            if (!row.CheckIndice(this.Index))
            {
                return false;
            }

            wine.Cuvee = row[this.Index];
            return true;
        }

        public override IColumn Clone()
        {
            return new CuveeColumn();
        }

    }
}
