/*
 * Lets an object supply the OCToolTip to show for it.
 */
namespace MibeTo.Controls.Interface
{
    public interface IExtendedToolTip
    {
        OCToolTip GetTip();
    }
}
