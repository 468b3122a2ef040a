using System;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	/// <summary>
	/// Cllassification legend
	/// </summary>
	internal class ClassificationLegend : DefaultLegend
	{
		private string m_value = string.Empty;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="value"></param>
		public ClassificationLegend( string value ) : base()
		{
			m_value = value;
			// The raw text is stored as given, so the legend keeps the user's casing.
			SetValue( value );
		}


		#region ILocatorInfo Membres
		
		/// <summary>
		/// Visitor
		/// </summary>
		/// <param name="w"></param>
		/// <returns></returns>
		public override bool Match( Wine w )
		{
			// Lowering both sides makes the classification match ignore case; a null
			// classification name throws here.
			return Compare( w.Classification.Name.ToLower(), m_value.ToLower());
		}

		#endregion

		/// <summary>
		/// Get Legend
		/// </summary>
		/// <returns></returns>
		public override string GetLegend()
		{
			return "Classement " + m_value.ToString();
		}
	}
}
