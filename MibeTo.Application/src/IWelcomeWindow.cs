/*
 * Extends IWindow with a read-only ShortcutItemCollection exposed as Shortcuts.
 */
namespace MibeTo.Application
{
    public interface IWelcomeWindow : IWindow
    {
        ShortcutItemCollection Shortcuts
        {
            get;
        }
    }
}
