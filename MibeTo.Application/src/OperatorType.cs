namespace MibeTo.Application
{
	/// <summary>
	/// Comparison of a legend. Values are stored as numbers and read back by a cast, so they
	/// must not change; Equals is the default.
	/// </summary>
	public enum OperatorType : int
	{
		Equals = 0x00,
		NotEqual = 0x01,
		LessThan = 0x02,
		GreaterThan = 0x03,
		LessThanOrEqual = 0x04,
		GreaterThanOrEqual = 0x05,
		Contains = 0x06,
		NotContains = 0x07,
		StartWith = 0x08,
		NotStartWith = 0x09,
		EndWith = 0x0A,
		NotEndWith = 0x0B
	}
}
