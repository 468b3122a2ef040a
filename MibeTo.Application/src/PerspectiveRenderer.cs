/*
 * Renders rack slots in perspective. DrawItem picks the drawing routine from Mode: perspective
 * shapes for normal and selection drawing, printable squares for printing, and plain squares for
 * any other mode.
 */
using System.Drawing;

namespace MibeTo.Application
{
	/// <summary>
	/// Description résumée de PerspectiveRenderer.
	/// </summary>
	public class PerspectiveRenderer : DefaultRenderer
	{
		public PerspectiveRenderer()
			: base("Mode perspective")
		{
		}

		public override object Clone()
		{
			return new PerspectiveRenderer();
		}

		protected override void DrawItem(Graphics g, Rectangle bounds, byte row, byte column)
		{
			if(Mode == RendererMode.Normal)
			{
				DrawPerspectiveItem(g, bounds, row, column);
			}
			else if(Mode == RendererMode.Select)
			{
				DrawPerspectiveSelectionItem(g, bounds, row, column);
			}
			else if(Mode == RendererMode.Print)
			{
				DrawPrintSquareItem(g, bounds, row, column);
			}
			else
			{
				DrawSquareItem(g, bounds, row, column);
			}
		}
	}
}
