/*
 * Lets an implementer hand out a Windows Forms Control through one method.
 */
using System.Windows.Forms;
using MibeTo.Controls;

namespace MibeTo.Application
{
    public interface IToolPaneControl
    {
        Control GetControl();
    }
}
