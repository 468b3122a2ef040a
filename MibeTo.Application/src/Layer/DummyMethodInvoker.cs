/*
 * Delegate type for any method taking no arguments and returning nothing.
 */
namespace MibeTo.Application.Layer
{
    public delegate void DummyMethodInvoker();
}
