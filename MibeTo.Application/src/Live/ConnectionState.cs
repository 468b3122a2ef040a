namespace MibeTo.Live.Framework
{
	/// <summary>
	/// State of the connection to the live service. Connected is not zero, so an unset state
	/// never reads as connected.
	/// </summary>
	public enum ConnectionState : int
	{
		Disconnected = 0x00,
		Connected = 0x01
	}
}
