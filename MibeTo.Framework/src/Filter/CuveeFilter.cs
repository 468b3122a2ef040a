/*
 * Matches wines whose Cuvee text contains the filter text, ignoring case. The filter is lowercased
 * once in the constructor, and an empty filter matches all wines.
 */
using System;
using MibeTo.Framework.Core;
using MibeTo.Framework.Interface;

namespace MibeTo.Framework.Filter 
{
  public class CuveeFilter : IFilter
  {
    private string m_filter = null;

    public CuveeFilter(string filter)
    {
      this.m_filter = filter.ToLower();
    }

    #region IFilter Members

    public bool Match(global::MibeTo.Framework.Core.Wine w)
    {
      return w.Cuvee.ToLower().IndexOf(m_filter) > -1;
    }

    #endregion
  }
}
