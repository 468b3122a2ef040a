/*
 * Matches wines whose vintage Year equals the given year exactly, with no range or tolerance.
 */
using System;
using MibeTo.Framework.Core;
using MibeTo.Framework.Interface;

namespace MibeTo.Framework.Filter 
{
  class YearFilter : IFilter
  {
    private System.UInt16 m_year = 0;

    public YearFilter(System.UInt16 year)
    {
      this.m_year = year;
    }

    #region IFilter Members

    public bool Match(MibeTo.Framework.Core.Wine w)
    {
      if (w.Year == this.m_year)
      {
        return true;
      }
      return false;
    }

    #endregion
  }
}
