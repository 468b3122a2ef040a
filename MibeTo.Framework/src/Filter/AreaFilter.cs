/*
 * Matches wines whose area name contains the filter text, ignoring case. The text is lowercased
 * once when the filter is built, and an empty text matches every wine.
 */
using System;
using MibeTo.Framework.Core;
using MibeTo.Framework.Interface;

namespace MibeTo.Framework.Filter {
  public class AreaFilter : IFilter
  {
    private string m_filter = null;

    public AreaFilter(string filter)
    {
      this.m_filter = filter.ToLower();
    }

    #region IFilter Members

    public bool Match(global::MibeTo.Framework.Core.Wine w)
    {
      return w.Area.Name.ToLower().IndexOf(m_filter) > -1;
    }

    #endregion
  }
}
