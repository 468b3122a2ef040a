using System;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	/// <summary>
	/// ColorLegend 
	/// </summary>
	internal class ColorLegend : DefaultLegend
	{
		private ColorType m_color = ColorType.None;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="color"></param>
		public ColorLegend( string color ) : base()
		{
			// Unrecognised names map to ColorType.None, while SetValue still keeps the original
			// text.
			m_color = this.GetColor(color);
			SetValue( color );
		}

		#region ILocatorInfo Membres

		/// <summary>
		/// Localize of a wine
		/// </summary>
		/// <param name="w"></param>
		/// <returns></returns>
		public override bool Match( Wine w )
		{
			// Only the default direction matches equal colours; any other direction inverts the
			// result.
			if ( this.Direction == DirectionType.Default )
			{
				return (w.WineColor == m_color);
			}
			return !(w.WineColor == m_color);
		}

		/// <summary>
		/// Display legend
		/// </summary>
		/// <returns></returns>
		public override string GetLegend()
		{
			// Shows the enum name rather than the input, so "rosé" displays as Pink.
			return "Couleur " + this.m_color.ToString();
		}
		#endregion

		/// <summary>
		/// Return color type from its name
		/// </summary>
		/// <returns></returns>
		private ColorType GetColor( string value )
		{
			ColorType color = ColorType.None;
			// Comparisons are on lowered text, and both "rose" and "rosé" map to Pink; a null name
			// throws.
			if ( value.ToLower() == "rouge" )
			{
				color = ColorType.Red;
			}
			else if ( value.ToLower() == "rose" )
			{
				color = ColorType.Pink;
			}
			else if ( value.ToLower() == "rosé" )
			{
				color = ColorType.Pink;
			}
			else if ( value.ToLower() == "blanc" )
			{
				color = ColorType.White;
			}
			else if ( value.ToLower() == "champagne" )
			{
				color = ColorType.Champagne;
			}
			else if ( value.ToLower() == "liquoreux" )
			{
				color = ColorType.Liqoureux;
			}

			return color;
		}
	}
}
