/*
 * Extends IWindow with a script text you can read and set, and a Run call that takes one boolean.
 */
namespace MibeTo.Application
{
    public interface IScriptWindow : IWindow 
    {
        string Script
        {
            get;
            set;
        }
        void Run(bool throwError);
    }
}
