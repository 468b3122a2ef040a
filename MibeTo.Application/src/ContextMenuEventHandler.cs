/*
 * Handler shape for events carrying ContextMenuEventArgs, such as the WineContext events of map
 * and rack windows.
 */
namespace MibeTo.Application
{
	public delegate void ContextMenuEventHandler(object sender, ContextMenuEventArgs e);
}
