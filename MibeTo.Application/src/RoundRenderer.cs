/*
 * Renders rack slots as circles. DrawItem uses the circle selection shape in Select mode, the
 * printable circle in Print mode, and the plain circle in every other mode, including Normal.
 */
using System.Drawing;

namespace MibeTo.Application
{
	/// <summary>
	/// Description résumée de ROUNDRenderer.
	/// </summary>
	public class RoundRenderer : DefaultRenderer
	{
		public RoundRenderer()
			: base("Mode arrondi")
		{
		}

		public override object Clone()
		{
			return new RoundRenderer();
		}

		protected override void DrawItem(Graphics g, Rectangle bounds, byte row, byte column)
		{
			if(Mode == RendererMode.Select)
			{
				DrawCircleSelectionItem(g, bounds, row, column);
			}
			else if(Mode == RendererMode.Print)
			{
				DrawPrintCircleItem(g, bounds, row, column);
			}
			else
			{
				DrawCircleItem(g, bounds, row, column);
			}
		}
	}
}
