/*
 * Parses the "Degré" cell as a float into wine.Degree and returns the parse flag.
 */
namespace MibeTo.Import.Framework
{
    public sealed class DegreeColumn : Column
    {

        public DegreeColumn()
            : base("Degré")
        {
        }

        public override bool Process(MibeTo.Framework.Core.Wine wine, IRow row)
        {
            if (!row.CheckIndice(Index))
            {
                return false;
            }

            bool rt = false;
            // Degree is assigned even when rt is false, so only the return value signals a bad
            // cell.
            wine.Degree = OCUtility.TryParseFloat(row[this.Index], out rt);
            return rt;
        }

        public override IColumn Clone()
        {
            return new DegreeColumn();
        }

    }
}
