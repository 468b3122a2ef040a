/*
 * Draws the rack as the base round renderer does, but enlarges cells holding a magnum bottle and
 * shrinks the rest. Render first rebuilds the set of magnum cells, which DrawItem then checks for
 * each cell.
 */
namespace MibeTo.Graphics.MagnumRenderer {
	using MibeTo.Application;
	using MibeTo.Framework.Core;
	using System.Collections;
	using System.Drawing;

    public class Special : RoundRenderer {
		private int ITEM_PADDING = 4;
		/// <summary>
		/// Keys are "row,column" strings; the stored values are unused.
		/// </summary>
		private Hashtable magnums = new Hashtable();

		public Special() { }

		protected override void Render(Graphics g, Rectangle bounds) {
			Memorize();
			base.Render(g, bounds);
		}

		private void Memorize() {
			magnums.Clear();
			for (byte row = 0; row < Rack.Rows; row++) {
				for (byte column = 0; column < Rack.Columns; column++) {
					RackItem ri = Rack.Get(column, row);
					if ((ri != null) && (!ri.IsEmpty))
						if (ri.Wine.BottleType.Name.ToLower().IndexOf("magnum") > -1)
							magnums.Add( row.ToString() + "," + column.ToString(), null );
				}
			}
		}

		protected override void DrawItem(Graphics g, Rectangle bounds, byte row, byte column) {
			// Magnums grow 2 pixels per side and others shrink 1, so a 20x20 cell becomes 24x24 or
			// 18x18.
			if(!magnums.ContainsKey(row.ToString() + "," + column.ToString()))
				bounds.Inflate(-1, -1);
			else
				bounds.Inflate(2, 2);

			base.DrawItem(g, bounds, row, column);
		}

		public override string GetName() { return "Rendu Magnum"; }
		public override object Clone() { return new Special(); }
    }

}
