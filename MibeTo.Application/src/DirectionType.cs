/*
 * Two directions with Default as zero, so an unset value means Default.
 */
namespace MibeTo.Application
{
	public enum DirectionType : int
	{
		Default =0x00,
		Opposite=0x01
	}
}
