/*
 * Makes sure a rack named by the cell exists in the wine's cellar. The value is matched against
 * existing rack names without regard to case or surrounding spaces, and a new rack with no rows or
 * columns is saved only when none matches. Returns false when the column has no usable cell.
 */
using System;
using MibeTo.Framework.Core;

namespace MibeTo.Import.Framework
{
   /// <summary>
   /// Summary description for RackColumn.
   /// </summary>
   public sealed class RackColumn : Column
   {
      public RackColumn() : base("Emplacement", 100)
      {
      }

      public override bool Process(Wine wine, IRow row)
      {
         // Check column index
         if (! row.CheckIndice(this.Index))
         {
            return false;
         }

         // Only an exact empty string stops here, so a cell of spaces passes on to the name check.
         if(row[this.Index] == string.Empty)
         {
            return false;
         }

         // Read value
         string rackName = row[this.Index].Trim().ToLower();

         // check if already exists
         bool exists = false;
         ObjectCollection racks = wine.Cellar.GetCollection((ushort)ObjectType.Rack);
         for (int i = 0; i < racks.Count; i++)
         {
            string name = ((Rack)racks[i]).Name.Trim().ToLower();
            if (name == rackName)
            {
               exists = true;
               break;
            }
         }

         // file rack
         if (! exists)
         {
            // create
            RackBuilder builder = new RackBuilder(wine.Cellar);
            // The new rack gets the cell text as read, not the trimmed lower-case form used for
            // matching.
            builder.SetRackName(row[this.Index]);
            builder.SetRowsSize(0);
            builder.SetColumnsSize(0);

            // save
            builder.Save();
            builder.Close();
         }

         // done
         return true;
      }

      /// <summary>
      /// Index is not copied to the new instance.
      /// </summary>
      public override IColumn Clone()
      {
         return new RackColumn();
      }
   }
}
