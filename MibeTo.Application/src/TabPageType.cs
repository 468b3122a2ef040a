namespace MibeTo.Application
{
	/// <summary>
	/// Tab of the wine window, in tab order (WIN_TAB_INFO, RACK, SALES, NOTES, IMAGE). Default
	/// leaves the choice to the window.
	/// </summary>
	public enum TabPageType : int
	{
		Default = 0x00,
		General = 0x01,
		Rack = 0x02,
		Sales = 0x03,
		Notes = 0x04,
		Picture = 0x05
	}
}
