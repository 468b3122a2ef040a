/*
 * Registration result codes; Success is zero and the default, None is minus one.
 */
namespace MibeTo.Application
{
	public enum GWSResponseTypeEx : int
	{
		None = -0x01,
		Success = 0x00,
		AccountAlreadyExists = 0x01,
		InvalidEmailAddress = 0x02,
		RegistrationDelayed = 0x03
	}
}
