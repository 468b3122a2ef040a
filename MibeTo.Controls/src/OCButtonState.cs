/*
 * Lists the three mouse-interaction states a button can be in.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MibeTo.Controls
{
    public enum OCButtonState
    {
        Normal,
        MouseOver,
        Pressed
    };
}
