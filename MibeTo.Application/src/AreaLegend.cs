/*
 * Matches wines by region name against the constructor's text, applying the base operator and
 * direction.
 */
using System;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	internal class AreaLegend : DefaultLegend
	{
		private string m_value = string.Empty;

		public AreaLegend( string value ) : base()
		{
			m_value = value;
			SetValue( value );
		}

		#region ILocatorInfo Membres
		
		public override bool Match( Wine w )
		{
			// A wine whose Area is null makes this throw; case is ignored on both sides.
			return Compare( w.Area.Name.ToLower(), m_value.ToLower());
		}

		#endregion

		public override string GetLegend()
		{
			return "Région " + m_value.ToString();
		}
	}
}
