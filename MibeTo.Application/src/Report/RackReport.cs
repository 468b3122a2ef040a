#region * Using *
using System;
using System.Drawing;
using MibeTo.Framework.Core;
using MibeTo.Framework.sharpPDF;
#endregion

namespace MibeTo.Application.Report
{
	/// <summary>
	/// Rapport des casiers, une page (ou plus) par casier : le casier dessiné par le moteur de
	/// rendu choisi, en mode impression et avec les légendes de la cave, puis ses emplacements
	/// occupés, rangée par rangée, avec le vin et son année.
	/// </summary>
	public class RackReport : BaseReport
	{
		#region * Const *
		private const int MARGIN = 30;
		private const int TITLE_Y = 60;
		private const int PAGE_TOP = 50;
		private const int BOTTOM_LIMIT = 50;
		private const int ROW_HEIGHT = 20;
		private const int ITEM_WIDTH = 35;
		private const int YEAR_WIDTH = 40;
		/// <summary>
		/// Côté le plus grand d'un emplacement dessiné, et hauteur la plus grande du dessin, en
		/// points ; le dessin est fait à 2 pixels par point.
		/// </summary>
		private const int MAX_SLOT_SIZE = 30;
		private const int MAX_DRAWING_HEIGHT = 330;
		private const int PIXELS_BY_POINT = 2;
		/// <summary>
		/// Un casier coûte un dessin : l'interface d'attente est demandée dès 5 casiers
		/// </summary>
		private const int MIN_ELEMENT_SHOW_PAGE = 5;
		#endregion

		#region * Variables *
		private int m_count = 0;
		#endregion

		#region * Constructor *
		public RackReport(IApplication application, ReportPreference reportPref) : base(application, reportPref)
		{
		}
		#endregion

		#region * BaseReport members *
		/// <summary>
		/// Tous les éléments doivent être des casiers.
		/// </summary>
		protected override bool ValidateDatasource()
		{
			if (Datasource == null)
				return false;

			for (int i = 0; i < Datasource.Count; i++)
			{
				if (!(Datasource[i] is Rack))
					return false;
			}

			m_count = Datasource.Count;
			if (m_count >= MIN_ELEMENT_SHOW_PAGE)
				OnRequestUILongProcess();
			return true;
		}

		protected override void RenderReport()
		{
			BeginRenderReport();
			for (int i = 0; i < Datasource.Count; i++)
			{
				RenderRack((Rack)Datasource[i]);
				if (m_count >= MIN_ELEMENT_SHOW_PAGE)
					SetPercent(Convert.ToInt32((float)(i + 1) / (float)m_count * 100));
			}
			EndRenderReport();
		}
		#endregion

		#region * Private methods *
		private void RenderRack(Rack rack)
		{
			NewPage();
			RenderFooter();
			int y = TITLE_Y;
			y += DrawHeaderText(rack.Name, MARGIN, GetWindowsPosition(y));
			Document.addBookmark(new pdfBookmarkNode(Utility.ToAscii(rack.Name), Page, false, pdfDestinationFactory.createPdfDestinationFit()));

			y = RenderDrawing(rack, y) + ROW_HEIGHT;
			y += DrawHeaderText(Application.GetResourceString("RPT_RACKITEMS") + " (" + rack.GetSpaceUsedEx().ToString() + "/" + rack.Count.ToString() + ")",
				MARGIN, GetWindowsPosition(y));

			int nameWidth = Page.width - 2 * MARGIN - ITEM_WIDTH - YEAR_WIDTH - 20;
			int index = 0;
			for (byte row = 0; row < rack.Rows; row++)
			{
				for (byte column = 0; column < rack.Columns; column++)
				{
					RackItem item = rack.Get(column, row);
					if (item == null || item.IsEmpty || item.Wine == null)
						continue;

					if (y > Page.height - BOTTOM_LIMIT)
					{
						NewPage();
						RenderFooter();
						y = PAGE_TOP;
					}
					Wine wine = item.Wine;
					if (index % 2 == 0)
						DrawBackgroundRectangle(MARGIN, GetWindowsPosition(y));
					DrawTextCenter(item.GetLegend(), MARGIN, GetWindowsPosition(y), ITEM_WIDTH);
					DrawText(FitText(wine.Name.Trim(), nameWidth, false), MARGIN + ITEM_WIDTH + 10, GetWindowsPosition(y));
					if (wine.Year > 0)
						DrawText(wine.Year.ToString(), Page.width - MARGIN - YEAR_WIDTH, GetWindowsPosition(y));
					y += ROW_HEIGHT;
					index++;
				}
			}
		}

		/// <summary>
		/// Le casier dessiné sous y, centré ; rend le y de son bas.
		/// </summary>
		private int RenderDrawing(Rack rack, int y)
		{
			if (rack.Columns == 0 || rack.Rows == 0)
				return y;

			// Un emplacement de plus en largeur et en hauteur pour les bandes des légendes et
			// les décalages des casiers en quinconce.
			int width = Page.width - 2 * MARGIN;
			int slot = Math.Min(MAX_SLOT_SIZE, Math.Min(width / (rack.Columns + 2), MAX_DRAWING_HEIGHT / (rack.Rows + 2)));
			int drawingWidth = Math.Max(1, slot * (rack.Columns + 2));
			int drawingHeight = Math.Max(1, slot * (rack.Rows + 2));

			ICellarRenderer renderer = ((IApplication2)Application).CreateCellarRenderer();
			using (Bitmap image = new Bitmap(drawingWidth * PIXELS_BY_POINT, drawingHeight * PIXELS_BY_POINT))
			{
				using (Graphics graph = Graphics.FromImage(image))
				{
					graph.Clear(Color.White);
					graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					renderer.Draw(graph, new Rectangle(0, 0, image.Width, image.Height), rack, null, Application.Legends.Legends, RendererMode.Print);
				}
				AddImage(image, MARGIN + (width - drawingWidth) / 2, GetWindowsPosition(y + drawingHeight), drawingWidth, drawingHeight);
			}
			return y + drawingHeight;
		}

		private void RenderFooter()
		{
			DrawText(Application.GetResourceString("RPT_EDIT") + " " + DateTime.Now.ToShortDateString(), 12, GetWindowsPosition(Page.height - 15));
			DrawText("- " + PageNumber.ToString() + " - ", Page.width / 2 - 20, GetWindowsPosition(Page.height - 15));
		}
		#endregion
	}
}
