namespace MibeTo.Food.Core
{
	/// <summary>
	/// WineItem
	/// </summary>
	public class WineItem : FoodItem
	{
		/// <summary>
		/// Holds one color; the values are distinct bits, but combined colors never arise from
		/// Utils.Parse.
		/// </summary>
		private WineColor m_wineColor;


		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="uid">System identifier</param>
		/// <param name="name">Name</param>
		/// <param name="wineColor">bitmask of WineColor</param>
		public WineItem(string uid, string name, WineColor wineColor) : base(uid, name)
		{
			m_wineColor		= wineColor;
		}


		/// <summary>
		/// WineColor
		/// </summary>
		public WineColor WineColor
		{
			get { return m_wineColor; }
			set { m_wineColor = value; }
		}
	}
}
