namespace MibeTo.Application
{
	/// <summary>
	/// Dialog that the wine window opens over itself through ShowChildDialog.
	/// </summary>
	public enum WineChildWindowType : int
	{
		RackItems = 0x00,
		PurchaseSales = 0x01,
		Notes = 0x02,
		Picture = 0x03,
		Sniffer = 0x04,
		Assemblies = 0x05
	}
}
