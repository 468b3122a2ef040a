/*
 * Drag-and-drop mode; Move is zero, so an unset value means Move.
 */
namespace MibeTo.Application
{
	public enum DragDropType : int
	{
		Move =0x00,
		Copy=0x01
	}
}
