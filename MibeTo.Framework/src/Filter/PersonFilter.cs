/*
 * Matches wines that have a purchase whose Comment contains the filter text, ignoring case. The
 * constructor drops the first two characters of its argument, so "abDupont" searches for "dupont".
 * An argument of two characters or fewer leaves the filter empty, and an empty filter matches no
 * wine.
 */
using System;
using MibeTo.Framework.Core;
using MibeTo.Framework.Interface;

namespace MibeTo.Framework.Filter {
  class PersonFilter : IFilter
  {
    private string m_filter = string.Empty;

    public PersonFilter(string filter)
    {
      if (filter.Length > 2)
      {
        this.m_filter = filter.Substring(2).ToLower();
      }
    }

    #region IFilter Members

    public bool Match(MibeTo.Framework.Core.Wine w)
    {
      if (m_filter == string.Empty)
      {
        return false;
      }
      for (int i = 0; i < w.Purchases.Count; i++)
      {
        MibeTo.Framework.Core.PurchaseSales ps = (MibeTo.Framework.Core.PurchaseSales)w.Purchases[i];
        int index = ps.Comment.ToLower().IndexOf(m_filter);
        if (index > -1)
        {
          return true;
        }
      }
      return false;
    }

    #endregion
  }
}
