namespace MibeTo.Application
{
	/// <summary>
	/// Length of a statistics period. The member name is also the resource key of its caption.
	/// </summary>
	public enum PeriodType : int
	{
		Month = 0x00,
		Quarter = 0x01,
		Year = 0x02
	}
}
