/*
 * Matches wines whose serving range, Temperature to TemperatureMax, includes the given
 * temperature. When TemperatureMax is 0 and Temperature is not, the range is open upward, so 16 to
 * 0 matches 18.
 */
using MibeTo.Framework.Core;
using MibeTo.Framework.Interface;

namespace MibeTo.Framework.Filter 
{
  class TemperatureFilter : IFilter
  {
    private byte m_temp = 0;

    public TemperatureFilter(byte temperature)
    {
      this.m_temp = temperature;
    }

    #region IFilter Members

    public bool Match(MibeTo.Framework.Core.Wine w)
    {
      if (w.Temperature <= this.m_temp &&
          w.TemperatureMax >= this.m_temp)
      {
        return true;
      }
      else if (w.TemperatureMax == 0 &&
               w.Temperature != 0 &&
               w.Temperature <= this.m_temp)
      {
        return true;
      }
      return false;
    }
    #endregion
  }
}
