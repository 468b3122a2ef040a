/*
 * Free-text search across a wine: it matches when the lowercased filter occurs in any of the
 * wine's text fields or linked item names. Match checks Reference, Name, Comment, owner, country,
 * area, category, main grape, classification, appellation, bottle type and Cuvee, in that order,
 * and returns true at the first hit. An empty filter matches every wine at the first check.
 */
using System;
using MibeTo.Framework.Core;
using MibeTo.Framework.Interface;

namespace MibeTo.Framework.Filter
{
  class StringFilter : IFilter
  {
    private string m_filter = null;

    public StringFilter(string filter)
    {
      this.m_filter = filter.ToLower();
    }

    #region IFilter Members

    public bool Match(MibeTo.Framework.Core.Wine w)
    {
      int index = -1;

      index = w.Reference.ToLower().IndexOf(m_filter);
      if (index > -1)
      {
        return true;
      }
      index = w.Name.ToLower().IndexOf(m_filter);
      if (index > -1)
      {
        return true;
      }
      index = w.Comment.ToLower().IndexOf(m_filter);
      if (index > -1)
      {
        return true;
      }
      index = w.Owner.Name.ToLower().IndexOf(m_filter);
      if (index > -1)
      {
        return true;
      }
      index = w.Country.Name.ToLower().IndexOf(m_filter);
      if (index > -1)
      {
        return true;
      }
      index = w.Area.Name.ToLower().IndexOf(m_filter);
      if (index > -1)
      {
        return true;
      }
      index = w.Category.Name.ToLower().IndexOf(m_filter);
      if (index > -1)
      {
        return true;
      }
      index = w.Cepage.Name.ToLower().IndexOf(m_filter);
      if (index > -1)
      {
        return true;
      }
      index = w.Classification.Name.ToLower().IndexOf(m_filter);
      if (index > -1)
      {
        return true;
      }
      index = w.Appellation.Name.ToLower().IndexOf(m_filter);
      if (index > -1)
      {
        return true;
      }
      index = w.BottleType.Name.ToLower().IndexOf(m_filter);
      if (index > -1)
      {
        return true;
      }
      index = w.Cuvee.ToLower().IndexOf(m_filter);
      if (index > -1)
      {
        return true;
      }
      {
        // Assembly grapes are searched last, so the assembly list is walked only when no direct
        // field has matched.
        for (int i = 0; i < w.Assemblies.Count; i++)
        {
          Assembly ass = (Assembly)w.Assemblies[i];
          index = ass.Cepage.Name.ToLower().IndexOf(m_filter);
          if (index > -1)
          {
            return true;
          }
        }
      }
      return false;
    }

    #endregion
  }
}
