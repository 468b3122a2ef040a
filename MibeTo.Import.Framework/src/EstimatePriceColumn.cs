/*
 * Parses the "Estimation (prix)" cell as a float and stores it in wine.EvaluatePrice, returning
 * whether the parse succeeded.
 */
namespace MibeTo.Import.Framework
{
    public sealed class EstimatePriceColumn : Column
    {

        public EstimatePriceColumn()
            : base("Estimation (prix)")
        {
        }

        public override bool Process(MibeTo.Framework.Core.Wine wine, IRow row)
        {
            if (!row.CheckIndice(this.Index))
            {
                return false;
            }

            bool rt = false;
            // The property is written even on a failed parse, and only rt reports the failure.
            wine.EvaluatePrice = OCUtility.TryParseFloat(row[this.Index], out rt);
            return rt;
        }

        public override IColumn Clone()
        {
            return new EstimatePriceColumn();
        }

    }
}
