/*
 * Supplies two lazily created shared placeholder items whose only behavior is the text ToString
 * returns: Empty shows the default name, and EmptyEx shows a name set once when it is created.
 */
namespace MibeTo.Application
{
	public class NullItem
  {
    public static NullItem Empty
		{
			get
			{
				if (m_item == null)
				{
					m_item = new NullItem();
				}

        return m_item;
      }
		}

		public static NullItem EmptyEx
		{
			get
			{
				if (m_itemEx == null)
				{
					m_itemEx = new NullItem();
					m_itemEx.SetName("(Assemblé)");
				}

				return m_itemEx;
			}
		}

		private void SetName(string aName)
		{
			m_name = aName;
		}

    private static NullItem m_item = null;
		private static NullItem m_itemEx = null;
    private string m_name = "(Vide)";

    public override string ToString()
    {
      return m_name;
    }
  }
}
