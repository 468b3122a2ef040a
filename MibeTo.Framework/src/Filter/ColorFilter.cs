/*
 * Matches wines whose WineColor equals the given colour exactly; no other colour is grouped with
 * it.
 */
using MibeTo.Framework.Core;
using MibeTo.Framework.Interface;

namespace MibeTo.Framework.Filter 
{
  class ColorFilter : IFilter
  {
    private MibeTo.Framework.Core.ColorType m_filter = 0;

    public ColorFilter(MibeTo.Framework.Core.ColorType color)
    {
      this.m_filter = color;
    }

    #region IFilter Members

    public bool Match(MibeTo.Framework.Core.Wine w)
    {
      return w.WineColor == m_filter;
    }

    #endregion
  }
}
