/*
 * Copies the "Commentaire" cell text unchanged into wine.Comment, and any readable cell, including
 * an empty one, counts as success.
 */
namespace MibeTo.Import.Framework
{
    public sealed class CommentColumn : Column
    {

        public CommentColumn()
            : base("Commentaire")
        {

        }

        public override bool Process(MibeTo.Framework.Core.Wine wine, IRow row)
        {
            if (!row.CheckIndice(Index))
            {
                return false;
            }

            wine.Comment = row[this.Index];

            return true;
        }

        public override IColumn Clone()
        {
            return new CommentColumn();
        }
    }
}
