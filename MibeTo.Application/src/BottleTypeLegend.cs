/*
 * Matches wines by bottle type name against the constructor's text, with the base operator and
 * direction deciding the test.
 */
using System;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	internal class BottleTypeLegend : DefaultLegend
	{
		private string m_value = string.Empty;

		public BottleTypeLegend( string value ) : base()
		{
			m_value = value;
			SetValue( value );
		}

		#region ILocatorInfo Membres
		
		public override bool Match( Wine w )
		{
			return Compare( w.BottleType.Name.ToLower(), m_value.ToLower());
		}

		#endregion

		public override string GetLegend()
		{
			// The label shows the text as given, not lowercased.
			return "Bouteille " + m_value.ToString();
		}
	}
}
