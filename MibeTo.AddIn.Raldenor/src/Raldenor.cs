/*
 * Six RoundRenderer variants that, for racks whose name contains "raldenor", move and resize each
 * slot's rectangle before the base DrawItem draws it, so circles alternate between smaller and
 * larger. In each variant DetermineItemSize first runs SetSettings, which copies the rack name
 * test, the print mode and the rack's RowSpace into fields before base sizing. DrawItem reads only
 * those fields, so until sizing has run it uses the defaults set at construction. The variants
 * differ in which cells shrink by ITEM_PADDING and which grow: by column, by row and column
 * parity, or by column plus a sideways shift of whole row groups.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using MibeTo.Framework.Core;

using MibeTo.Application;

namespace MibeTo.AddIn.Raldenor
{
	/// <summary>
	/// Variant that pads or enlarges each slot in a checkerboard pattern, or by column only when
	/// the "Alternate" setting is "no", for racks whose name contains "raldenor".
	/// </summary>
	public class RaldenorRenderer : RoundRenderer
	{
		/// <summary>
		/// Set by SetSettings from the rack name; when false DrawItem passes the bounds to the base
		/// unchanged, so other racks are drawn as the base renderer draws them.
		/// </summary>
		private bool useEngine = true;
		/// <summary>
		/// True unless the RaldenorRenderer/Alternate application setting equals "no"; keeps its
		/// last value when Legends or its Application is null.
		/// </summary>
		private bool alternate = true;
		/// <summary>
		/// Pixels taken from or added to each dimension, half on each side, so 4 moves every edge
		/// by 2 pixels; SetSettings makes it 0 when printing, which turns the padded branches into
		/// no-ops.
		/// </summary>
		private int ITEM_PADDING = 4;

		public RaldenorRenderer()
		{
		}

		protected override void DetermineItemSize(System.Drawing.Rectangle r)
		{
			// Settings are refreshed before the base sizes items so that a change of rack or mode
			// is seen on this pass.
			SetSettings();
			base.DetermineItemSize (r);
		}

		private void SetSettings()
		{
			if( Rack == null )
				return;
		
			if( this.Mode == RendererMode.Print )
				ITEM_PADDING = 0;
			else
				ITEM_PADDING = 4;
		
			// Case-insensitive substring test: a name such as "Cave RALDENOR 2" enables the engine
			// and "Rack A" disables it.
			if( this.Rack.Name.Trim().ToLower().IndexOf("raldenor") > -1 )
				useEngine = true;
			else
				useEngine = false;

			if( base.Legends == null )
				return;
			
			if( base.Legends.Application == null )
				return;


			// Any other value, including "No" with a capital, keeps the checkerboard.
			if( base.Legends.Application.AppSettings["RaldenorRenderer"]["Alternate"] == "no" )
				alternate = false;
			else
				alternate = true;
		}

		protected override void DrawItem(System.Drawing.Graphics g, System.Drawing.Rectangle bounds, byte row, byte column)
		{
			if( useEngine )
			{
				// Checkerboard: cells whose row and column have the same parity shrink, the others
				// grow by the same amount. With padding 4, bounds (10,10,20,20) become
				// (12,12,16,16) when shrunk and (8,8,24,24) when grown, so a grown circle reaches
				// 2 pixels past its slot.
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
					// Column-only mode: even columns shrink by ITEM_PADDING, odd columns grow by a
					// fixed 1 pixel per side, so when printing with padding 0 odd columns still
					// grow.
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

			// Rectangle is a struct passed by value, so the adjustments above affect only this
			// call.
			base.DrawItem (g, bounds, row, column);
		}

		public override string GetName()
		{
			return "Rendu Raldenor";
		}

		public override object Clone()
		{
			// Returns a new instance with default fields; nothing is copied, and its settings are
			// read again on its own next DetermineItemSize.
			RaldenorRenderer result = new RaldenorRenderer();
			return result;
		}
	}

	/// <summary>
	/// Column-only variant with the sizes reversed: even columns grow by 1 pixel per side and odd
	/// columns shrink by ITEM_PADDING. Printing keeps a padding of 2, so odd columns still shrink
	/// by 1 pixel per side on paper.
	/// </summary>
	public class RaldenorRenderer2 : RoundRenderer
	{
		private bool useEngine = true;
		private int ITEM_PADDING = 4;

		public RaldenorRenderer2()
		{
		}

		protected override void DetermineItemSize(System.Drawing.Rectangle r)
		{
			SetSettings();
			base.DetermineItemSize (r);
		}

		private void SetSettings()
		{
			if( Rack == null )
				return;
		
			if( this.Mode == RendererMode.Print )
				ITEM_PADDING = 2;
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
		}

		protected override void DrawItem(System.Drawing.Graphics g, System.Drawing.Rectangle bounds, byte row, byte column)
		{
			if( useEngine )
			{
				if( column % 2 == 0 )
				{
					// paire
					bounds.X -= 1;
					bounds.Y -= 1;
                    bounds.Width += 2;
					bounds.Height += 2;
				}
				else
				{
					
					bounds.X += ITEM_PADDING/2;
                    bounds.Y += ITEM_PADDING/2;
					bounds.Width -= ITEM_PADDING;
					bounds.Height -= ITEM_PADDING;
				}
			}

			base.DrawItem (g, bounds, row, column);
		}

		public override string GetName()
		{
			return "Rendu Raldenor par rangé";
		}

		public override object Clone()
		{
			RaldenorRenderer2 result = new RaldenorRenderer2();
			return result;
		}
	}

	/// <summary>
	/// Same column sizing as RaldenorRenderer2, plus a sideways shift of alternate row groups when
	/// the rack's RowSpace is odd.
	/// </summary>
	public class RaldenorRenderer3 : RoundRenderer
	{
		int rowInterval = 0;
		bool useEngine = true;
		int ITEM_PADDING = 4;
		/// <summary>
		/// Number of group starts seen since the last SetSettings, which resets it so that each
		/// sizing pass counts from zero.
		/// </summary>
		int m_group = 0;
		public RaldenorRenderer3()
		{
		}

		protected override void DetermineItemSize(System.Drawing.Rectangle r)
		{
			SetSettings();
			base.DetermineItemSize (r);
		}

		private void SetSettings()
		{
			if( Rack == null )
				return;
		
			if( this.Mode == RendererMode.Print )
				ITEM_PADDING = 2;
			else
				ITEM_PADDING = 4;
		
			if( this.Rack.Name.Trim().ToLower().IndexOf("raldenor") > -1 )
				useEngine = true;
			else
				useEngine = false;

			rowInterval = this.Rack.RowSpace;
			m_group = 0;

			if( base.Legends == null )
				return;
			
			if( base.Legends.Application == null )
				return;
		}

		protected override void DrawItem(System.Drawing.Graphics g, System.Drawing.Rectangle bounds, byte row, byte column)
		{
			if( useEngine )
			{
				if( column % 2 == 0 )
				{
					// paire
					bounds.X -= 1;
					bounds.Y -= 1;
                    bounds.Width += 2;
					bounds.Height += 2;
				}
				else
				{
					bounds.X += ITEM_PADDING/2;
                    bounds.Y += ITEM_PADDING/2;
					bounds.Width -= ITEM_PADDING;
					bounds.Height -= ITEM_PADDING;
				}


				// An even RowSpace, including 0, skips the shift entirely, which also keeps row %
				// RowSpace from dividing by zero.
				if( (this.Rack.RowSpace % 2) != 0 )
				{
					// The count rises when column 0 of a row that is a multiple of RowSpace is
					// drawn, so its value depends on the order DrawItem is called in. With
					// RowSpace 3, row 0 gives 1, row 3 gives 2 and row 6 gives 3.
					if( row % this.Rack.RowSpace == 0 && column == 0)
						m_group += 1;

					
					// Rows before the first whole group never move. In even-numbered groups, odd
					// rows move right and even rows move left by half an item width. With RowSpace
					// 3, rows 3 and 5 move right and row 4 moves left, while rows 6 to 8 (group 3)
					// stay in place.
					if( row > 0 && row >= this.Rack.RowSpace)
					{
						if( m_group % 2 == 0 )
						{
							if( (row % 2) != 0 )
								bounds.X = bounds.X + ItemSize.Width/2 ;
							else
								bounds.X = bounds.X - ItemSize.Width/2 ;
						}
					}

				}

			}

			base.DrawItem (g, bounds, row, column);
		}

		public override string GetName()
		{
			return "Rendu Raldenor (OoOoOo)";
		}

		public override object Clone()
		{
			RaldenorRenderer3 result = new RaldenorRenderer3();
			return result;
		}
	}

	/// <summary>
	/// Same row-group shift as RaldenorRenderer3, but with the column sizing swapped: even columns
	/// shrink by ITEM_PADDING and odd columns grow by 1 pixel per side.
	/// </summary>
	public class RaldenorRenderer4 : RoundRenderer
	{
		int rowInterval = 0;
		bool useEngine = true;
		int ITEM_PADDING = 4;
		int m_group = 0;
		public RaldenorRenderer4()
		{
		}

		protected override void DetermineItemSize(System.Drawing.Rectangle r)
		{
			SetSettings();
			base.DetermineItemSize (r);
		}

		private void SetSettings()
		{
			if( Rack == null )
				return;
		
			if( this.Mode == RendererMode.Print )
				ITEM_PADDING = 2;
			else
				ITEM_PADDING = 4;
		
			if( this.Rack.Name.Trim().ToLower().IndexOf("raldenor") > -1 )
				useEngine = true;
			else
				useEngine = false;

			rowInterval = this.Rack.RowSpace;
			m_group = 0;

			if( base.Legends == null )
				return;
			
			if( base.Legends.Application == null )
				return;
		}

		protected override void DrawItem(System.Drawing.Graphics g, System.Drawing.Rectangle bounds, byte row, byte column)
		{
			if( useEngine )
			{
				if( column % 2 == 0 )
				{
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

				if( (this.Rack.RowSpace % 2) != 0 )
				{
					if( row % this.Rack.RowSpace == 0 && column == 0)
						m_group += 1;

					
					if( row > 0 && row >= this.Rack.RowSpace)
					{
						if( m_group % 2 == 0 )
						{
							if( (row % 2) != 0 )
								bounds.X = bounds.X + ItemSize.Width/2 ;
							else
								bounds.X = bounds.X - ItemSize.Width/2 ;
						}
					}

				}

			}

			base.DrawItem (g, bounds, row, column);
		}

		public override string GetName()
		{
			return "Rendu Raldenor (oOoOoO)";
		}

		public override object Clone()
		{
			RaldenorRenderer4 result = new RaldenorRenderer4();
			return result;
		}
	}

	/// <summary>
	/// Checkerboard variant: cells whose row and column parities match shrink by ITEM_PADDING, and
	/// mixed-parity cells grow by 1 pixel per side. Cells (0,0) and (1,1) shrink, while (0,1) and
	/// (1,0) grow.
	/// </summary>
	public class RaldenorRenderer5 : RoundRenderer
	{
		int rowInterval = 0;
		bool useEngine = true;
		int ITEM_PADDING = 4;
		int m_group = 0;
		public RaldenorRenderer5()
		{
		}

		protected override void DetermineItemSize(System.Drawing.Rectangle r)
		{
			SetSettings();
			base.DetermineItemSize (r);
		}

		private void SetSettings()
		{
			if( Rack == null )
				return;
		
			if( this.Mode == RendererMode.Print )
				ITEM_PADDING = 2;
			else
				ITEM_PADDING = 4;
		
			if( this.Rack.Name.Trim().ToLower().IndexOf("raldenor") > -1 )
				useEngine = true;
			else
				useEngine = false;

			rowInterval = this.Rack.RowSpace;
			m_group = 0;

			if( base.Legends == null )
				return;
			
			if( base.Legends.Application == null )
				return;
		}

		protected override void DrawItem(System.Drawing.Graphics g, System.Drawing.Rectangle bounds, byte row, byte column)
		{
			if( useEngine )
			{
				// Row and column are unsigned bytes, so both values are 0 or 1.
				int imod = column % 2;
				int jmod = row % 2;

				if( imod == 0 && jmod == 0 )
				{
					bounds.X += ITEM_PADDING/2;
                    bounds.Y += ITEM_PADDING/2;
					bounds.Width -= ITEM_PADDING;
					bounds.Height -= ITEM_PADDING;
				}
				else if( imod != 0 && jmod == 0 )
				{
					bounds.X -= 1;
					bounds.Y -= 1;
                    bounds.Width += 2;
					bounds.Height += 2;
				}
				else if( imod == 0 && jmod != 0 )
				{
					bounds.X -= 1;

					bounds.Y -= 1;
                    bounds.Width += 2;
					bounds.Height += 2;
				}
				else
				{
					bounds.X += ITEM_PADDING/2;
                    bounds.Y += ITEM_PADDING/2;
					bounds.Width -= ITEM_PADDING;
					bounds.Height -= ITEM_PADDING;
				}

			}

			base.DrawItem (g, bounds, row, column);
		}

		public override string GetName()
		{
			return "Rendu Raldenor alternance (oOoOoO)";
		}

		public override object Clone()
		{
			RaldenorRenderer5 result = new RaldenorRenderer5();
			return result;
		}

	}


	/// <summary>
	/// Inverse of RaldenorRenderer5: matching-parity cells grow by 1 pixel per side and
	/// mixed-parity cells shrink by ITEM_PADDING.
	/// </summary>
	public class RaldenorRenderer6 : RoundRenderer
	{
		int rowInterval = 0;
		bool useEngine = true;
		int ITEM_PADDING = 4;
		int m_group = 0;
		public RaldenorRenderer6()
		{
		}

		protected override void DetermineItemSize(System.Drawing.Rectangle r)
		{
			SetSettings();
			base.DetermineItemSize (r);
		}

		private void SetSettings()
		{
			if( Rack == null )
				return;
		
			if( this.Mode == RendererMode.Print )
				ITEM_PADDING = 2;
			else
				ITEM_PADDING = 4;
		
			if( this.Rack.Name.Trim().ToLower().IndexOf("raldenor") > -1 )
				useEngine = true;
			else
				useEngine = false;

			rowInterval = this.Rack.RowSpace;
			m_group = 0;

			if( base.Legends == null )
				return;
			
			if( base.Legends.Application == null )
				return;
		}

		protected override void DrawItem(System.Drawing.Graphics g, System.Drawing.Rectangle bounds, byte row, byte column)
		{
			if( useEngine )
			{
				int imod = column % 2;
				int jmod = row % 2;

				if( imod == 0 && jmod == 0 )
				{
					bounds.X -= 1;
					bounds.Y -= 1;
                    bounds.Width += 2;
					bounds.Height += 2;
				}
				else if( imod != 0 && jmod == 0 )
				{

					bounds.X += ITEM_PADDING/2;
                    bounds.Y += ITEM_PADDING/2;
					bounds.Width -= ITEM_PADDING;
					bounds.Height -= ITEM_PADDING;
				}
				else if( imod == 0 && jmod != 0 )
				{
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

			base.DrawItem (g, bounds, row, column);
		}

		public override string GetName()
		{
			return "Rendu Raldenor alternance (OoOoOo)";
		}

		public override object Clone()
		{
			RaldenorRenderer6 result = new RaldenorRenderer6();
			return result;
		}

	}
}
