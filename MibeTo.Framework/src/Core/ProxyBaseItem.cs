/*
 * Delays fetching an item from a Cellar until Get is first called, then keeps it. When the lookup
 * gives null, nothing is kept and the next Get looks again. Set replaces both the uid and the
 * cached item but keeps the object type.
 */
#region Usings
#endregion

namespace MibeTo.Framework.Core
{
#region ProxyBaseItem
//============================================================================
// ProxyBaseItem
//============================================================================
/// <summary>
/// Summary description for ProxyBaseItem.
/// </summary>
public class ProxyBaseItem
{
	private	string	m_systemUid;
  private	ObjectType	m_type;
	private	Cellar	m_cellar;
	private	BaseItem	m_item;

  public ProxyBaseItem(Cellar c,string systemUid,ObjectType type)
  {
    m_cellar = c;
	m_type = type;
    m_systemUid = systemUid;
  }
  public BaseItem Get()
  {
	  if(m_item == null)
	  {
			m_item = (BaseItem) m_cellar.Get((ushort)m_type,m_systemUid);  
	  }

	return m_item;
  }
  internal void Set(BaseItem obj)
  {
    m_systemUid = obj.SystemUID;
    m_item = obj;
    
  }
 
}
#endregion
}
