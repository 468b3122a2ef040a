using System;
using System.Drawing;
using System.Windows.Forms;

namespace MibeTo.Application.Component
{
	/// <summary>
	/// Grid of the user's food and wine pairings (the food editor's list).
	/// </summary>
	public class FoodItemsDatagrid : DataGrid
	{
		internal FoodItemsDatagrid() : base()
		{
		}

		/// <summary>
		/// Gives the grid the look of the program's other grids; run it once the table style is
		/// added.
		/// </summary>
		public void UserInit()
		{
			LoadGridStyle();
		}

		private void LoadGridStyle()
		{
			// Only the first table style is styled, and nothing is changed when there is none.
			if (this.TableStyles.Count > 0)
			{
				this.TableStyles[0].SelectionBackColor = Color.Orange;
				this.TableStyles[0].HeaderBackColor = Color.LightGray;
			}
			this.CaptionVisible = false;
		}
	}
}
