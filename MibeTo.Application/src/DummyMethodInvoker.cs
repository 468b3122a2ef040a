/*
 * Delegate for any method with no arguments and no return value.
 */
namespace MibeTo.Application
{
	public delegate void DummyMethodInvoker();
}
