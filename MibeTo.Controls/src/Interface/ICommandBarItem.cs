/*
 * Describes an item a command bar can host: it supplies its own WinForms control and preferred
 * size, reports changes through PropertyChange, and can be clicked from code.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace MibeTo.Controls.Interface
{
    public interface ICommandBarItem
    {
        string Name { get; }
        string Text { get; set; }
        string ToolTipText { get; set; }
        bool Enabled { get; set; }
        bool Visible { get; set; }
        object Tag { get; set; }
        Control GetControl();
        System.Drawing.Size GetPreferedSize();
        event PropertyChangedEventHandler PropertyChange;
        void PerformClick();
    }
}
