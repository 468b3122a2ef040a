using System.Drawing;

namespace MibeTo.Application.Charting
{
	/// <summary>
	/// Moteur de rendu d'un graphique
	/// </summary>
	public interface IChartRenderer
	{
		/// <summary>
		/// Dessine le graphique dans le rectangle donné
		/// </summary>
		void Draw(Graphics g, Rectangle bounds, Chart chart);
	}
}
