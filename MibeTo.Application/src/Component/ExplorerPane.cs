using System;
using System.Drawing;
using System.Windows.Forms;
using Image = System.Drawing.Image;

namespace MibeTo.Application.Component
{
	/// <summary>
	/// Volet des explorateurs de la fenêtre principale : un en-tête qui montre le titre et les
	/// animations, et le contrôle de l'explorateur choisi
	/// </summary>
	internal class ExplorerPane : Panel
	{
		/// <summary>
		/// Durée de la première image d'une animation simple, avant l'image de fin
		/// </summary>
		private const int ANIMATION_DELAY = 1500;

		private ExplorerManager m_explorers = null;
		private Panel m_header = null;
		private PictureBox m_animation = null;
		private Label m_title = null;
		private Panel m_content = null;
		private Timer m_timer = null;
		private Image m_next = null;
		private bool m_infinite = false;

		internal ExplorerPane()
		{
			m_animation = new PictureBox();
			m_animation.Dock = DockStyle.Left;
			m_animation.Width = AppConstants.APP_HEADER_HEIGHT;
			m_animation.SizeMode = PictureBoxSizeMode.CenterImage;

			m_title = new Label();
			m_title.Dock = DockStyle.Fill;
			m_title.TextAlign = ContentAlignment.MiddleLeft;
			m_title.Font = new Font("Tahoma", 10F, FontStyle.Bold);
			m_title.ForeColor = Color.White;

			m_header = new Panel();
			m_header.Dock = DockStyle.Top;
			m_header.Height = AppConstants.APP_HEADER_HEIGHT;
			m_header.BackColor = Color.FromArgb(16, 106, 175);
			m_header.Controls.Add(m_title);
			m_header.Controls.Add(m_animation);

			m_content = new Panel();
			m_content.Dock = DockStyle.Fill;

			this.Controls.Add(m_content);
			this.Controls.Add(m_header);

			m_timer = new Timer();
			m_timer.Interval = ANIMATION_DELAY;
			m_timer.Tick += new EventHandler(OnTimerTick);
		}

		/// <summary>
		/// Chaque explorateur est initialisé une fois; le volet suit le choix de l'explorateur
		/// </summary>
		internal void SetExplorers(ExplorerManager explorers)
		{
			m_explorers = explorers;
			for (int i = 0; i < explorers.Count; i++)
			{
				explorers[i].Initialize();
			}
			explorers.SelectedIndexChanged += new EventHandler(OnSelectedIndexChanged);
			ShowExplorer();
		}

		private void OnSelectedIndexChanged(object sender, EventArgs e)
		{
			ShowExplorer();
		}

		private void ShowExplorer()
		{
			IExplorer explorer = m_explorers[m_explorers.SelectedIndex];
			m_content.Controls.Clear();
			if (explorer != null)
			{
				Control control = explorer.GetControl();
				control.Dock = DockStyle.Fill;
				m_content.Controls.Add(control);
				m_title.Text = explorer.Title;
			}
		}

		#region Animations

		/// <summary>
		/// Montre l'image de départ puis, après un délai, l'image de fin
		/// </summary>
		internal void Animate(Image from, Image to)
		{
			if (m_infinite) return;
			m_animation.Image = from;
			m_next = to;
			m_timer.Stop();
			m_timer.Start();
		}

		/// <summary>
		/// Montre l'image jusqu'à StopInfinite
		/// </summary>
		internal void AnimateInfinite(Image image)
		{
			m_timer.Stop();
			m_infinite = true;
			m_animation.Image = image;
		}

		internal void StopInfinite()
		{
			m_infinite = false;
			m_animation.Image = null;
		}

		private void OnTimerTick(object sender, EventArgs e)
		{
			m_timer.Stop();
			if (!m_infinite)
			{
				m_animation.Image = m_next;
			}
		}

		#endregion
	}
}
