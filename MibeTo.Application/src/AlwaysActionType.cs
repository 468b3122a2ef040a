/*
 * Three-way answer where None, zero, is the default before Yes or No.
 */
namespace MibeTo.Application
{
	public enum AlwaysActionType : int
	{
		None =0x00,
		Yes=0x01,
		No=0x02
	}
}
