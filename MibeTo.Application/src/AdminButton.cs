using System;
using System.Drawing;
using Image = System.Drawing.Image;
using System.Windows.Forms;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	/// <summary>
	/// Petit bouton image posé à côté d'une liste déroulante (ou d'un libellé, sans liste) : il
	/// retient la liste et le type d'objet qu'elle propose, et celui qui gère son clic ouvre la
	/// liste d'administration de ce type. Sans liste (source null), il sert d'icône d'information
	/// qui porte une infobulle.
	/// </summary>
	public class AdminButton : Control
	{
		private ComboBox m_source = null;
		private Image m_image = null;
		private ObjectType m_objectType = ObjectType.Unknow;

		public AdminButton(ComboBox source, Image image, ObjectType objectType)
		{
			m_source = source;
			m_image = image;
			m_objectType = objectType;

			this.SetStyle(ControlStyles.UserPaint
				| ControlStyles.DoubleBuffer
				| ControlStyles.AllPaintingInWmPaint
				| ControlStyles.ResizeRedraw
				| ControlStyles.SupportsTransparentBackColor, true);
			this.BackColor = Color.Transparent;
			this.TabStop = false;
			// Only a button that opens a list looks clickable.
			this.Cursor = source != null ? Cursors.Hand : Cursors.Default;
		}

		#region Propriétés
		/// <summary>
		/// Liste à laquelle le bouton est attaché ; null pour une icône seule.
		/// </summary>
		public ComboBox Source
		{
			get { return m_source; }
		}

		/// <summary>
		/// Type des objets de la liste, que la liste d'administration ouvre.
		/// </summary>
		public ObjectType ObjectType
		{
			get { return m_objectType; }
		}

		public Image Image
		{
			get { return m_image; }
			set
			{
				m_image = value;
				Invalidate();
			}
		}
		#endregion

		/// <summary>
		/// L'image est centrée dans le bouton, estompée quand il est désactivé.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (m_image == null)
				return;

			int x = (Width - m_image.Width) / 2;
			int y = (Height - m_image.Height) / 2;
			if (Enabled)
				e.Graphics.DrawImage(m_image, x, y, m_image.Width, m_image.Height);
			else
				ControlPaint.DrawImageDisabled(e.Graphics, m_image, x, y, BackColor);
		}
	}
}
