namespace MibeTo.Application
{
	/// <summary>
	/// All is zero, so an unset continent means no continent restriction. Undefined is the
	/// same value: a query sends no continent for it.
	/// </summary>
	public enum GWSContinent : int
	{
		All =0x00,
		Undefined = All,
		NorthAmerica=0x01,
		SouthAmerica=0x02,
		Europe=0x03,
		Africa=0x04,
		Asia=0x05,
		Oceania=0x06
	}
}
