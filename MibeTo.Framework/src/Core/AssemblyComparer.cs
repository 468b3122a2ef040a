/*
 * Orders assemblies by percent descending, then by variety name ascending: a 60 % share sorts
 * before a 40 % one, and two 50 % shares sort by name. Both arguments must be Assembly instances
 * or the casts throw.
 */
using System;
using System.Collections;

namespace MibeTo.Framework.Core
{
    /// <summary>
    /// Classe permettant de comparer 2 objets de type Assembly.
    /// </summary>
    public class AssemblyComparer : IComparer
    {
        #region Methodes

        public int Compare(object x, object y)
        {
            Assembly a1,a2;

            a1 = (Assembly)x;
            a2 = (Assembly)y;
            int result = a2.Percent.CompareTo(a1.Percent);
            if(result == 0)
            {
                return a1.Cepage.Name.CompareTo(a2.Cepage.Name);
            }
            return result;
        }
        #endregion
    }
}
