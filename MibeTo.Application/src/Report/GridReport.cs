#region * Using *
using System;
using System.Collections;
using System.Data;
using MibeTo.Framework.sharpPDF;
#endregion

namespace MibeTo.Application.Report
{
	/// <summary>
	/// Rapport en grille bâti par l'assistant : pour chaque GridReportWrapper de la source, les
	/// lignes de sa table (filtrées comme dans la fenêtre, triées sur la colonne choisie) dans les
	/// seules colonnes choisies, chacune à sa part en pourcentage de la largeur utile. Le titre des
	/// colonnes est répété en haut de chaque page. Il ne s'appuie pas sur Report.cs.
	/// </summary>
	public class GridReport : BaseReport
	{
		#region * Const *
		private const int MARGIN = 30;
		private const int TITLE_Y = 60;
		private const int PAGE_TOP = 50;
		private const int BOTTOM_LIMIT = 50;
		private const int ROW_HEIGHT = 20;
		private const int CELL_PADDING = 3;
		/// <summary>
		/// Nombre de lignes à partir duquel l'interface d'attente est demandée
		/// </summary>
		private const int MIN_ROWS_SHOW_PAGE = 200;
		#endregion

		#region * Variables *
		private int m_count = 0;
		private int m_done = 0;
		#endregion

		#region * Constructor *
		public GridReport(IApplication application, ReportPreference reportPref) : base(application, reportPref)
		{
		}
		#endregion

		#region * BaseReport members *
		/// <summary>
		/// Chaque élément doit être un GridReportWrapper avec une table et au moins une colonne
		/// choisie, trouvée dans la table et de largeur non nulle.
		/// </summary>
		protected override bool ValidateDatasource()
		{
			if (Datasource == null || Datasource.Count == 0)
				return false;

			int count = 0;
			for (int i = 0; i < Datasource.Count; i++)
			{
				GridReportWrapper wrapper = Datasource[i] as GridReportWrapper;
				if (wrapper == null || wrapper.Table == null || wrapper.Table.DataSource == null)
					return false;
				if (GetColumns(wrapper, 100).Count == 0)
					return false;
				count += wrapper.GetRows().Count;
			}

			m_count = count;
			if (m_count >= MIN_ROWS_SHOW_PAGE)
				OnRequestUILongProcess();
			return true;
		}

		protected override void RenderReport()
		{
			m_done = 0;
			BeginRenderReport();
			for (int i = 0; i < Datasource.Count; i++)
			{
				RenderGrid((GridReportWrapper)Datasource[i]);
			}
			EndRenderReport();
		}
		#endregion

		#region * Private methods *
		/// <summary>
		/// Une grille, à partir d'une nouvelle page
		/// </summary>
		private void RenderGrid(GridReportWrapper wrapper)
		{
			DataView rows = wrapper.GetRows();
			string title = (wrapper.Name == string.Empty ? rows.Table.TableName : wrapper.Name);

			NewPage();
			ArrayList columns = GetColumns(wrapper, Page.width - 2 * MARGIN);
			int y = TITLE_Y;
			y += DrawHeaderText(title, MARGIN, GetWindowsPosition(y));
			Document.addBookmark(new pdfBookmarkNode(Utility.ToAscii(title), Page, false, pdfDestinationFactory.createPdfDestinationFit()));
			RenderPageHeader(columns, ref y);

			for (int i = 0; i < rows.Count; i++)
			{
				if (y > Page.height - BOTTOM_LIMIT)
				{
					NewPage();
					y = PAGE_TOP;
					RenderPageHeader(columns, ref y);
				}

				if (i % 2 == 1)
					DrawBackgroundRectangle2(MARGIN, GetWindowsPosition(y), GetWidth(columns));
				for (int j = 0; j < columns.Count; j++)
				{
					Column column = (Column)columns[j];
					string text = FormatValue(rows[i][column.Index]);
					DrawText(FitText(text, column.Width - 2 * CELL_PADDING, false), column.X + CELL_PADDING, GetWindowsPosition(y));
				}
				y += ROW_HEIGHT;

				m_done++;
				if (m_count >= MIN_ROWS_SHOW_PAGE)
					SetPercent(Convert.ToInt32((float)m_done / (float)m_count * 100));
			}
		}

		/// <summary>
		/// Pied de page (date d'édition, numéro) et titres des colonnes à y
		/// </summary>
		private void RenderPageHeader(ArrayList columns, ref int y)
		{
			DrawText(Application.GetResourceString("RPT_EDIT") + " " + DateTime.Now.ToShortDateString(), 12, GetWindowsPosition(Page.height - 15));
			DrawText("- " + PageNumber.ToString() + " - ", Page.width / 2 - 20, GetWindowsPosition(Page.height - 15));

			DrawBackgroundRectangle2(MARGIN, GetWindowsPosition(y), GetWidth(columns));
			for (int j = 0; j < columns.Count; j++)
			{
				Column column = (Column)columns[j];
				DrawBoldText(FitText(column.Name, column.Width - 2 * CELL_PADDING, true), column.X + CELL_PADDING, GetWindowsPosition(y));
			}
			y += ROW_HEIGHT + 4;
		}

		/// <summary>
		/// Les colonnes choisies à imprimer, placées de gauche à droite dans la largeur donnée.
		/// Une colonne à 0 % ou absente de la table est laissée ; si les parts dépassent 100 %,
		/// elles sont ramenées à la largeur.
		/// </summary>
		private static ArrayList GetColumns(GridReportWrapper wrapper, int width)
		{
			GridColumnPrefCollection prefs = wrapper.SelectedColumns;
			int total = 0;
			for (int i = 0; i < prefs.Count; i++)
				total += prefs[i].Percent;
			if (total > 100)
				width = width * 100 / total;

			ArrayList result = new ArrayList();
			int x = MARGIN;
			for (int i = 0; i < prefs.Count; i++)
			{
				int index = wrapper.GetColumnIndex(prefs[i].Name);
				int columnWidth = prefs[i].ToWidth(width);
				if (index != -1 && columnWidth > 0)
				{
					result.Add(new Column(prefs[i].Name, index, x, columnWidth));
					x += columnWidth;
				}
			}
			return result;
		}

		private static int GetWidth(ArrayList columns)
		{
			Column last = (Column)columns[columns.Count - 1];
			return last.X + last.Width - MARGIN;
		}

		/// <summary>
		/// Texte d'une cellule, écrit comme dans les grilles : date courte, nombre décimal en
		/// "n", vide pour une valeur absente
		/// </summary>
		private static string FormatValue(object value)
		{
			if (value == null || value == DBNull.Value)
				return string.Empty;
			if (value is DateTime)
				return ((DateTime)value).ToShortDateString();
			if (value is float || value is double || value is decimal)
				return ((IFormattable)value).ToString("n", null);
			return value.ToString();
		}
		#endregion

		#region * Column *
		/// <summary>
		/// Une colonne imprimée : son titre, son index dans la table, sa place en points
		/// </summary>
		private class Column
		{
			public readonly string Name;
			public readonly int Index;
			public readonly int X;
			public readonly int Width;

			public Column(string name, int index, int x, int width)
			{
				Name = name;
				Index = index;
				X = x;
				Width = width;
			}
		}
		#endregion
	}
}
