/*
 * Grid text column that shows a resource string in place of each stored wine color; the value in
 * the data source is read through the base class and left unchanged.
 */
namespace MibeTo.Application.Component
{
	using System.Drawing.Design;
	using System.Drawing.Text;
	using System.Windows.Forms;

	public class WineColorGridColumn : DataGridTextBoxColumn
	{
		private IApplication m_application = null;

		internal WineColorGridColumn(IApplication application)
		{
			m_application = application;
		}

		#region DataGridTextBoxColumn
		override protected object GetColumnValueAtRow (CurrencyManager source, int rowNum)
		{
      object value = base.GetColumnValueAtRow (source, rowNum);

			// Matching is on the value's exact, case-sensitive text; any other text, an empty one
			// included, falls back to WINE_COLOR_MISC.
			switch (value.ToString())
			{
				case "Red":
					return m_application.GetResourceString("WINE_COLOR_RED");
				case "Rosy":
					return m_application.GetResourceString("WINE_COLOR_ROSY");
				case "White":
					return m_application.GetResourceString("WINE_COLOR_WHITE");
				case "Yellow":
					return m_application.GetResourceString("WINE_COLOR_CHAMP");
				case "LiqueurLike":
					return m_application.GetResourceString("WINE_COLOR_LIQUEUR");
				default:
					return m_application.GetResourceString("WINE_COLOR_MISC");
			}
		}
		#endregion
	}
}
