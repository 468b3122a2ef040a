/*
 * Parses the "Apogée de" cell as an unsigned short into wine.BestMin and reports whether the parse
 * succeeded.
 */
namespace MibeTo.Import.Framework
{
    public sealed class BestMinColumn : Column
    {

        public BestMinColumn()
            : base("Apogée de")
        {
        }

        public override bool Process(MibeTo.Framework.Core.Wine wine, IRow row)
        {
            if (!row.CheckIndice(this.Index))
            {
                return false;
            }

            bool rt = false;
            // BestMin is assigned even when rt is false, so a failed parse still replaces the
            // stored value.
            wine.BestMin = OCUtility.TryParseUShort(row[this.Index], out rt);
            return rt;
        }

        public override IColumn Clone()
        {
            return new BestMinColumn();
        }
    }
}
