/*
 * Contract with a single Search method taking the search text.
 */
namespace MibeTo.Application
{
	public interface IFoodFinder
	{
		void Search(string search);
	}
}
