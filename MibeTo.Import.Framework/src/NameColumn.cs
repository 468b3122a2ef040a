/*
 * Copies the "Nom du vin" cell text unchanged into wine.Name, and any readable cell, including an
 * empty one, counts as success.
 */
namespace MibeTo.Import.Framework
{
    public sealed class NameColumn : Column
    {

        public NameColumn()
            : base("Nom du vin")
        {
        }

        public override bool Process(MibeTo.Framework.Core.Wine wine, IRow row)
        {
            if (!row.CheckIndice(this.Index))
            {
                return false;
            }

            wine.Name = row[this.Index];

            return true;
        }

        public override IColumn Clone()
        {
            return new NameColumn();
        }

    }
}
