/*
 * Extends IWindow with a single method that returns an UpdateManager.
 */
using System.Windows.Forms;

namespace MibeTo.Application
{
    public interface IUpdateCenterWindow : IWindow
    {
        UpdateManager GetUpdateManager();
    }
}
