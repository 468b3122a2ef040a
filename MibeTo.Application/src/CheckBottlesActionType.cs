/*
 * Four bottle-check choices; Ignore is zero, so an unset value means Ignore.
 */
namespace MibeTo.Application
{
	public enum CheckBottlesActionType : int
	{
		Ignore =0x00,
		RemoveBottles=0x01,
		AddBottles=0x02,
		CreatePurchaseSales=0x03
	}
}
