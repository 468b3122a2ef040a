/*
 * Matches wines that have at least one purchase whose provider name contains the filter text,
 * ignoring case. The loop stops at the first hit, and wines without purchases never match.
 */
using System;
using MibeTo.Framework.Core;
using MibeTo.Framework.Interface;

namespace MibeTo.Framework.Filter {
  public class ProviderFilter : IFilter
  {
    private string m_filter = null;

    public ProviderFilter(string filter)
    {
      this.m_filter = filter.ToLower();
    }

    #region IFilter Members

    public bool Match(global::MibeTo.Framework.Core.Wine w)
    {
      bool res = false;
      for (int i = 0; i < w.Purchases.Count; i++)
      {
        PurchaseSales ps = (PurchaseSales)w.Purchases[i];
        if (ps.Provider.Name.ToLower().IndexOf(m_filter) > -1)
        {
          res = true;
          break;
        }
      }
      return res;
    }

    #endregion
  }
}
