/*
 * Names four sides, DragDrop and None; None is listed first, so it is zero and is the default
 * value of the enum.
 */
namespace MibeTo.Application.Component
{
    public enum RuntimeMouseDirection
    {
        None,
        Right,
        Left,
        Top,
        Bottom,
        DragDrop
    }
}
