namespace MibeTo.Food.Core
{
	/// <summary>
	/// WineColor
	/// </summary>
	public enum WineColor : byte
	{
		Red			= 1,
		White		= 2,
		Rosy		= 4,
		Liqueur		= 8,
		/// <summary>
		/// None is a real bit, not zero, so a zero value of this type matches no named color.
		/// </summary>
		None		= 16,
		Yellow		= 32,
		/// <summary>
		/// Every wine colour.
		/// </summary>
		All			= Red | White | Rosy | Liqueur | Yellow
	}
}
