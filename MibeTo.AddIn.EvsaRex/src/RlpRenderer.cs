/*
 * Extends the round rack renderer with marks drawn over the cells. Before the base render runs,
 * Memorize records which positions hold a case, a magnum or a wine whose Grid_Bottles is 1, each
 * keyed as a "row,col" string. DrawItem then looks these up, together with the cell's annotation
 * in AppSettings["rlp"]. DetermineItemSize refreshes the padding, raldenor and alternate settings
 * and picks a bold font small enough for one letter to fit a cell. Marks are drawn only in Normal
 * mode.
 */
using System;
using System.Drawing;
using MibeTo.Application;
using MibeTo.Framework.Core;

namespace MibeTo.AddIn.EvsaRex
{
	/// <summary>
	/// Marks cases, magnums, wines with a single bottle left and annotated bottles. On racks named
	/// "raldenor" it also offsets the cells.
	/// </summary>
	public class RlpRenderer : RoundRenderer
	{
		/// <summary>
		/// Pixels by which raldenor cells shrink or grow; SetSettings sets it to 0 when printing
		/// and 4 otherwise.
		/// </summary>
		private int ITEM_PADDING		= 4;
		private const int MIN_FONT_SIZE	= 6;		
		/// <summary>
		/// Position sets rebuilt on each Render. Keys are "row,col", for example "3,12", and the
		/// values are unused.
		/// </summary>
		private System.Collections.Hashtable magnums	= new System.Collections.Hashtable();
		private System.Collections.Hashtable caisses = new System.Collections.Hashtable();
		private System.Collections.Hashtable alerts = new System.Collections.Hashtable();
		private System.Drawing.Font font			= null; 
		private System.Drawing.StringFormat format	= null;
		private System.Drawing.SolidBrush brush		= new SolidBrush(Color.Black);
		/// <summary>
		/// Both flags are recomputed by SetSettings; alternate keeps its last value when no
		/// application is reachable.
		/// </summary>
		private bool useRaldenor					= true;
		private bool alternate						= true;

		public RlpRenderer()
		{
			format					= (StringFormat) StringFormat.GenericDefault.Clone ();
			format.Alignment		= StringAlignment.Center;
			format.LineAlignment	= StringAlignment.Center;		
		}

		~RlpRenderer()
		{
			if( format != null )
				format.Dispose ();

			if( font != null )
				font.Dispose ();
			
			if( brush != null )
				brush.Dispose ();
		}

		/// <summary>
		/// SetSettings runs first so that padding and the raldenor flag are current. The font then
		/// starts at 12 pt bold and drops 1 pt while an "X" is wider than one item. It stops at
		/// MIN_FONT_SIZE even if the letter still does not fit.
		/// </summary>
		protected override void DetermineItemSize (System.Drawing.Rectangle r)
		{
			SetSettings();

			// ItemSize is only valid after the base call, and the fitting loop below compares
			// against it.
			base.DetermineItemSize( r );
			if( font != null )
				font.Dispose ();
			font		= new System.Drawing.Font ("Arial", 12, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			// The 1x1 bitmap only supplies a Graphics to measure text with.
			using( Bitmap mb	= new Bitmap(1,1) )
			using( Graphics g	= Graphics.FromImage(mb) )
			{
				SizeF size	= g.MeasureString("X",font);

				while( size.Width > this.ItemSize.Width )
				{
					System.Drawing.Font oldFont = font;
					// Each step builds a font 1 pt smaller and disposes the previous one, so only
					// the current font stays alive: 12, 11, 10 and so on until "X" fits.
					font	= new System.Drawing.Font ("Arial", oldFont.Size - 1 , FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));						
					oldFont.Dispose ();
					size	= g.MeasureString("X",font);

					if( font.Size <= MIN_FONT_SIZE )			
						return;				
				}
			}
		}

		protected override void Render( System.Drawing.Graphics g, System.Drawing.Rectangle bounds )
		{						
			// Memorize runs first so the tables match the rack being drawn.
			Memorize();
			base.Render (g, bounds);
		}

		private void Memorize()
		{
			// Clearing first keeps Add from throwing on keys left from the previous render; each
			// position is visited once, so no key repeats within a pass.
			magnums.Clear();
			caisses.Clear();
			alerts.Clear();

			for( byte row = 0; row < Rack.Rows; row++ )
			{
				for(byte col = 0; col < Rack.Columns; col++ )
				{
					RackItem item = Rack.Get (col,row);					
				
					if( item != null )
					{
						// Bottle type names are matched by substring without regard to case, so
						// any name containing "caisse" or "magnum" counts, and one cell may land
						// in both tables.
						if( !item.IsEmpty && item.Wine.BottleType.Name.ToLower().IndexOf("caisse") > -1 )
							caisses.Add( row.ToString() + "," + col.ToString(), null );
						
						if( !item.IsEmpty && item.Wine.BottleType.Name.ToLower().IndexOf("magnum") > -1 )
							magnums.Add( row.ToString() + "," + col.ToString(), null );						

						if( item.Wine != null && item.Wine.Grid_Bottles == 1 )
							alerts.Add( row.ToString() + "," + col.ToString(), null );						
					}
				}
			}			
		}

