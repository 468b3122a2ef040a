/*
 * Matches wines whose Food flags include every flag set in the filter value. For example, with a
 * filter of two flags, a wine that has only one of them does not match.
 */
using MibeTo.Framework.Core;
using MibeTo.Framework.Interface;

namespace MibeTo.Framework.Filter 
{
  class FoodFilter : IFilter
  {
    private MibeTo.Framework.Core.FoodType m_food = FoodType.None;

    public FoodFilter(MibeTo.Framework.Core.FoodType food)
    {
      this.m_food = food;
    }

    #region IFilter Members

    public bool Match(MibeTo.Framework.Core.Wine w)
    {
      if ((w.Food & this.m_food) == this.m_food)
      {
        return true;
      }
      return false;
    }
    #endregion
  }
}
