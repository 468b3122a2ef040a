/*
 * Parses the "Prix d'achat" cell as a float into wine.BuyPrice and returns the parse flag.
 */
namespace MibeTo.Import.Framework
{
    public sealed class BuyPriceColumn : Column
    {
        public BuyPriceColumn()
            : base("Prix d'achat")
        {
        }

        public override bool Process(MibeTo.Framework.Core.Wine wine, IRow row)
        {
            if (!row.CheckIndice(this.Index))
            {
                return false;
            }

            bool rt = false;
            // BuyPrice is assigned even when rt is false, so a failed parse still replaces the
            // previous price with the helper's return value.
            wine.BuyPrice = OCUtility.TryParseFloat(row[this.Index], out rt);
            return rt;
        }

        public override IColumn Clone()
        {
            return new BuyPriceColumn();
        }

    }
}
