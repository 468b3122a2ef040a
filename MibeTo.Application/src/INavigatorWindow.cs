/*
 * Window whose displayed address is set through SetUrl.
 */
namespace MibeTo.Application
{
	public interface INavigatorWindow : IWindow
	{
		void SetUrl(string url);
	}
}
