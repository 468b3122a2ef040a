/*
 * Shared window contract extended by IScriptWindow, ITableWindow, IWineWindow and similar
 * interfaces: lifecycle events, read-only type and owning application, caption, size, location and
 * state you can set, Show and Close, and command bar access.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MibeTo.Controls;

namespace MibeTo.Application
{
    /// <summary>
    /// Define la interface para las ventanas.
    /// </summary>
    public interface IWindow
    {
        event EventHandler Activate;
        event EventHandler Load;
        /// <summary>
        /// The leading underscore is needed because C# does not let an event and the Close method
        /// share one name in the same interface.
        /// </summary>
        event EventHandler _Close;
        event EventHandler CaptionChange;
        WindowType Type { get;}
        IApplication Application { get;}
        string Caption { get; set; }
        Size Size { get; set; }
        Point Location { get; set; }
        FormWindowState WindowState { get; set; }

        void Show();
        void Close();

        bool SupportCommandBars { get; }
        CommandBarManager CommandBars { get; }
    }
}
