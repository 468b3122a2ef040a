/*
 * Names eleven animations, numbered zero to ten, with Home as the zero default.
 */
namespace MibeTo.Application
{
	public enum AnimationType : int
	{
		Home =0x00,
		Search=0x01,
		Seen=0x02,
		Load=0x03,
		Save=0x04,
		Export=0x05,
		HelpCenter=0x06,
		Food=0x07,
		Work=0x08,
		Error=0x09,
		Live=0x0A
	}
}
