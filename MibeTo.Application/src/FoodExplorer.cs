/*
 * Explorer pane that hosts the component FoodExplorer control filling its area. It implements
 * IFoodFinder by passing the search text straight to that control's SetSearchString.
 */
namespace MibeTo.Application
{
	public class FoodExplorer : DefaultExplorer, IFoodFinder
	{
 
		private Component.FoodExplorer m_searchControl = new MibeTo.Application.Component.FoodExplorer();
		
		internal FoodExplorer(IApplication application) : base(application.GetResourceString("EXP_FOOD"))
		{
			SetApplication(application);
			m_searchControl.Dock  = System.Windows.Forms.DockStyle.Fill;

			SetValues("Volet d'association","Paul Martin","Volet d'association MibeTo!");
			SetControl(m_searchControl);
            m_searchControl.SetApplication(application);
		}

		public void Search(string search)
		{
			m_searchControl.SetSearchString(search);
		}
	}
}
