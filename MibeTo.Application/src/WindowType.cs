namespace MibeTo.Application
{
	/// <summary>
	/// The kind of window GetWindow builds. Values are not persisted. WineProps, WineCard and
	/// Cechs are other names of the wine window and RackWindow of the rack window, so they
	/// compare equal to Wine and Rack.
	/// </summary>
	public enum WindowType : int
	{
		About = 0x00,
		Administration = 0x01,
		CellarProperty = 0x02,
		ChartDetail = 0x03,
		CheckedListBox = 0x04,
		Configuration = 0x05,
		ConfirmDialog = 0x06,
		ExplorerPane = 0x07,
		Food = 0x08,
		GlobalWineStocks = 0x09,
		HelpCenter = 0x0A,
		Legend = 0x0B,
		List = 0x0C,
		LiveAddRemoveServices = 0x0D,
		LiveConnectionDialog = 0x0E,
		LiveStats = 0x0F,
		Map = 0x10,
		MapBuilder = 0x11,
		MibeTo = 0x12,
		Navigator = 0x13,
		NewCellar = 0x14,
		Note = 0x15,
		Notes = 0x16,
		Rack = 0x17,
		RackWindow = Rack,
		RackBuilder = 0x18,
		Script = 0x19,
		Shell = 0x1A,
		Table = 0x1B,
		Tracker = 0x1C,
		Trackers = 0x1D,
		UpdateCenter = 0x1E,
		Wait = 0x1F,
		Welcome = 0x20,
		Wine = 0x21,
		WineProps = Wine,
		WineCard = Wine,
		Cechs = Wine,
		WineList = 0x22,
		WineTemplate = 0x23
	}
}
