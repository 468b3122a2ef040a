/*
 * Matches wines whose drinking window, BestMin to BestMax, contains the given year. A wine with
 * BestMax 0 and a non-zero BestMin is treated as open-ended, so BestMin 2015 with BestMax 0
 * matches 2030.
 */
using System;
using MibeTo.Framework.Core;
using MibeTo.Framework.Interface;

namespace MibeTo.Framework.Filter {
  class ApogeeFilter : IFilter
  {
    private System.UInt16 m_year = 0;

    public ApogeeFilter(System.UInt16 year)
    {
      this.m_year = year;
    }

    #region IFilter Members

    public bool Match(global::MibeTo.Framework.Core.Wine w)
    {
      if (w.BestMin <= this.m_year &&
          w.BestMax >= this.m_year)
      {
        return true;
      }
      else if (w.BestMax == 0 &&
               w.BestMin != 0 &&
               w.BestMin <= this.m_year)
      {
        return true;
      }
      return false;
    }

    #endregion
  }
}
