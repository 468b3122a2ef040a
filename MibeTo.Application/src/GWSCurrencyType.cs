/*
 * Three currencies by ISO code; EUR is zero and so the default.
 */
namespace MibeTo.Application
{
	public enum GWSCurrencyType : int
	{
		EUR =0x00,
		USD =0x01,
		CAD =0x02
	}
}
