/*
 * Matches wines whose Degree equals the given value under exact float comparison, so 12.5 matches
 * only wines stored as exactly 12.5.
 */
using MibeTo.Framework.Core;
using MibeTo.Framework.Interface;

namespace MibeTo.Framework.Filter 
{
  class DegreeFilter : IFilter
  {
    private float m_degree = 0;
    public DegreeFilter(float degree)
    {
      this.m_degree = degree;
    }

    #region IFilter Members

    public bool Match(MibeTo.Framework.Core.Wine w)
    {
      if (w.Degree == this.m_degree)
      {
        return true;
      }
      return false;
    }

    #endregion
  }
}
