/*
 * Matches wines by appellation name against the text given at construction, using the base
 * operator and direction.
 */
using System;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	internal class AppellationLegend : DefaultLegend
	{
		private string m_value = string.Empty;

		public AppellationLegend( string value ) : base()
		{
			m_value = value;
			SetValue( value );
		}

		#region ILegend Membres
		
		public override bool Match( Wine w )
		{
			// Both sides are lowercased, so matching ignores case.
			return Compare( w.Appellation.Name.ToLower(), m_value.ToLower());
		}

		#endregion

		public override string GetLegend()
		{
			return "Appellation " + m_value.ToString();
		}
	}
}
