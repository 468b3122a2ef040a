/*
 * Renders a PDF wine cellar book: first a title page with today's date, then each wine in the data
 * source. The wines are sorted with WineBookComparer2 when the source is an ArrayList. Wines whose
 * trimmed, upper-cased name equals DELETED are skipped, and the progress percentage is updated
 * after each row.
 */
using System;
using System.Collections;
using System.Drawing;
using MibeTo.Framework.Core;
using MibeTo.Framework.sharpPDF;
using MibeTo.Framework.sharpPDF.Enumerators;

namespace MibeTo.Application.Report
{
	public class WineCellarBook : WineReport
	{
		public WineCellarBook(IApplication application, ReportPreference reportPref) : base(application, reportPref)
		{
		}

		public WineCellarBook(IApplication application) : base(application)
		{
		}

		/// <summary>
		/// Empty override: no header is rendered for each wine.
		/// </summary>
		protected override void RenderHeader(Wine wine)
		{
		}

		protected override void RenderReport()
		{
			wineFont = new Font("Arial", 11, FontStyle.Bold);
			SortList();
			BeginRenderReport();
			this.RenderHeaderPage();
			for(int i=0; i < this.Datasource.Count; i++)
			{
				Wine wine = (Wine) this.Datasource[i];
				if (wine.Name.ToUpper().Trim() != DELETED)
					this.RenderWine(wine, true);

				if (m_count > 0)
				{
					// Uses the index before this row counts as done; for example, i = 5 with
					// m_count = 20 gives 25.
					int progress = Convert.ToInt32(((float) i / (float) m_count)*100);
					SetPercent(progress);
				}
			}
			EndRenderReport();
		}

		protected void RenderHeaderPage()
		{
			NewPage();
			Page.addText(Application.GetResourceString("WINE_CELLAR_BOOK_1"), 220, GetWindowsPosition(350), predefinedFont.csHelveticaBold, 18, predefinedColor.Black);
			Page.addText(Utility.Format(Application.GetResourceString("WINE_CELLAR_BOOK_2"), DateTime.Now.ToShortDateString()), 195, GetWindowsPosition(390), predefinedFont.csHelveticaBold, 18, predefinedColor.Black);
			DrawText("- " + PageNumber.ToString() + " - ", Page.width/2 - 20, GetWindowsPosition(Page.height - 15));
		}

		private void SortList()
		{
			// Other data source types keep the order they were given in.
			if (Datasource is ArrayList)
				((ArrayList) Datasource).Sort(new WineBookComparer2());
		}
	}
}
