/*
 * Matches wines by category name against the constructor's text. The base class supplies the
 * operator, which defaults to Equals, and the direction, which can invert the result.
 */
using System;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	/// <summary>
	/// CategoryLegend
	/// </summary>
	internal class CategoryLegend : DefaultLegend
	{
		private string m_value = string.Empty;

		/// <summary>
		/// CategoryLegend Constructor
		/// </summary>
		/// <param name="value"></param>
		public CategoryLegend( string value ) : base()
		{
			m_value = value;
			SetValue( value );
		}

		#region ILegend Membres
		
		public override bool Match( Wine w )
		{
			// Case is ignored on both sides.
			return Compare( w.Category.Name.ToLower(), m_value.ToLower());
		}

		#endregion

		public override string GetLegend()
		{
			return "Catégorie " + m_value.ToString();
		}
	}
}
