/*
 * Connection states where Error is the only negative value and None the zero default.
 */
namespace MibeTo.Application
{
	public enum ConnectionStateEx : int
	{
		Error = -0x01,
		None = 0x00,
		Success = 0x01,
		Disconnecting = 0x02,
		Connecting = 0x03,
		ParsingFile = 0x07
	}
}
