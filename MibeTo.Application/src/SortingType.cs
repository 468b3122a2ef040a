namespace MibeTo.Application
{
	/// <summary>
	/// Direction of a table sort.
	/// </summary>
	public enum SortingType : int
	{
		Asc = 0x00,
		Desc = 0x01
	}
}
