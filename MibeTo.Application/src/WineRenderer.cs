using System.Drawing;
using MibeTo.Framework;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	/// <summary>
	/// Classe de dessins d'objets vins.
	/// </summary>
	public class WineRenderer : IWineRenderer
	{
		/// <summary>
		/// Constructeur.
		/// </summary>
		internal WineRenderer()
		{
		}

		/// <summary>
		/// Dessine un vin dans le rectangle passé en paramètre, à l'aide d'un objet Graphics passé également en paramètre,
		/// d'après les informations contenu dans la collection legends.
		/// </summary>
		public void Draw(Graphics g, Rectangle bounds, Wine wine, LegendCollection legends)
		{
			// Null or deleted wines are not drawn, leaving the cell background as is.
			if (wine != null && wine.State != ObjectState.Deleted)
			{
				// Matches is read as returning at least two colours: index 0 the main colour,
				// index 1 an optional second one.
				Color[] colors = legends.Matches(wine);

				// With a second colour, the cell is split along its diagonal: top-left triangle in
				// the first colour, bottom-right in the second.
				if (colors[1] != Color.Empty)
				{
					Point p1 = new Point(bounds.X, bounds.Y);
					Point p2 = new Point(bounds.X, bounds.Y + bounds.Height);
					Point p3 = new Point(bounds.X + bounds.Width, bounds.Y);
											
					Point[] points = new Point[]{p1, p2, p3};
							
					using (SolidBrush brush = new SolidBrush(colors[0]))
					{
						g.FillPolygon(brush, points);

						// One brush is reused for both triangles by changing its colour between
						// fills.
						brush.Color = colors[1];
						p1 = new Point(bounds.X + bounds.Width, bounds.Y);
						p2 = new Point(bounds.X + bounds.Width, bounds.Y + bounds.Height);
						p3 = new Point(bounds.X, bounds.Y + bounds.Height);

						points = new Point[]{p1, p2, p3};
						g.FillPolygon(brush, points);
					}
				}
				else
				{
					using (SolidBrush brush = new SolidBrush(colors[0]))
					{
						g.FillRectangle(brush, bounds);
					}
				}
			}
		}
	}
}
