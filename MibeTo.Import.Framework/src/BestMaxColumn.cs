/*
 * Parses the "Apogée à" cell as an unsigned short into wine.BestMax and reports whether the parse
 * succeeded.
 */
namespace MibeTo.Import.Framework
{
    public sealed class BestMaxColumn : Column
    {

        public BestMaxColumn()
            : base("Apogée à")
        {
        }

        public override bool Process(MibeTo.Framework.Core.Wine wine, IRow row)
        {
            if (!row.CheckIndice(this.Index))
            {
                return false;
            }

            bool rt = false;
            // BestMax takes the helper's return value even when rt comes back false, so a failed
            // parse still overwrites it.
            wine.BestMax = OCUtility.TryParseUShort(row[this.Index], out rt);
            return rt;
        }

        public override IColumn Clone()
        {
            return new BestMaxColumn();
        }
    }
}
