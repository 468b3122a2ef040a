using System;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	/// <summary>
	/// ConsumeLeged 
	/// </summary>
	internal class ConsumeLegend : DefaultLegend
	{
		private ushort m_year = 0;

		/// <summary>
		/// ApogeeLegend
		/// </summary>
		/// <param name="year"></param>
		public ConsumeLegend( ushort year ) : base()
		{
			m_year = year;
			SetValue(year.ToString());

			// 9999 stands for the current year; SetValue has already stored 9999, so only m_year
			// and the legend change.
			if (m_year == 9999)
			{
                m_year = Convert.ToUInt16(System.DateTime.Now.Year);
			}
		}

		#region ILocatorInfo Membres

		/// <summary>
		/// Localize of a wine
		/// </summary>
		/// <param name="w"></param>
		/// <returns></returns>
		public override bool Match( Wine w )
		{
			// Matches against the wine's ConsumeMin and ConsumeMax bounds.
			return Compare( w.ConsumeMin, w.ConsumeMax, m_year );
		}

		/// <summary>
		/// GetLegend
		/// </summary>
		/// <returns></returns>
		public override string GetLegend()
		{
			return "A boire " + m_year.ToString();
		}
		#endregion
	}
}
