using System;
using System.Drawing;
using System.Windows.Forms;
using MibeTo.Application.Component;

namespace MibeTo.Application
{
	/// <summary>
	/// Liste des vins trouvés par Global Wine Stocks (DataSource : une ArrayList de GWSWine) : une
	/// ligne par vin avec son nom et son millésime, le producteur dessous et le prix à droite.
	/// </summary>
	public class GWSListBox : TodoListBox
	{
		public GWSListBox() : base(36)
		{
			this.IntegralHeight = false;
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			base.OnDrawItem(e);
			if (e.Index < 0 || e.Index >= Items.Count)
			{
				return;
			}
			GWSWine wine = Items[e.Index] as GWSWine;
			if (wine == null)
			{
				return;
			}

			string title = wine.Name;
			if (wine.Year > 0)
			{
				title += " " + wine.Year.ToString();
			}

			using (SolidBrush brush = new SolidBrush(Color.Black))
			{
				// 90 px à droite pour le prix
				Rectangle rect = new Rectangle(e.Bounds.X + 5, e.Bounds.Y + 3, e.Bounds.Width - 100, 16);
				e.Graphics.DrawString(title, TitleFont, brush, rect, leftStringFormat);

				rect = new Rectangle(e.Bounds.Right - 95, e.Bounds.Y + 3, 90, 16);
				e.Graphics.DrawString(wine.Price.ToString("0.00"), TitleFont, brush, rect, stringFormat);

				if (wine.Producer != null)
				{
					rect = new Rectangle(e.Bounds.X + 5, e.Bounds.Y + 19, e.Bounds.Width - 10, 16);
					e.Graphics.DrawString(wine.Producer, this.Font, brush, rect, leftStringFormat);
				}
			}
		}
	}
}
