namespace MibeTo.Import.Framework
{
	/// <summary>
	/// Summary description for IRowCollection.
	/// </summary>
	public interface IRowCollection
	{
      /// <summary>
      /// Adds a row; the collection keeps rows in insertion order.
      /// </summary>
      void Add(IRow row);
      IRow this[int index]{get;}
      int Count {get;}
   }
}
