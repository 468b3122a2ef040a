namespace MibeTo.Application
{
	/// <summary>
	/// Kind of an update file, read from the manifest codes G, A, S and U; General is the
	/// default.
	/// </summary>
	public enum UpdateType : int
	{
		General = 0x00,
		Addin = 0x01,
		Script = 0x02,
		UserSpecific = 0x03
	}
}
