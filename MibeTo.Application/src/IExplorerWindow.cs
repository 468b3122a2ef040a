/*
 * Window that runs a food search or a wine search from text.
 */
namespace MibeTo.Application
{
	public interface IExplorerWindow : IWindow
	{
		#region methods..

		void SearchFood(string search);

		void SearchWine(string search);

		#endregion

	}
}
