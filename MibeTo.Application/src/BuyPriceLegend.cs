/*
 * Matches wines by buy price against a number; for example, GreaterThan with 20 keeps wines bought
 * above 20.
 */
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	internal class BuyPriceLegend : DefaultLegend
	{
		private float m_value = 0;

		public BuyPriceLegend( float value ) : base()
		{
			m_value = value;
			// The stored display value uses the current culture's number format.
			SetValue( value.ToString() );
		}

		#region ILocatorInfo Membres
		
		public override bool Match( Wine w )
		{
			return Compare( w.BuyPrice, m_value);
		}

		#endregion

		public override string GetLegend()
		{
			return "Prix d'achat " + m_value.ToString();
		}
	}
}
