/*
 * Matches wines whose BottlesCount equals the given value exactly, so a value of 0 selects wines
 * with no bottles counted.
 */
using MibeTo.Framework.Core;
using MibeTo.Framework.Interface;

namespace MibeTo.Framework.Filter 
{
  class StockFilter : IFilter
  {
    private int value = 0;

    public StockFilter(int value)
    {
      this.value = value;
    }

    #region IFilter Members

    public bool Match(Wine w)
    {
      if (w.BottlesCount == this.value)
      {
        return true;
      }
      return false;
    }
    #endregion
  }
}
