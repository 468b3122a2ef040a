using System;
using System.Drawing;
using System.Windows.Forms;

namespace MibeTo.Controls
{
	/// <summary>
	/// Star rating from 0 to 5: the first Note stars show SelectedImage, the others
	/// DisabledImage. A click on a star sets the note to that star, or clears that star when it
	/// is the highest one lit, and raises Change.
	/// </summary>
	public class StarsControl : Control
	{
		private const int STARS = 5;
		private const int SPACING = 2;

		public event EventHandler Change;

		private byte m_note = 0;
		private Image m_selectedImage = null;
		private Image m_disabledImage = null;
		private int m_starWidth = 0;

		public StarsControl()
		{
			this.SetStyle(	ControlStyles.UserPaint
							| ControlStyles.DoubleBuffer
							| ControlStyles.AllPaintingInWmPaint
							| ControlStyles.ResizeRedraw
							| ControlStyles.SupportsTransparentBackColor, true);
			this.Cursor = Cursors.Hand;
		}

		public byte Note
		{
			get{return m_note;}
			set
			{
				m_note = value;
				this.Invalidate();
			}
		}

		public Image SelectedImage
		{
			get{return m_selectedImage;}
			set{m_selectedImage = value;}
		}

		public Image DisabledImage
		{
			get{return m_disabledImage;}
			set{m_disabledImage = value;}
		}

		/// <summary>
		/// Takes the star width from the images set, so call it after setting them; e.g. 16 pixel
		/// stars are drawn and hit every 18 pixels.
		/// </summary>
		public void Init()
		{
			Image image = m_selectedImage != null ? m_selectedImage : m_disabledImage;
			m_starWidth = image != null ? image.Width + SPACING : 0;
			this.Invalidate();
		}

		/// <summary>
		/// Width of one star's place: from the images after Init, else a fifth of the control.
		/// </summary>
		private int StarWidth
		{
			get
			{
				if (m_starWidth > 0)
					return m_starWidth;
				return Math.Max(1, this.Width / STARS);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left)
				return;
			int star = e.X / StarWidth;
			if (star >= STARS)
				return;
			byte note = (byte)(star + 1);
			if (note == m_note)
				note = (byte)star;
			this.Note = note;
			if (Change != null)
				Change(this, EventArgs.Empty);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			for (int i = 0; i < STARS; i++)
			{
				Image image = i < m_note ? m_selectedImage : m_disabledImage;
				if (image != null)
					e.Graphics.DrawImage(image, i * StarWidth, (this.Height - image.Height) / 2, image.Width, image.Height);
			}
		}
	}
}
