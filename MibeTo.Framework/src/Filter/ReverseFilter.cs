/*
 * Inverts the wrapped filter, matching exactly the wines it rejects; added to a MultipleFilter, it
 * gives an AND NOT condition.
 */
using MibeTo.Framework.Core;
using MibeTo.Framework.Interface;

namespace MibeTo.Framework.Filter {
  class ReverseFilter : IFilter
  {
    private IFilter m_filter = null;

    public ReverseFilter(IFilter filter)
    {
      this.m_filter = filter;
    }

    #region IFilter Members

    public bool Match(global::MibeTo.Framework.Core.Wine w)
    {
      return !this.m_filter.Match(w);
    }

    #endregion
  }
}
