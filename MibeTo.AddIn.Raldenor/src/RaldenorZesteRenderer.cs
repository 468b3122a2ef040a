/*
 * Draws a rack with the same padding rules as the first Raldenor variant, and also marks cells
 * whose bottle type name contains "caisse" or "magnum". Render first runs Memorize, which rebuilds
 * two sets of "row,column" keys from the rack. DrawItem then looks up each cell in those sets. On
 * screen, "caisse" cells are drawn as a perspective item over the unpadded slot, and "magnum"
 * cells get a centred "M". DetermineItemSize refreshes the settings and picks the font that the
 * "M" is drawn with.
 */
using System;
using System.Collections;
using System.Drawing;

using MibeTo.Framework.Core;

using MibeTo.Application;



namespace MibeTo.AddIn.Raldenor
{
	public class RaldenorZesteRenderer : RoundRenderer
	{
		private const int MIN_FONT_SIZE = 6;

		/// <summary>
		/// Sets of "row,column" keys whose values are all null; only ContainsKey is used on them.
		/// </summary>
		private Hashtable magnums = new Hashtable();
		private Hashtable caisses = new Hashtable();
		private System.Drawing.Font font = null;
		private StringFormat format = null;
		private SolidBrush brush = new SolidBrush( Color.Black );
		bool useEngine = true;
		bool alternate = true;

		private int ITEM_PADDING = 4;


		public RaldenorZesteRenderer()
		{
			format = (StringFormat)StringFormat.GenericDefault.Clone();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;
		}

		/// <summary>
		/// Releases the drawing objects this instance owns; font is still null if sizing never ran.
		/// </summary>
		~RaldenorZesteRenderer()
		{
			format.Dispose();
			if( font != null )
				font.Dispose();
			brush.Dispose();
		}

		protected override void DetermineItemSize(System.Drawing.Rectangle r)
		{
			SetSettings();			
			base.DetermineItemSize (r);

			if( font != null )
				font.Dispose();
			// Starts at 12 pixels bold and shrinks one pixel at a time until an "X" fits the item
			// width. It stops at MIN_FONT_SIZE even when the letter still does not fit, so an item
			// 4 pixels wide ends with a 6-pixel font.
			font = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Pixel);
			Bitmap b = new Bitmap(1, 1);
			Graphics g = Graphics.FromImage(b);
			SizeF size = g.MeasureString("X", font);

			// Each step allocates a new Font and disposes the previous one.
			while (size.Width > base.ItemSize.Width)
			{
				// Make the font smaller.
				Font previous = font;
				font = new Font("Arial", previous.Size-1, FontStyle.Bold, GraphicsUnit.Pixel);
				previous.Dispose();
				size = g.MeasureString("X", font);
				if (font.Size <= MIN_FONT_SIZE)
				{
					break;
				}
			}
			g.Dispose();
			b.Dispose();
		
		}

		protected override void Render (Graphics g, Rectangle bounds)
		{
			Memorize();
			base.Render (g, bounds);
		}

		private void Memorize()
		{
			// Both sets must be cleared first, because Hashtable.Add throws on a duplicate key and
			// each render adds the same cells again.
			magnums.Clear();
			caisses.Clear();
			for( byte j = 0; j < Rack.Rows ; j++)
			{
				for( byte i = 0; i < Rack.Columns ; i++)
				{
					object obj = Rack.Get(i,j);

					if( obj == null )
						continue;

					RackItem item = (RackItem) obj;

					if( item.IsEmpty == false )
					{
						// Lowercase substring match, so one bottle type can land in both sets.
						if( item.Wine.BottleType.Name.ToLower().IndexOf("caisse") > -1 )
							caisses.Add( j.ToString()+","+i.ToString(),null);
					}


					if( item.IsEmpty == false )
					{
						if( item.Wine.BottleType.Name.ToLower().IndexOf("magnum") > -1 )
							magnums.Add( j.ToString()+","+i.ToString(),null);
					}


				}
			}
		}

		private void SetSettings()
		{
			if( Rack == null )
				return;
		
			if( this.Mode == RendererMode.Print )
				ITEM_PADDING = 0;
			else
				ITEM_PADDING = 4;
		
			if( this.Rack.Name.Trim().ToLower().IndexOf("raldenor") > -1 )
				useEngine = true;
			else
				useEngine = false;

			if( base.Legends == null )
				return;
			
			if( base.Legends.Application == null )
				return;
			
			if( base.Legends.Application.AppSettings["RaldenorRenderer"]["Alternate"] == "no" )
				alternate = false;
			else
				alternate = true;
		}

		protected override void DrawItem(System.Drawing.Graphics g, System.Drawing.Rectangle bounds, byte row, byte column)
		{
			// Copy of the slot before padding; "caisse" cells are drawn on this rather than on the
			// adjusted bounds.
			Rectangle rc = new Rectangle( bounds.Location,bounds.Size);
			
			
			if( useEngine )
			{
				if( alternate )
				{
					if( column % 2 == 0 )
					{
						if( row % 2 == 0 )
						{
							bounds.X += ITEM_PADDING/2;
							bounds.Width -= ITEM_PADDING;
							bounds.Y += ITEM_PADDING/2;
							bounds.Height -= ITEM_PADDING;
						}
						else
						{
							bounds.X -= ITEM_PADDING/2;
							bounds.Width += ITEM_PADDING;
							bounds.Y -= ITEM_PADDING/2;
							bounds.Height += ITEM_PADDING;
						}
					}
					else
					{
						if( row % 2 == 0 )
						{
							bounds.X -= ITEM_PADDING/2;
							bounds.Width += ITEM_PADDING;
							bounds.Y -= ITEM_PADDING/2;
							bounds.Height += ITEM_PADDING;
						}
						else
						{
							bounds.X += ITEM_PADDING/2;
							bounds.Width -= ITEM_PADDING;
							bounds.Y += ITEM_PADDING/2;
							bounds.Height -= ITEM_PADDING;
						}
					}
				}
				else
				{
					if( column % 2 == 0 )
					{
						// paire
						bounds.X += ITEM_PADDING/2;
						bounds.Y += ITEM_PADDING/2;
						bounds.Width -= ITEM_PADDING;
						bounds.Height -= ITEM_PADDING;
					}
					else
					{
						bounds.X -= 1;
						bounds.Y -= 1;
						bounds.Width += 2;
						bounds.Height += 2;
					}
				}
			}




			// On screen, "caisse" cells return early, so they get neither the base round item nor
			// an "M".
			if( useEngine && Mode == RendererMode.Screen && caisses.ContainsKey( row.ToString()+","+column.ToString()) )
			{
				bounds.Inflate(-1,-1);
				base.DrawPerspectiveItem( g, rc, row, column );
				return;
			}

			base.DrawItem (g, bounds, row, column);

			// The "M" is centred on the padded bounds and is left out when printing.
			if( Mode == RendererMode.Screen && magnums.ContainsKey( row.ToString()+","+column.ToString()) )
				g.DrawString( "M", font, brush, bounds, format );


		}

		public override string GetName()
		{
			return "Rendu Raldenor, magnums et caisses";
		}

		public override object Clone ()
		{
			RaldenorZesteRenderer result = new RaldenorZesteRenderer();
			return result;
		}
	}
}
