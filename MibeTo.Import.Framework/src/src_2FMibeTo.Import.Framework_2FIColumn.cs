/*
 * Contract for an import column that applies one cell of a row to a wine.
 */
using System;
using MibeTo.Framework.Core;

namespace MibeTo.Import.Framework
{
   /// <summary>
   /// Summary description for IColumn.
   /// </summary>
   public interface IColumn
   {
      bool Process(Wine wine, IRow row);
      string Name {get;}
      int Priority {get;}
      int Index {get; set;}
      IColumn Clone();
   }
}
