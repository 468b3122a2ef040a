/*
 * Places a wine at a rack position written as "column-row". It finds the rack named in the same
 * row's RackColumn cell, which must already exist, and creates the rack item if missing. It grows
 * the rack first when the position lies outside it. The item is then queued for addition on the
 * wine.
 */
using System;
using MibeTo.Framework.Core;

namespace MibeTo.Import.Framework
{
   /// <summary>
   /// Summary description for RackItemColumn.
   /// </summary>
   public sealed class RackItemColumn : Column
   {
      public RackItemColumn() : base("Elément d'emplacement (colonne-ligne)")
      {
      }

      public override bool Process(Wine wine, IRow row)
      {
         // Check column index
         if (! row.CheckIndice(this.Index))
         {
            return false;
         }

         if(row[this.Index] == string.Empty)
         {
            return false;
         }

         // Check value 
         string rackItem = row[this.Index].Trim().ToLower();
         int idx = rackItem.IndexOf("-");

         // The first dash must have text before it: "-5" gives 0 and "35" gives -1, and both are
         // rejected.
         if (idx < 1)
         {
            return false;
         }

         // Find rack column
         IColumnCollection columns = row.Parent.Columns;
         IColumn rackColumn = null;
         int i;

         // Only the first RackColumn in the document's columns is used.
         for (i = 0; i < columns.Count; i++)
         {
            if (columns[i] is RackColumn)
            {
               rackColumn = columns[i];
               break;
            }
         }

         if (rackColumn == null)
         {
            return false;
         }

         // Read rack value
         string rackName = row[rackColumn.Index].Trim().ToLower();
         if (rackName == string.Empty)
         {
            return false;
         }

         // Get rack
         Rack rack = null;
         ObjectCollection racks = wine.Cellar.GetCollection((ushort)ObjectType.Rack);
         for (i = 0; i < racks.Count; i++)
         {
            string name = ((Rack)racks[i]).Name.Trim().ToLower();
            if (name == rackName)
            {
               rack = (Rack)racks[i];
               break;
            }
         }

         // A rack is never created here, so this fails unless the rack already exists in the
         // cellar.
         if(rack == null)
         {
            return false;
         }

         // Read columns and rows
         string first = rackItem.Substring(0, idx);
         bool test;
         byte column = OCUtility.TryParseByte(first, out test);

         string second = rackItem.Substring(idx + 1);
         test = false;
         byte row_ = OCUtility.TryParseByte(second, out test);

         // Get rack-item
         RackItem ri = rack.Get(column, row_);

         // Create rack-item if needed
         if (ri == null)
         {
            // Maybe add necesserly columns/rows in rack
            RackBuilder rb = new RackBuilder(rack);

            // Sizes are counts, so position n needs n+1. For example, item 3-5 in a rack with 2
            // columns and 6 rows sets 4 columns and leaves the rows as they are.
            if (rb.Rack.Columns < (byte)(column + 1))
            {
               rb.SetColumnsSize((byte)(column + 1));
            }

            if (rb.Rack.Rows < (byte)(row_ + 1))
            {
               rb.SetRowsSize((byte)(row_ + 1));
            }

            rb.Save();

            // Takes row then column, the reverse of rack.Get.
            ri = rb.CreateRackItem(row_, column);
            ri.Save();
            rb.Close();
         }

         // Files workqueue
         wine.RackItemWorkqueue.Set(WorkqueueItemType.Add, ri);

         return true;
      }

      public override IColumn Clone()
      {
         return new RackItemColumn();
      }
   }
}
