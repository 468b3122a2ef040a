/*
 * Matches wines where the filter text, ignoring case, occurs in the grape name of any assembly or
 * of the main Cepage. Assemblies are checked first and the first hit returns true; a wine without
 * assemblies is judged by its main grape alone.
 */
using System;
using MibeTo.Framework.Core;
using MibeTo.Framework.Interface;

namespace MibeTo.Framework.Filter {
  public class CepageFilter : IFilter
  {
    private string m_filter = null;

    public CepageFilter(string filter)
    {
      this.m_filter = filter.ToLower();
    }

    #region IFilter Members

    public bool Match(global::MibeTo.Framework.Core.Wine w)
    {
      {
        for (int i = 0; i < w.Assemblies.Count; i++)
        {
          Assembly ass = (Assembly)w.Assemblies[i];
          int index = ass.Cepage.Name.ToLower().IndexOf(m_filter);
          if (index > -1)
          {
            return true;
          }
        }
      }
      return w.Cepage.Name.ToLower().IndexOf(m_filter) > -1;
    }

    #endregion
  }
}
