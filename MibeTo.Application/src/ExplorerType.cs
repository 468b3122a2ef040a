/*
 * Seven explorer kinds numbered zero to six; Home is the zero default.
 */
namespace MibeTo.Application
{
	public enum ExplorerType : int
	{
		Home =0x00,
		Search=0x01,
		RackViewer=0x02,
		LiveStats=0x03,
		Food=0x04,
		Online = 0x05,
		Help=0x06
	}
}
