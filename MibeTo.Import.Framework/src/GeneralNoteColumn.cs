/*
 * Parses the "Note générale" cell as a byte into wine.GeneralNote, accepting only 0 to 5.
 */
namespace MibeTo.Import.Framework
{
    public sealed class GeneralNoteColumn : Column
    {

        public GeneralNoteColumn()
            : base("Note générale")
        {
        }

        public override bool Process(MibeTo.Framework.Core.Wine wine, IRow row)
        {
            if (!row.CheckIndice(this.Index))
            {
                return false;
            }

            bool rt = false;
            byte value = OCUtility.TryParseByte(row[this.Index], out rt);

            // A value of 6 or more is rejected: "7" leaves GeneralNote untouched and returns
            // false. A value below 6 is stored even when rt is already false.
            if (value < 6)
            {
                wine.GeneralNote = value;
            }
            else
            {
                rt = false;
            }

            return rt;
        }

        public override IColumn Clone()
        {
            return new GeneralNoteColumn();
        }

    }
}
