using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace MibeTo.Application
{
	/// <summary>
	/// Tuile d'un raccourci de la page d'accueil : l'image en haut à gauche, le titre à sa droite
	/// et le texte en dessous. Tout est dessiné par la tuile elle-même, sans contrôle enfant, pour
	/// que le clic n'importe où sur la tuile lève son Click.
	/// </summary>
	public class ShortcutItemControl : UserControl
	{
		#region Constantes
		/// <summary>
		/// Three tiles and two 8 pixel gaps fit the 608 pixel panel of the welcome page, with room
		/// left for its vertical scroll bar.
		/// </summary>
		private const int TILE_WIDTH	= 190;
		private const int TILE_HEIGHT	= 64;
		private const int MARGIN		= 4;
		private const int IMAGE_SIZE	= 16;
		#endregion

		#region Variables internes
		private ShortcutItem	m_item		= null;
		/// <summary>
		/// Title font; until FontName is set, the bold version of the control font is used.
		/// </summary>
		private Font			m_titleFont	= null;
		private bool			m_hover		= false;
		#endregion

		#region Constructeur
		public ShortcutItemControl(ShortcutItem item)
		{
			if (item == null) throw new ArgumentNullException("item");

			m_item = item;

			SetStyle(
				ControlStyles.DoubleBuffer |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.UserPaint |
				ControlStyles.ResizeRedraw |
				ControlStyles.SupportsTransparentBackColor,
				true);
			UpdateStyles();

			this.Size	= new Size(TILE_WIDTH, TILE_HEIGHT);
			this.Cursor	= Cursors.Hand;
		}
		#endregion

		#region Propriétés
		/// <summary>
		/// Le raccourci affiché ; le clic lance sa commande.
		/// </summary>
		public ShortcutItem Item
		{
			get { return m_item; }
		}

		/// <summary>
		/// Police du titre.
		/// </summary>
		public Font FontName
		{
			set
			{
				m_titleFont = value;
				Invalidate();
			}
		}
		#endregion

		#region Dessin
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			m_hover = true;
			Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			m_hover = false;
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			Graphics g = e.Graphics;
			g.SmoothingMode		= SmoothingMode.AntiAlias;
			g.TextRenderingHint	= TextRenderingHint.AntiAlias;

			// The tile under the pointer gets a light frame, so the user sees what a click runs.
			if (m_hover)
			{
				Rectangle frame = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
				using (SolidBrush back = new SolidBrush(Color.FromArgb(96, Color.White)))
				{
					g.FillRectangle(back, frame);
				}
				using (Pen border = new Pen(Color.FromArgb(160, 160, 160)))
				{
					g.DrawRectangle(border, frame);
				}
			}

			int textLeft = MARGIN;
			if (m_item.Image != null)
			{
				g.DrawImage(m_item.Image, MARGIN, MARGIN, IMAGE_SIZE, IMAGE_SIZE);
				textLeft = MARGIN + IMAGE_SIZE + MARGIN;
			}

			Font titleFont = m_titleFont != null ? m_titleFont : new Font(this.Font, FontStyle.Bold);
			try
			{
				using (SolidBrush fore = new SolidBrush(this.ForeColor))
				using (StringFormat format = new StringFormat())
				{
					format.Trimming = StringTrimming.EllipsisWord;

					// The title shares the image's line; the text takes the full width below both.
					int titleHeight = Math.Max(IMAGE_SIZE, (int) Math.Ceiling(titleFont.GetHeight(g)));
					RectangleF titleRect = new RectangleF(textLeft, MARGIN, this.Width - textLeft - MARGIN, titleHeight);
					format.FormatFlags = StringFormatFlags.NoWrap;
					format.LineAlignment = StringAlignment.Center;
					g.DrawString(m_item.Title, titleFont, fore, titleRect, format);

					float top = MARGIN + titleHeight + 2;
					RectangleF textRect = new RectangleF(MARGIN, top, this.Width - 2 * MARGIN, this.Height - top - MARGIN);
					format.FormatFlags = 0;
					format.LineAlignment = StringAlignment.Near;
					g.DrawString(m_item.Text, this.Font, fore, textRect, format);
				}
			}
			finally
			{
				if (titleFont != m_titleFont)
				{
					titleFont.Dispose();
				}
			}
		}
		#endregion
	}
}
