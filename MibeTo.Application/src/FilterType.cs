namespace MibeTo.Application
{
	/// <summary>
	/// Comparison of a table filter. The member name is shown through the resource key
	/// FILTER_&lt;name&gt;. None is the default and, in the list of all filters, the separator
	/// between groups, which the tables also test as Null or Unknown.
	/// </summary>
	public enum FilterType : int
	{
		None = 0x00,
		Null = None,
		Unknown = None,
		Equals = 0x01,
		NotEqual = 0x02,
		LessThan = 0x03,
		LessThanOrEqual = 0x04,
		GreaterThan = 0x05,
		GreaterThanOrEqual = 0x06,
		Contains = 0x07,
		NotContains = 0x08,
		StartWith = 0x09,
		NotStartWith = 0x0A,
		EndWith = 0x0B,
		NotEndWith = 0x0C,
		Before = 0x0D,
		After = 0x0E
	}
}
