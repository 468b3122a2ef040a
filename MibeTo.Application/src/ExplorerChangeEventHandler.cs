/*
 * Handler shape for events that carry an ExplorerChangeEventArgs with the sender.
 */
namespace MibeTo.Application
{
	public delegate void ExplorerChangeEventHandler(object sender, ExplorerChangeEventArgs e);
}
