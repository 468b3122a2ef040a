namespace MibeTo.Controls
{
	/// <summary>
	/// Comment entry of the wizards: a one-line text box with the theme's border.
	/// </summary>
	public class OCComment : OCTextBox
	{
	}
}
