/*
 * Sender-and-arguments handler shape for events that carry a BaseObjectEventArgs.
 */
namespace MibeTo.Application
{
	public delegate void BaseObjectEventHandler(object sender, BaseObjectEventArgs e);
}
