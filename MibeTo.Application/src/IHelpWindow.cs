/*
 * Window that navigates to help content given by a file path.
 */
namespace MibeTo.Application
{
	public interface IHelpWindow : IWindow
	{
		#region methods..

		void Navigate(string filePath);

		#endregion

	
	}
}
