/*
 * Result codes for GWS replies; values 7, 8, 0x11 and 0x14 have no member, so casting them yields
 * unnamed values.
 */
namespace MibeTo.Application
{
	public enum GWSResponseType : int
	{
		/// <summary>
		/// None is minus one so it stays distinct from Success, the zero default.
		/// </summary>
		None = -0x01,
		Success = 0x00,
		RequiredField =0x01,
		TooLongField =0x02,
		InvalidXml = 0x03,
		InvalidXmlQuery =0x04, 
		TooManyQueries =0x05,
		ArgumentError = 0x06,

		ServiceUnavailable = 0x09,

		// login exceptions..
		InvalidEmail =0x0A,
		InvalidPassword = 0x0B,
		AccessDenied = 0x0C,
		ActivationNeeded = 0x0D,
		ActivationNeededEx = 0x0E,

		InvalidGWSKey =0x0F,
		GWSKeyNotFound =0x10,

		AccountTemporaryLocked = 0x12,
		AccountLocked = 0x13,

		AvailableWineResult = 0x15,
		AvailableWineBatchResult = 0x16,

		EmptyResult = 0x17


	}
}