		private void SetSettings()
		{
			if( Rack == null )
				return;

			// Print mode drops the padding, so under the alternating pattern raldenor cells keep
			// their full size.
			if( Mode == RendererMode.Print )
				ITEM_PADDING = 0;
			else
				ITEM_PADDING = 4;

			// Any rack whose trimmed name contains "raldenor", in any case, turns the offsets on.
			if( Rack.Name.Trim().ToLower().IndexOf("raldenor") > -1 )
				useRaldenor = true;
			else
				useRaldenor = false;			

			// Load the settings					
			if( Legends == null  ||  Legends.Application == null )
				return;

			// Only the exact value "no" disables the alternating pattern; any other value,
			// including empty, keeps it on.
			if( Legends.Application.AppSettings["ActiveRenderer"]["Alternate"] == "no" )
			{
				alternate = false;
				return;
			}

			alternate = true;
		}

		protected override void DrawItem(System.Drawing.Graphics g, System.Drawing.Rectangle bounds, byte row, byte column)
		{			
			// A copy of the unadjusted cell, used to draw cases at their full size.
			Rectangle origin	= new Rectangle( bounds.Location, bounds.Size );

			// Change item size if we are using the raldenor renderer
			// and the rack is a raldenor rack
			if( useRaldenor )
			{				
				// Alternating pattern: cells whose row and column have the same parity shrink and
				// the others grow. With padding 4, a 30x30 cell at (10,10) becomes 26x26 at
				// (12,12) or 34x34 at (8,8).
				if( alternate )
				{
					if( (column % 2) == 0 )
					{
						if( (row % 2) == 0 )
						{
							bounds.X		+= (ITEM_PADDING / 2);
							bounds.Width	-= ITEM_PADDING;
							bounds.Y		+= (ITEM_PADDING / 2);
							bounds.Height	-= ITEM_PADDING;
						}
						else
						{
							bounds.X		-= (ITEM_PADDING / 2);
							bounds.Width	+= ITEM_PADDING;
							bounds.Y		-= (ITEM_PADDING / 2);
							bounds.Height	+= ITEM_PADDING;
						}
					}
					else
					{
						if( (row % 2) == 0 )
						{
							bounds.X		-= (ITEM_PADDING / 2);
							bounds.Width	+= ITEM_PADDING;
							bounds.Y		-= (ITEM_PADDING / 2);
							bounds.Height	+= ITEM_PADDING;
						}
						else
						{
							bounds.X		+= (ITEM_PADDING / 2);
							bounds.Width	-= ITEM_PADDING;
							bounds.Y		+= (ITEM_PADDING / 2);
							bounds.Height	-= ITEM_PADDING;
						}
					}
				}
				else
				{
					// Column pattern: even columns shrink by the padding, while odd columns always
					// grow by 1 px on each side, even when printing with padding 0.
					if( (column % 2) == 0 )
					{						
						bounds.X		+= (ITEM_PADDING / 2);
						bounds.Width	-= ITEM_PADDING;
						bounds.Y		+= (ITEM_PADDING / 2);
						bounds.Height	-= ITEM_PADDING;						
					}
					else
					{
						bounds.X		-= 1;
						bounds.Width	+= 2;
						bounds.Y		-= 1;
						bounds.Height	+= 2;
					}
				}
			}
			// END - Change item size if we are using the raldenor renderer

			// Get the wine unique ID
			RackItem item	= Rack.Get( column, row );
			bool hasReason	= false;		

			// The annotation is looked up only when the cell exists and the legends expose the
			// application; otherwise no "¤" mark appears.
			if(  item != null && Legends != null  &&  Legends.Application != null )
			{
				string reason = Legends.Application.AppSettings["rlp"][item.SystemUID];				
				if(  reason != string.Empty )
					hasReason = true;
			}

			// CAISSE
			if( Mode == RendererMode.Normal && caisses.ContainsKey( row.ToString() + "," + column.ToString() ) )
			{
				// The inset only moves where the mark is centred; the case itself is drawn from
				// origin.
				bounds.Inflate( -1, -1 );

				DrawPerspectiveItem( g, origin, row, column );									

				// Cases show at most one mark, "¤" before "!", and never "M"; the base item is not
				// drawn for them.
				if( hasReason )
					g.DrawString( "¤", font, brush, bounds, format );
				else if( alerts.ContainsKey( row.ToString() + "," + column.ToString() ) )
					g.DrawString( "!", font, brush, bounds, format );

				return;
			}
			// END - CAISSE		

			// NORMAL	
			// DRAW ITEM
			base.DrawItem (g, bounds, row, column);
			
			// Marks are concatenated, so an annotated magnum whose wine has Grid_Bottles 1 shows
			// "¤M!".
			if( Mode == RendererMode.Normal )
			{		
				string content = string.Empty;

				if( hasReason )
					content = "¤";								

				if( magnums.ContainsKey( row.ToString() + "," + column.ToString() ) )
					content += "M";
				
				if( alerts.ContainsKey( row.ToString() + "," + column.ToString() ) )
					content += "!";

				if( content != string.Empty )
					g.DrawString( content, font, brush, bounds, format );
			}
		}

		public override string GetName()
		{
			return "Rendu Raldenor, magnums, caisses, alerte et suivi";
		}

		public override object Clone()
		{
			// The new instance copies no state; its tables start empty and its flags at their
			// defaults.
			return new RlpRenderer();
		}
	}
}
