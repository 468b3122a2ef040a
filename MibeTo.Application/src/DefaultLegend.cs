/*
 * Base for the wine filter legends. Each subclass stores its criterion and overrides Match to call
 * one of the typed Compare overloads, passing the wine's field first and the criterion second. It
 * also overrides GetLegend to supply the label. Operator picks the comparison and defaults to
 * Equals; when Direction is Opposite, any result an operator produced is negated. Value, Index,
 * UserName and the color are carried for callers. SetValue, SetDirection and SetColor are
 * internal, so only this assembly sets them.
 */
using System;
using System.Drawing;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	#region DefaultLegend

	/// <summary>
	/// IWineLocatorInfo base
	/// </summary>
	public abstract class DefaultLegend : ILegend
	{
		/// <summary>
		/// Raw criterion text from SetValue; Value reads it with a sign prefix.
		/// </summary>
		private string m_value = string.Empty;
		private string m_name = string.Empty;
		/// <summary>
		/// Empty until SetColor is called; GetColor returns it unchanged.
		/// </summary>
		private Color m_color = Color.Empty;
		private int m_index = 0;
		/// <summary>
		/// Default keeps Compare results; Opposite negates them and makes Value start with "-".
		/// </summary>
		private DirectionType m_direction = DirectionType.Default;
		/// <summary>
		/// Unset legends test for equality. String criteria accept the Contains and StartWith
		/// families; numeric ones accept only the six relational operators.
		/// </summary>
		private OperatorType _operator = OperatorType.Equals;

		public DefaultLegend()
		{
		}

		public DefaultLegend( DirectionType direction )
		{
			m_direction = direction;
		}

		#region Properties

		public DirectionType Direction
		{
			get
			{
				return m_direction;
			}
		}

		internal void SetDirection( DirectionType direction )
		{
			m_direction = direction;
		}

		internal void SetColor( Color color )
		{
			m_color = color;
		}

		#region ILegend Membres

		/// <summary>
		/// The base match rejects every wine, so a subclass that does not override it never
		/// matches.
		/// </summary>
		public virtual bool Match( Wine w )
		{
			return false;
		}

		#endregion

		public System.Drawing.Color GetColor()
		{
			return m_color;
		}

		public virtual string GetLegend()
		{
			return string.Empty;;
		}

		#region ILocatorInfo Membres

		public virtual string UserName
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}

		#endregion
	
		public string Value
		{
			get
			{
				// Any direction other than Default prefixes "-", so value "2005" reads "-2005".
				if ( this.Direction == DirectionType.Default )
				{
					return m_value;
				}
				else
				{
					return "-" + m_value;
				}
			}
		}

		internal void SetValue( string value )
		{
			m_value = value;
		}

		public int Index
		{
			get
			{
				return m_index;
			}
			set
			{
				m_index = value;
			}
		}

		public OperatorType Operator
		{
			get{ return _operator; }
			set{ _operator = value; }
		}

		#region IWineLocatorInfo Membres

		public bool IsValid
		{
			get
			{
				return true;
			}
		}
		#endregion
		#endregion

		/// <summary>
		/// compareValue is the wine's value and legendValue the legend's: GreaterThan keeps the
		/// wines whose value is above the legend's, Contains those whose text holds it.
		/// </summary>
		protected bool Compare( ushort compareValue, ushort legendValue )
		{
			// hasOperator records whether the switch handled the operator. An operator with no
			// case here, such as Contains, leaves false in both directions.
			bool hasOperator = false;
			bool isOk = false;
			switch( _operator )
			{
				case OperatorType.NotEqual:
					isOk = !(legendValue == compareValue);
					hasOperator = true;
					break;
				case OperatorType.Equals:
					isOk = (legendValue == compareValue);
					hasOperator = true;
					break;
				case OperatorType.GreaterThan:
					isOk = (compareValue > legendValue);
					hasOperator = true;
					break;
				case OperatorType.GreaterThanOrEqual:
					isOk = (compareValue >= legendValue);
					hasOperator = true;
					break;
				case OperatorType.LessThan:
					isOk = (compareValue < legendValue);
					hasOperator = true;
					break;
				case OperatorType.LessThanOrEqual:
					isOk = (compareValue <= legendValue);
					hasOperator = true;
					break;
			}
			// Inversion comes after the operator test, so Opposite with LessThan acts as
			// GreaterThanOrEqual.
			if( this.Direction == DirectionType.Opposite )
			{
				if( hasOperator)
					isOk = !isOk;
			}
			return isOk;
		}

		/// <summary>
		/// Unlike the two-value overloads, the wine side is a range from compareValueMin to
		/// compareValueMax, tested against one legend year.
		/// </summary>
		protected bool Compare( ushort compareValueMin, ushort compareValueMax, ushort legendValue )
		{
			// A zero minimum returns false before the direction is applied, so Opposite cannot
			// turn it into a match.
			if ( compareValueMin == 0 )
			{
				return false;
			}

			bool hasOperator = false;
			bool isOk = false;
			switch( _operator )
			{
				case OperatorType.NotEqual:
					isOk = (compareValueMin>legendValue || compareValueMax<legendValue);
					hasOperator = true;
					break;
				case OperatorType.Equals:
					// Equals means min <= year <= max. For example, the range 2010–2015 matches
					// year 2012, while NotEqual matches 2009 or 2016.
					isOk = (compareValueMin <=legendValue && !(compareValueMax<legendValue));
					hasOperator = true;
					break;
				case OperatorType.GreaterThan:
					// GreaterThan checks only the max and LessThan only the min, so the range
					// 2010–2015 against 2012 passes both.
					isOk = (compareValueMax > legendValue);
					hasOperator = true;
					break;
				case OperatorType.GreaterThanOrEqual:
					isOk = (compareValueMax >= legendValue);
					hasOperator = true;
					break;
				case OperatorType.LessThan:
					isOk = (compareValueMin < legendValue);
					hasOperator = true;
					break;
				case OperatorType.LessThanOrEqual:
					isOk = (compareValueMin <= legendValue);
					hasOperator = true;
					break;
			}
			if( this.Direction == DirectionType.Opposite )
			{
				if( hasOperator)
					isOk = !isOk;
			}
			return isOk;
		}

		/// <summary>
		/// Same rules as the single ushort overload, for byte fields.
		/// </summary>
		protected bool Compare( byte compareValue, byte legendValue )
		{
			bool hasOperator = false;
			bool isOk = false;
			switch( _operator )
			{
				case OperatorType.NotEqual:
					isOk = !(legendValue == compareValue);
					hasOperator = true;
					break;
				case OperatorType.Equals:
					isOk = (legendValue == compareValue);
					hasOperator = true;
					break;
				case OperatorType.GreaterThan:
					isOk = (compareValue > legendValue);
					hasOperator = true;
					break;
				case OperatorType.GreaterThanOrEqual:
					isOk = (compareValue >= legendValue);
					hasOperator = true;
					break;
				case OperatorType.LessThan:
					isOk = (compareValue < legendValue);
					hasOperator = true;
					break;
				case OperatorType.LessThanOrEqual:
					isOk = (compareValue <= legendValue);
					hasOperator = true;
					break;
			}

			if( this.Direction == DirectionType.Opposite )
			{
				if( hasOperator)
					isOk = !isOk;
			}
			return isOk;
		}


		/// <summary>
		/// Every case lowercases both sides first, so "Bordeaux" equals "bordeaux". Unlike the
		/// numeric overloads, the relational operators have no case here and return false.
		/// </summary>
		protected bool Compare( string compareValue, string legendValue )
		{
			bool hasOperator = false;
			bool isOk = false;
			switch( _operator )
			{
				case OperatorType.NotEqual:
					isOk = legendValue.ToLower() != compareValue.ToLower();
					hasOperator = true;
					break;
				case OperatorType.Equals:
					isOk = legendValue.ToLower() == compareValue.ToLower();
					hasOperator = true;
					break;
				case OperatorType.Contains:
					// An empty legend text gives IndexOf 0, so Contains matches every wine and
					// NotContains matches none.
					isOk = (compareValue.ToLower().IndexOf(legendValue.ToLower()) > -1);
					hasOperator = true;
					break;
				case OperatorType.NotContains:
					isOk = (compareValue.ToLower().IndexOf(legendValue.ToLower()) == -1);
					hasOperator = true;
					break;
				case OperatorType.StartWith:
					isOk = compareValue.ToLower().StartsWith(legendValue.ToLower());
					hasOperator = true;
					break;
				case OperatorType.NotStartWith:
					isOk = !compareValue.ToLower().StartsWith(legendValue.ToLower());
					hasOperator = true;
					break;
				case OperatorType.EndWith:
					isOk = compareValue.ToLower().EndsWith(legendValue.ToLower());
					hasOperator = true;
					break;
				case OperatorType.NotEndWith:
					isOk = !compareValue.ToLower().EndsWith(legendValue.ToLower());
					hasOperator = true;
					break;
			}
			if( this.Direction == DirectionType.Opposite )
			{
				if( hasOperator)
					isOk = !isOk;
			}
			return isOk;
		}

		/// <summary>
		/// Values are compared with exact ==, so Equals with 12.5 matches a stored 12.5 but not
		/// 12.499.
		/// </summary>
		protected bool Compare( float compareValue, float legendValue )
		{
			bool hasOperator = false;
			bool isOk = false;
			switch( _operator )
			{
				case OperatorType.NotEqual:
					isOk = !(legendValue == compareValue);
					hasOperator = true;
					break;
				case OperatorType.Equals:
					isOk = (legendValue == compareValue);
					hasOperator = true;
					break;
				case OperatorType.GreaterThan:
					isOk = (compareValue > legendValue);
					hasOperator = true;
					break;
				case OperatorType.GreaterThanOrEqual:
					isOk = (compareValue >= legendValue);
					hasOperator = true;
					break;
				case OperatorType.LessThan:
					isOk = (compareValue < legendValue);
					hasOperator = true;
					break;
				case OperatorType.LessThanOrEqual:
					isOk = (compareValue <= legendValue);
					hasOperator = true;
					break;
			}
			if( this.Direction == DirectionType.Opposite )
			{
				if( hasOperator)
					isOk = !isOk;
			}
			return isOk;
		}
	}

	#endregion
}
