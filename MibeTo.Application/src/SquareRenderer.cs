/*
 * Square-mode renderer that picks a drawing routine inherited from DefaultRenderer for each cell,
 * choosing selection, print or normal square drawing according to the current Mode.
 */
using System.Drawing;

using MibeTo.Framework.Core; 
using MibeTo.Controls;
using MibeTo.Food;

namespace MibeTo.Application
{
	/// <summary>
	/// Définit le renderer "Carré".
	/// </summary>
	public class SquareRenderer : DefaultRenderer
	{
		#region Constructors

		public SquareRenderer() : base( "Mode carré" )
		{			
		}

		#endregion

		#region Methods

        /// <summary>
        /// Builds a new instance through the default constructor instead of copying this one.
        /// </summary>
        public override object Clone()
        {
            return new SquareRenderer();
        }


 		/// <summary>
 		/// Any Mode other than Select or Print uses the normal square drawing.
 		/// </summary>
 		protected override void DrawItem( Graphics g, Rectangle bounds, byte row, byte column )
		{
			if( Mode == RendererMode.Select )
			{
				DrawSquareSelectionItem( g, bounds, row, column );
			}
			else if( Mode == RendererMode.Print )
			{
				DrawPrintSquareItem( g, bounds, row, column );				
			}
			else
			{
				DrawSquareItem( g, bounds, row, column );
			}
		}

		#endregion

	}

}
