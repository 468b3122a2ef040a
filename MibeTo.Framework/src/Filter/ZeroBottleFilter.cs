/*
 * Matches wines that have no bottles. For a manually managed wine, the Bottles count must be 0;
 * otherwise, the wine must have no RackItems. A manually managed wine is never judged by its
 * racks.
 */
using MibeTo.Framework.Core;
using MibeTo.Framework.Interface;

namespace MibeTo.Framework.Filter 
{
  class ZeroBottleFilter : IFilter
  {
    public ZeroBottleFilter()
    {
    }

    #region IFilter Members

    public bool Match(MibeTo.Framework.Core.Wine w)
    {
      if (w.ManualManagement &&
          w.Bottles == 0)
      {
        return true;
      }
      else if (w.ManualManagement &&
               w.Bottles > 0)
      {
        return false;
      }
      else
      {
        if (w.RackItems.Count == 0)
        {
          return true;
        }
      }
      return false;
    }

    #endregion
  }
}
