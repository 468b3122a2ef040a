using System.Collections;

using MibeTo.Framework.Interface;

namespace MibeTo.Framework.Core
{
	/// <summary>
	/// Matches each wine against the filters of a parsed query. A wine is a hit when any one filter
	/// matches, so filters combine as OR.
	/// </summary>
	internal class WineQueryEngine
	{
		private WineQueryParser m_parser = null;
		private ObjectCollection m_wines = null;
		/// <summary>
		/// Search adds to this one instance and returns it.
		/// </summary>
		private WineResults m_results = new WineResults();

		public WineQueryEngine(WineQueryParser parser, ObjectCollection wines)
		{
			m_wines = wines;
			m_parser = parser;
		}

		/// <summary>
		/// Return the wines matching at least one filter of the query.
		/// </summary>
		public WineResults Search()
		{
			// With no wine collection, the parser is never run and the results come back
			// unchanged.
			if(m_wines != null)
			{
				// The parser must run before Filters is read, because Filters is read straight
				// after this call.
				m_parser.Parse();

				ArrayList localfilters = m_parser.Filters;
				// for each wine
				if(localfilters.Count > 0)
				{
					for(int i = 0; i < m_wines.Count; i++)
					{
						Wine w = (Wine)m_wines[i];
						// for each matching query
						for(int j = 0; j < localfilters.Count; j++)
						{
							// Stops at the first matching filter, so a wine is added at most once
							// per pass even when several filters match it.
							if(((IFilter)localfilters[j]).Match(w))
							{
								IResult r = new WineResult(w);
								m_results.Add(r);
								break; // we got ! match !
							}
						}
					}
				}
			}
			return m_results;
		}
	}

}
