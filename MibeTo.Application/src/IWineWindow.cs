/*
 * Extends IWindow with a read-only Wine, Cancel, Save and Apply calls, a TabPageType you can set,
 * and ways to set the wine image and open child dialogs.
 */
using MibeTo.Framework.Core;
using System.Windows.Forms;

namespace MibeTo.Application
{
    public interface IWineWindow : IWindow
    {
        Wine Wine
        {
           get;
        }
        void Cancel();
        void Save();
        void Apply();
        TabPageType TabPage{get;set;}

        void SetWineImage(string path);

        /// <summary>
        /// The params array lets callers pass any number of extra arguments, or none, after the
        /// dialog type.
        /// </summary>
        void ShowChildDialog(WineChildWindowType type, params object[] args);
    }
}
