using System;
using System.Drawing;
using System.Windows.Forms;
using MibeTo.Messaging.Core;

namespace MibeTo.Application.Component
{
	/// <summary>
	/// Offres trouvées par le sniffer (des Result) : le vin et son millésime avec le prix à
	/// droite, puis le marchand et le texte d'achat, dessiné comme un lien (le double-clic ouvre
	/// l'offre).
	/// </summary>
	public class FinderListBox : TodoListBox
	{
		private static Font LinkFont = new Font("Tahoma", 8.25f, FontStyle.Underline, GraphicsUnit.Point, 0);

		private string m_buyText = string.Empty;

		/// <param name="buyText">Texte du lien d'achat de chaque offre</param>
		public FinderListBox(string buyText) : base(40)
		{
			if (buyText != null)
			{
				m_buyText = buyText;
			}
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			base.OnDrawItem(e);
			if (e.Index < 0 || e.Index >= Items.Count)
			{
				return;
			}
			Result offer = Items[e.Index] as Result;
			if (offer == null)
			{
				return;
			}

			string title = offer.Name;
			if (offer.Year > 0)
			{
				title += " " + offer.Year.ToString();
			}
			string price = offer.UnitPrice.ToString("0.00") + " " + Utility.CurrencySymbol;
			if (offer.UnitType != null && offer.UnitType != string.Empty)
			{
				price += " / " + offer.UnitType;
			}

			// 130 px à droite pour le prix et le lien
			using (SolidBrush brush = new SolidBrush(Color.Black))
			{
				Rectangle rect = new Rectangle(e.Bounds.X + 5, e.Bounds.Y + 4, e.Bounds.Width - 140, 16);
				e.Graphics.DrawString(title, TitleFont, brush, rect, leftStringFormat);

				rect = new Rectangle(e.Bounds.Right - 135, e.Bounds.Y + 4, 130, 16);
				e.Graphics.DrawString(price, TitleFont, brush, rect, stringFormat);

				if (offer.Vendor != null)
				{
					rect = new Rectangle(e.Bounds.X + 5, e.Bounds.Y + 21, e.Bounds.Width - 140, 16);
					e.Graphics.DrawString(offer.Vendor, this.Font, brush, rect, leftStringFormat);
				}
			}
			using (SolidBrush link = new SolidBrush(Color.Blue))
			{
				Rectangle rect = new Rectangle(e.Bounds.Right - 135, e.Bounds.Y + 21, 130, 16);
				e.Graphics.DrawString(m_buyText, LinkFont, link, rect, stringFormat);
			}
		}
	}
}
