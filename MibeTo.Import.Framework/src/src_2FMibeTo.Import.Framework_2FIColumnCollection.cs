/*
 * Indexed list of import columns that raises ListChanged. RackItemColumn searches it for its
 * RackColumn.
 */
using System;

namespace MibeTo.Import.Framework
{
   /// <summary>
   /// Summary description for IColumnCollection.
   /// </summary>
   public interface IColumnCollection
   {
      void Add(IColumn column);
      bool Contains(IColumn column);
      void Remove(IColumn column);
      IColumn this[int index]{get;}
      int Count {get;}
      event System.EventHandler ListChanged;
   }
}
