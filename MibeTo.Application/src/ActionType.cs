/*
 * Numbers three kinds of change from one, so no member is zero.
 */
namespace MibeTo.Application
{
	public enum ActionType : int
	{
		Create = 0x01,
		Remove = 0x02,
		Update = 0x03
	}
}
