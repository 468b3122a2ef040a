/*
 * Combines filters with AND. Match runs them in the order they were added and stops at the first
 * one that rejects the wine; a MultipleFilter with no filters matches every wine.
 */
using System.Collections;
using MibeTo.Framework.Core;
using MibeTo.Framework.Interface;

namespace MibeTo.Framework.Filter 
{
  class MultipleFilter : IFilter
  {
    private ArrayList m_filters = new ArrayList();
    
    public MultipleFilter()
    {
    }

    public void Add(IFilter filter)
    {
      this.m_filters.Add(filter);
    }

    #region IFilter Members

    public bool Match(MibeTo.Framework.Core.Wine w)
    {
      bool result = true;
      for (int i = 0; i < this.m_filters.Count; i++)
      {
        result = ((IFilter)this.m_filters[i]).Match(w);
        if (result == false)
        {
          return false;
        }
      }
      return(result);
    }

    #endregion
  }
}
