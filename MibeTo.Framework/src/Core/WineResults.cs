using System;
using System.Collections;
using MibeTo.Framework.Interface;

namespace MibeTo.Framework.Core
{
	/// <summary>
	/// Description résumée de WineResult.
	/// </summary>
	public class  WineResult : IResult
	{
		#region Variables
		private Wine m_wine = null;
		#endregion
		
		internal WineResult(Wine w)
		{
			m_wine = w;
		}
		
        /// <summary>
        /// Le vin trouvé par la recherche
        /// </summary>
		public Wine Wine
		{
			get { return m_wine; }
		}
		
        #region IResult Members

        public int Percent
        {
            // Always 0 for a wine result.
            get { return 0; }
        }

        #endregion
    }
}

namespace MibeTo.Framework.Core
{
	/// <summary>
	/// Description résumée de WineResults.
	/// </summary>
	public class WineResults
	{
		#region Variables
		private ArrayList m_results = new ArrayList();
		#endregion
		
		public WineResults()
		{
		}
		
		/// <summary>
		/// Results stay in insertion order until Sort is called.
		/// </summary>
		internal void Add(IResult result)
		{
			m_results.Add(result);
		}

        public IResult this[int index]
        {
            get { return (IResult)m_results[index]; }
        }
		
		/// <summary>
		/// Nombre de résultats de la recherche
		/// </summary>
        public int Count
        {
            get { return m_results.Count; }
        }


        internal void Sort()
        {
            // ArrayList.Sort is not stable, so results that compare equal may come back in any
            // order.
            m_results.Sort(new IResultComparer());
		}
	}
}
