using System.Drawing;

namespace MibeTo.Application
{
	/// <summary>
	/// Constants class, to define Colors, Pens, Brushes...
	/// </summary>
	internal sealed class UIConstants
	{
		public static readonly Color EXPLORER_PANE_BACKGROUND_COLOR = Color.White;
		public static readonly Color COMMAND_BARS_BACKGROUND_COLOR = Color.Gray;
    }
}
