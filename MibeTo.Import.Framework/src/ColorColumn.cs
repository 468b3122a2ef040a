/*
 * Turns the free-text "Couleur" cell into a ColorType for wine.WineColor. The static constructor
 * fills a shared table once, mapping lowercase French labels and their variants to colours.
 * Process lowercases the cell, looks it up and falls back to Rouge when no label matches, so any
 * readable cell counts as success.
 */
namespace MibeTo.Import.Framework
{

    using System;
    using System.Collections;

    public class ColorColumn : Column
    {
        /// <summary>
        /// Shared by all instances. Its keys are lowercase, and the default Hashtable comparison is
        /// case-sensitive, so lookups must use lowercased text.
        /// </summary>
        private static Hashtable colorsTable;

        public ColorColumn()
            : base("Couleur")
        {
        }

        /// <summary>
        /// Hashtable.Add throws on a duplicate key, so each label added here must be distinct.
        /// </summary>
        static ColorColumn()
        {
            colorsTable = new Hashtable();
            colorsTable.Add("rouge", MibeTo.Framework.Core.ColorType.Rouge);
            colorsTable.Add("vin rouge", MibeTo.Framework.Core.ColorType.Rouge);
            colorsTable.Add("vins rouge", MibeTo.Framework.Core.ColorType.Rouge);
            colorsTable.Add("blanc", MibeTo.Framework.Core.ColorType.Blanc);
            colorsTable.Add("vins blanc", MibeTo.Framework.Core.ColorType.Blanc);
            colorsTable.Add("vin blanc", MibeTo.Framework.Core.ColorType.Blanc);
            colorsTable.Add("rosé", MibeTo.Framework.Core.ColorType.Rose);
            colorsTable.Add("vins rosé", MibeTo.Framework.Core.ColorType.Rose);
            colorsTable.Add("vin rosé", MibeTo.Framework.Core.ColorType.Rose);
            colorsTable.Add("rose", MibeTo.Framework.Core.ColorType.Rose);
            colorsTable.Add("champagne", MibeTo.Framework.Core.ColorType.Mousseux);
            colorsTable.Add("mousseux", MibeTo.Framework.Core.ColorType.Mousseux);
            colorsTable.Add("pétillant", MibeTo.Framework.Core.ColorType.Mousseux);
            colorsTable.Add("petillant", MibeTo.Framework.Core.ColorType.Mousseux);
            colorsTable.Add("autres", MibeTo.Framework.Core.ColorType.Autre);
            colorsTable.Add("moelleux", MibeTo.Framework.Core.ColorType.Moelleux);
            colorsTable.Add("liquoreux", MibeTo.Framework.Core.ColorType.Moelleux);
        }

        public override bool Process(MibeTo.Framework.Core.Wine wine, IRow row)
        {
            if (!row.CheckIndice(Index))
            {
                return false;
            }

            // Default for unknown labels: "vin jaune", or "blanc" with a leading space, finds no
            // key and is stored as Rouge.
            MibeTo.Framework.Core.ColorType type = MibeTo.Framework.Core.ColorType.Rouge;
            // ToLower uses the current culture, so "Vin Blanc" becomes "vin blanc" and maps to
            // Blanc. A null cell throws NullReferenceException here.
            string value = row[this.Index].ToLower();

            if (colorsTable.ContainsKey(value))
            {
                type = (MibeTo.Framework.Core.ColorType)colorsTable[value];
            }

            wine.WineColor = type;

            return true;
        }

        public override IColumn Clone()
        {
            return new ColorColumn();
        }

    }
}
