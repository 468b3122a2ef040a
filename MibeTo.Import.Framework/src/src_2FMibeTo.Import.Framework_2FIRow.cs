namespace MibeTo.Import.Framework
{
   /// <summary>
   /// Summary description for IRow.
   /// </summary>
   public interface IRow
   {
      int RowIndex {get;}
      string this[int index]{get;}
      IDocument Parent {get;}
      /// <summary>
      /// Tells whether the index is inside this row's cells; callers check it before using the
      /// indexer.
      /// </summary>
      bool CheckIndice(int index);
   }
}
