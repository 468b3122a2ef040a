using System;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	/// <summary>
	/// ApogeeLegend 
	/// </summary>
	internal class ApogeeLegend : DefaultLegend
	{
		private ushort m_year = 0;

		/// <summary>
		/// ApogeeLegend
		/// </summary>
		/// <param name="year"></param>
		public ApogeeLegend( ushort year ) : base()
		{
			m_year = year;
			// SetValue runs before the 9999 check, so the stored value keeps 9999 while m_year and
			// the legend show the current year.
			SetValue(year.ToString());

			if (m_year == 9999)
			{
				m_year = Convert.ToUInt16(System.DateTime.Now.Year);
			}
		}

		#region ILocatorInfo Membres

		/// <summary>
		/// Match with wine
		/// </summary>
		/// <param name="w"></param>
		/// <returns></returns>
		public override bool Match( Wine w )
		{
			// Matches against the wine's BestMin and BestMax bounds.
			return Compare( w.BestMin, w.BestMax, m_year );
		}

		/// <summary>
		/// GetLegend
		/// </summary>
		/// <returns></returns>
		public override string GetLegend()
		{
			return "Apogée " + m_year.ToString();
		}
		#endregion
	}
}
