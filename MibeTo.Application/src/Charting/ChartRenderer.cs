using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MibeTo.Application.Charting
{
	/// <summary>
	/// Moteur de rendu par défaut : dessine un graphique en barres, en secteurs, en lignes ou en
	/// courbes, avec son titre, sa légende (les séries) et ses entêtes (l'axe horizontal)
	/// </summary>
	public class ChartRenderer : IChartRenderer
	{
		private const int PADDING = 4;
		private const int LEGEND_BOX = 8;

		private static readonly Color TextColor = Color.FromArgb(64, 64, 64);
		private static readonly Color AxisColor = Color.Gray;

		/// <summary>
		/// Constructeur
		/// </summary>
		public ChartRenderer()
		{}

		#region IChartRenderer

		/// <summary>
		/// Dessine le graphique dans le rectangle donné. The renderer keeps no state, so one
		/// instance is shared by every chart of a panel.
		/// </summary>
		public void Draw(Graphics g, Rectangle bounds, Chart chart)
		{
			if(g == null)
			{
				throw new ArgumentNullException("g");
			}

			if(chart == null)
			{
				throw new ArgumentNullException("chart");
			}

			if(bounds.Width <= PADDING * 2 || bounds.Height <= PADDING * 2)
			{
				return;
			}

			using(Font font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point))
			using(Font titleFont = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point))
			using(SolidBrush textBrush = new SolidBrush(TextColor))
			{
				// le cadre
				g.FillRectangle(Brushes.White, bounds);
				using(Pen border = new Pen(Color.Silver))
				{
					g.DrawRectangle(border, bounds);
				}

				Rectangle area = Rectangle.Inflate(bounds, -PADDING, -PADDING);

				// le titre
				if(chart.Name.Length > 0)
				{
					// A title too long for one line ends with an ellipsis.
					using(StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
					{
						format.Trimming = StringTrimming.EllipsisCharacter;
						g.DrawString(chart.Name, titleFont, textBrush, new RectangleF(area.X, area.Y, area.Width, titleFont.Height), format);
					}
					area = new Rectangle(area.X, area.Y + titleFont.Height + PADDING, area.Width, area.Height - titleFont.Height - PADDING);
				}

				if(chart.ChartType == ChartType.Pie)
				{
					DrawPie(g, area, chart, font, textBrush);
				}
				else
				{
					DrawSeries(g, area, chart, font, textBrush);
				}
			}
		}

		#endregion

		#region Pie

		/// <summary>
		/// One slice per row, sized by the sum of the row's values; the legend on the right gives
		/// each slice's name and share.
		/// </summary>
		private void DrawPie(Graphics g, Rectangle area, Chart chart, Font font, Brush textBrush)
		{
			float total = 0;
			for(int i = 0; i < chart.Data.Count; i++)
			{
				total += Sum(chart.Data[i]);
			}

			if(total <= 0 || area.Height <= 0)
			{
				return;
			}

			int diameter = Math.Min(area.Height, area.Width / 2);
			Rectangle pie = new Rectangle(area.X, area.Y + (area.Height - diameter) / 2, diameter, diameter);

			SmoothingMode mode = g.SmoothingMode;
			g.SmoothingMode = SmoothingMode.AntiAlias;

			float start = -90;
			for(int i = 0; i < chart.Data.Count; i++)
			{
				float sweep = Sum(chart.Data[i]) * 360 / total;
				if(sweep > 0)
				{
					using(SolidBrush brush = new SolidBrush(chart.Data[i].Color))
					{
						g.FillPie(brush, pie, start, sweep);
					}
					start += sweep;
				}
			}
			g.DrawEllipse(Pens.Gray, pie);
			g.SmoothingMode = mode;

			// la légende
			int x = pie.Right + PADDING * 2;
			int y = area.Y;
			for(int i = 0; i < chart.Data.Count && y + font.Height <= area.Bottom; i++)
			{
				ChartItemCollection row = chart.Data[i];
				string text = row.Name + " (" + Math.Round(Sum(row) * 100 / total).ToString() + "%)";
				// A name too long for the narrow pane wraps, its share on the following lines.
				int height = Math.Max(font.Height, (int)Math.Ceiling(g.MeasureString(text, font, Math.Max(1, area.Right - x - LEGEND_BOX - PADDING)).Height));
				DrawLegendItem(g, x, y, area.Right - x, height, row, text, font, textBrush);
				y += height + 2;
			}
		}

		#endregion

		#region Bar, Line, Curve

		/// <summary>
		/// Column i holds the i-th value of every row, under the i-th header. Bars stand side by
		/// side within a column; lines and curves join the values of one row.
		/// </summary>
		private void DrawSeries(Graphics g, Rectangle area, Chart chart, Font font, Brush textBrush)
		{
			// la légende, en haut, les séries les unes à la suite des autres
			int x = area.X;
			int y = area.Y;
			for(int i = 0; i < chart.Data.Count; i++)
			{
				ChartItemCollection row = chart.Data[i];
				int width = LEGEND_BOX + PADDING + (int)Math.Ceiling(g.MeasureString(row.Name, font).Width);
				if(x > area.X && x + width > area.Right)
				{
					x = area.X;
					y += font.Height + 2;
				}
				DrawLegendItem(g, x, y, width, font.Height, row, row.Name, font, textBrush);
				x += width + PADDING * 2;
			}
			if(chart.Data.Count > 0)
			{
				y += font.Height + PADDING;
			}

			int columns = chart.Headers.Count;
			float max = 0;
			for(int i = 0; i < chart.Data.Count; i++)
			{
				ChartItemCollection row = chart.Data[i];
				columns = Math.Max(columns, row.Count);
				for(int j = 0; j < row.Count; j++)
				{
					max = Math.Max(max, row[j].Value);
				}
			}

			// l'axe vertical porte la plus grande valeur; l'axe horizontal les entêtes
			string maxText = max.ToString("0.##");
			int axisX = area.X + (int)Math.Ceiling(g.MeasureString(maxText, font).Width) + 2;
			Rectangle plot = new Rectangle(axisX + 1, y, area.Right - axisX - 1, area.Bottom - font.Height - 2 - y);
			if(plot.Width <= 0 || plot.Height <= 0)
			{
				return;
			}

			g.DrawString(maxText, font, textBrush, area.X, plot.Y);
			g.DrawString("0", font, textBrush, area.X, plot.Bottom - font.Height);
			using(Pen axis = new Pen(AxisColor))
			{
				g.DrawLine(axis, axisX, plot.Y, axisX, plot.Bottom);
				g.DrawLine(axis, axisX, plot.Bottom, plot.Right, plot.Bottom);
			}

			if(columns == 0)
			{
				return;
			}

			float slot = (float)plot.Width / columns;
			DrawHeaders(g, plot, chart.Headers, slot, font, textBrush);

			if(max <= 0)
			{
				return;
			}

			if(chart.ChartType == ChartType.Bar)
			{
				DrawBars(g, plot, chart.Data, slot, max);
			}
			else
			{
				DrawLines(g, plot, chart.Data, slot, max, chart.ChartType == ChartType.Curve);
			}
		}

		private void DrawBars(Graphics g, Rectangle plot, ChartData data, float slot, float max)
		{
			int gap = Math.Max(1, (int)(slot / 5));
			int barWidth = Math.Max(1, ((int)slot - gap) / Math.Max(1, data.Count));

			for(int i = 0; i < data.Count; i++)
			{
				ChartItemCollection row = data[i];
				using(SolidBrush brush = new SolidBrush(row.Color))
				{
					for(int j = 0; j < row.Count; j++)
					{
						int height = GetHeight(row[j].Value, max, plot.Height);
						if(height > 0)
						{
							int left = plot.X + (int)(j * slot) + gap / 2 + i * barWidth;
							g.FillRectangle(brush, left, plot.Bottom - height, barWidth, height);
						}
					}
				}
			}
		}

		/// <summary>
		/// A curve is a cardinal spline through the same points as the line; it may overshoot
		/// between points, so it is clipped to the plot.
		/// </summary>
		private void DrawLines(Graphics g, Rectangle plot, ChartData data, float slot, float max, bool curve)
		{
			SmoothingMode mode = g.SmoothingMode;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.SetClip(new Rectangle(plot.X, plot.Y - 3, plot.Width + 1, plot.Height + 4));

			for(int i = 0; i < data.Count; i++)
			{
				ChartItemCollection row = data[i];
				PointF[] points = new PointF[row.Count];
				for(int j = 0; j < row.Count; j++)
				{
					points[j] = new PointF(plot.X + j * slot + slot / 2, plot.Bottom - GetHeight(row[j].Value, max, plot.Height));
				}

				using(Pen pen = new Pen(row.Color, 2))
				using(SolidBrush brush = new SolidBrush(row.Color))
				{
					if(points.Length > 1)
					{
						if(curve)
						{
							g.DrawCurve(pen, points);
						}
						else
						{
							g.DrawLines(pen, points);
						}
					}

					for(int j = 0; j < points.Length; j++)
					{
						g.FillEllipse(brush, points[j].X - 2, points[j].Y - 2, 5, 5);
					}
				}
			}

			g.ResetClip();
			g.SmoothingMode = mode;
		}

		/// <summary>
		/// Headers are centred under their column; when they do not fit, only every n-th one is
		/// written.
		/// </summary>
		private void DrawHeaders(Graphics g, Rectangle plot, ChartHeaderCollection headers, float slot, Font font, Brush textBrush)
		{
			float widest = 0;
			for(int i = 0; i < headers.Count; i++)
			{
				widest = Math.Max(widest, g.MeasureString(headers[i].Name, font).Width);
			}

			int step = Math.Max(1, (int)Math.Ceiling(widest / slot));
			using(StringFormat format = new StringFormat())
			{
				format.Alignment = StringAlignment.Center;
				for(int i = 0; i < headers.Count; i += step)
				{
					float center = plot.X + i * slot + slot / 2;
					g.DrawString(headers[i].Name, font, textBrush, new RectangleF(center - widest / 2 - 1, plot.Bottom + 2, widest + 2, font.Height), format);
				}
			}
		}

		#endregion

		#region Helpers

		private static int GetHeight(float value, float max, int height)
		{
			return (int)Math.Round(value * height / max);
		}

		private static float Sum(ChartItemCollection row)
		{
			float sum = 0;
			for(int i = 0; i < row.Count; i++)
			{
				sum += row[i].Value;
			}
			return sum;
		}

		private static void DrawLegendItem(Graphics g, int x, int y, int width, int height, ChartItemCollection row, string text, Font font, Brush textBrush)
		{
			int top = y + (font.Height - LEGEND_BOX) / 2;
			using(SolidBrush brush = new SolidBrush(row.Color))
			{
				g.FillRectangle(brush, x, top, LEGEND_BOX, LEGEND_BOX);
			}
			g.DrawRectangle(Pens.Gray, x, top, LEGEND_BOX, LEGEND_BOX);

			int textWidth = width - LEGEND_BOX - PADDING;
			if(textWidth > 0)
			{
				g.DrawString(text, font, textBrush, new RectangleF(x + LEGEND_BOX + PADDING, y, textWidth, height));
			}
		}

		#endregion
	}
}
