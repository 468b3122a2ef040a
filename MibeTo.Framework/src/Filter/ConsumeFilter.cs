/*
 * Matches wines whose consumption window, ConsumeMin to ConsumeMax, contains the given year. When
 * ConsumeMax is 0 and ConsumeMin is not, the window is open-ended, so 2012 to 0 matches 2025.
 */
using System;
using MibeTo.Framework.Core;
using MibeTo.Framework.Interface;

namespace MibeTo.Framework.Filter 
{
  class ConsumeFilter : IFilter
  {
    private System.UInt16 m_year = 0;

    public ConsumeFilter(System.UInt16 year)
    {
      this.m_year = year;
    }

    #region IFilter Members

    public bool Match(global::MibeTo.Framework.Core.Wine w)
    {
      if (w.ConsumeMin <= this.m_year &&
          w.ConsumeMax >= this.m_year)
      {
        return true;
      }
      else if (w.ConsumeMax == 0 &&
               w.ConsumeMin != 0 &&
               w.ConsumeMin <= this.m_year)
      {
        return true;
      }
      return false;
    }

    #endregion
  }
}
