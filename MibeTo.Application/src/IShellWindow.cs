/*
 * Extends IWindow with two Start overloads: one takes a file name, the other a process and its
 * arguments.
 */
namespace MibeTo.Application
{
    public interface IShellWindow : IWindow
    {
        void Start(string fileName);
        void Start(string process, string arguments);
    }
}
