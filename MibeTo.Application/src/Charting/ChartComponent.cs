using System;
using System.Drawing;
using System.Windows.Forms;

namespace MibeTo.Application.Charting
{
	/// <summary>
	/// Implémente le contrôle suceptible d'afficher un graphique
	/// </summary>
	public class ChartComponent : Control
	{
		private Chart m_chart = null;
		private IChartRenderer m_renderer = null;
		private Bitmap m_offScreen = null;

		/// <summary>
		/// Constructeur
		/// </summary>
		/// <param name="renderer">Le moteur de rendu du graphique</param>
		/// <param name="chart">Le graphique devant être affiché</param>
		/// <exception cref="ArgumentNullException">L'un des paramètres est une référence nulle</exception>
		public ChartComponent(IChartRenderer renderer, Chart chart)
		{
			if(renderer == null)
			{
				throw new ArgumentNullException("renderer");
			}

			if(chart == null)
			{
				throw new ArgumentNullException("chart");
			}

			m_renderer = renderer;
			m_chart = chart;

			// UserPaint with AllPaintingInWmPaint routes all drawing through OnPaint, so no
			// separate background erase flickers under the bitmap.
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			// Applies the styles just set so they take effect before the first paint.
			UpdateStyles();
		}

		/// <summary>
		/// Destructeur
		/// </summary>
		~ChartComponent()
		{
			// The finalizer runs on the finalizer thread, so disposing the bitmap here must not
			// touch any other control state.
			ClearBitmap();
		}

		/// <summary>
		/// Retourne le graphique devant être affiché
		/// </summary>
		/// <value>Le graphique devant être affiché</value>
		public Chart Chart
		{
			get { return m_chart; }
		}

		private IChartRenderer Renderer
		{
			get { return m_renderer; }
		}

		private void ClearBitmap()
		{
			if(m_offScreen != null)
			{
				m_offScreen.Dispose();
				// Nulling the field is what makes the next OnPaint rebuild the bitmap; disposing
				// alone would leave a dead image to draw.
				m_offScreen = null;
			}
		}

		/// <summary>
		/// Gère l'évènement OnPaint
		/// </summary>
		/// <param name="e">Arguments de l'événement</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			// si le bitmap offscreen n'a pas été initialisé
			if(m_offScreen == null)
			{
				// on crée le bitmap
				this.CreateBitmap();

				// on alloue le rectangle
				Rectangle rect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
				// on crée un contexte graphique sur le bitmap
				Graphics g = Graphics.FromImage(m_offScreen);

				// on le dessine dedans
				this.Renderer.Draw(g, rect, m_chart);

				// The bitmap is rendered once per size; later paints only copy it, so chart
				// changes show only after a resize clears it.
				g.Dispose();
			}

			// puis on dessine le bitmap à l'écran
			e.Graphics.DrawImageUnscaled(m_offScreen, 0, 0);
		}

		/// <summary>
		/// Returns the cached image itself, or null if nothing has been painted since creation or
		/// the last resize.
		/// </summary>
		internal Bitmap ChartToBitmap()
		{
			return m_offScreen;
		}

		private void CreateBitmap()
		{
			m_offScreen = new Bitmap(this.Width, this.Height);
		}

		/// <summary>
		/// Gère l'évènement OnResize
		/// </summary>
		/// <param name="e">Arguments de l'événement</param>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// The old bitmap has the old size, so it is dropped and Invalidate forces a repaint
			// that rebuilds it at the new size.
			ClearBitmap();
			Invalidate();
		}
	}
}
