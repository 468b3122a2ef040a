/*
 * Matches wines whose GeneralNote equals the given byte exactly.
 */
using MibeTo.Framework.Core;
using MibeTo.Framework.Interface;

namespace MibeTo.Framework.Filter {
  class NoteFilter : IFilter
  {
    private byte m_filter = 0;

    public NoteFilter(byte filter)
    {
      this.m_filter = filter;
    }

    #region IFilter Members

    public bool Match(global::MibeTo.Framework.Core.Wine w)
    {
      return w.GeneralNote == m_filter;
    }

    #endregion
  }
}
