using System;
using System.Drawing;
using System.Windows.Forms;
using Image = System.Drawing.Image;

namespace MibeTo.Application.Component
{
	/// <summary>
	/// Image animée : pendant l'animation, la première image (un GIF animé) tourne image par image;
	/// à l'arrêt, la seconde image est montrée, ou rien quand elle est nulle.
	/// </summary>
	public class Flash : Control
	{
		private Image m_image = null;
		private Image m_final = null;
		private bool m_animating = false;

		public Flash()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.BackColor = Color.Transparent;
			this.Size = new Size(16, 16);
		}

		/// <summary>
		/// Change les images; une animation en cours s'arrête. Le contrôle prend la taille de la
		/// première image.
		/// </summary>
		/// <param name="image">Image de l'animation</param>
		/// <param name="final">Image montrée à l'arrêt, ou null</param>
		public void SetImage(Image image, Image final)
		{
			StopAnimate();
			m_image = image;
			m_final = final;
			if (m_image != null)
			{
				this.Size = m_image.Size;
			}
			Invalidate();
		}

		/// <summary>
		/// Anime la première image jusqu'à StopAnimate
		/// </summary>
		public void AnimateInfinite()
		{
			if (m_image == null || m_animating)
			{
				return;
			}
			m_animating = true;
			if (ImageAnimator.CanAnimate(m_image))
			{
				ImageAnimator.Animate(m_image, new EventHandler(OnFrameChanged));
			}
			Invalidate();
		}

		public void StopAnimate()
		{
			if (!m_animating)
			{
				return;
			}
			m_animating = false;
			if (ImageAnimator.CanAnimate(m_image))
			{
				ImageAnimator.StopAnimate(m_image, new EventHandler(OnFrameChanged));
			}
			Invalidate();
		}

		/// <summary>
		/// Levé par le fil de l'animateur : le dessin revient au fil du contrôle
		/// </summary>
		private void OnFrameChanged(object sender, EventArgs e)
		{
			if (this.IsHandleCreated && !this.IsDisposed)
			{
				BeginInvoke(new MethodInvoker(Invalidate));
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Image image = m_animating ? m_image : m_final;
			if (image == null)
			{
				return;
			}
			if (m_animating)
			{
				ImageAnimator.UpdateFrames(image);
			}
			e.Graphics.DrawImage(image, (this.Width - image.Width) / 2, (this.Height - image.Height) / 2, image.Width, image.Height);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				StopAnimate();
			}
			base.Dispose(disposing);
		}
	}
}
