/*
 * Matches wines that have at least one tasting note whose TastingWith text contains the filter,
 * ignoring case. Unlike the single-field text filters, an empty filter matches nothing, and a wine
 * without notes never matches.
 */
using System;
using MibeTo.Framework.Core;
using MibeTo.Framework.Interface;

namespace MibeTo.Framework.Filter {
  class PeopleFilter : IFilter
  {
    private string m_filter = string.Empty;

    public PeopleFilter(string filter)
    {
        this.m_filter = filter.ToLower();
    }

    #region IFilter Members

    public bool Match(MibeTo.Framework.Core.Wine w)
    {
      if (m_filter == string.Empty)
      {
        return false;
      }
      for (int i = 0; i < w.Notes.Count; i++)
      {
        MibeTo.Framework.Core.Note n = (MibeTo.Framework.Core.Note)w.Notes[i];
        int index = n.TastingWith.ToLower().IndexOf(m_filter);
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
