/*
 * Parses the "Boire à" cell as an unsigned short into wine.ConsumeMax and returns whether parsing
 * succeeded.
 */
namespace MibeTo.Import.Framework
{
    public sealed class ConsumeMaxColumn : Column
    {

        public ConsumeMaxColumn()
            : base("Boire à")
        {
        }

        public override bool Process(MibeTo.Framework.Core.Wine wine, IRow row)
        {
            if (!row.CheckIndice(this.Index))
            {
                return false;
            }

            bool rt = false;
            // The property is written even when rt is false, so a failed parse still replaces it.
            wine.ConsumeMax = OCUtility.TryParseUShort(row[this.Index], out rt);
            return rt;
        }

        public override IColumn Clone()
        {
            return new ConsumeMaxColumn();
        }
    }
}
