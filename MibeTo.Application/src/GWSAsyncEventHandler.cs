/*
 * Handler shape for events carrying GWSAsyncEventArgs, passed in the parameter named pea.
 */
namespace MibeTo.Application
{
	public delegate void GWSAsyncEventHandler(object sender, GWSAsyncEventArgs pea);
}
