/*
 * Handler shape for events that carry a FilterEventArgs with the sender.
 */
namespace MibeTo.Application
{
	public delegate void FilterEventHandler(object sender, FilterEventArgs e);
}
