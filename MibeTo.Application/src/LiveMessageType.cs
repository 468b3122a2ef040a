namespace MibeTo.Application
{
	/// <summary>
	/// Kind of a LiveMessageEventArgs message.
	/// </summary>
	public enum LiveMessageType : int
	{
		BeginEnumUserService = 0x00
	}
}
