/*
 * A named FoodItem carrying a fixed order given at construction; HasResource is always false.
 */
namespace MibeTo.Food.Core
{
	public class FoodCategory : FoodItem
	{
		private int m_order = 0;
		
		internal FoodCategory(string uid, string name, int order) : base(uid, name)
		{
			m_order		= order;
		}
		
		public int Order
		{
			get { return m_order; }
		}


		public bool HasResource
		{
			get { return false; }
		}
	}
}
