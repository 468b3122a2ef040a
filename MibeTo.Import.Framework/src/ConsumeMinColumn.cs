/*
 * Parses the "Boire de" cell as an unsigned short into wine.ConsumeMin and returns whether parsing
 * succeeded.
 */
namespace MibeTo.Import.Framework
{
    public sealed class ConsumeMinColumn : Column
    {

        public ConsumeMinColumn()
            : base("Boire de")
        {
        }

        public override bool Process(MibeTo.Framework.Core.Wine wine, IRow row)
        {
            if (!row.CheckIndice(this.Index))
            {
                return false;
            }

            bool rt = false;
            // ConsumeMin is written even when rt is false, so a failed parse still replaces it.
            wine.ConsumeMin = OCUtility.TryParseUShort(row[this.Index], out rt);
            return rt;
        }

        public override IColumn Clone()
        {
            return new ConsumeMinColumn();
        }
    }
}
