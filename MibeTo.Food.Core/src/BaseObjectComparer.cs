/*
 * Orders FoodRelation objects by one property read through a PropertyDescriptor;
 * FoodRelationCollection.DoSort hands an instance to ArrayList.Sort. The constructor fixes the
 * property and direction. Compare casts both arguments to FoodRelation, and CompareProperties
 * reads the property from each, compares the typed values and multiplies by +1 or -1 for the
 * direction. Property types not listed fall back to comparing ToString text.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace MibeTo.Food.Core
{
	/// <summary>
	/// BaseObjectComparer
	/// </summary>
	public class BaseObjectComparer : IComparer
	{
		private PropertyDescriptor m_sortProperty;
		private ListSortDirection m_sortDirection = ListSortDirection.Ascending;

		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="sp">PropertyDescriptor</param>
		/// <param name="sd">ListSortDirection</param>
		public BaseObjectComparer(PropertyDescriptor sp, ListSortDirection sd)
		{
			this.m_sortProperty		= sp;
			this.m_sortDirection	= sd;
		}


		/// <summary>
		/// CompareProperties
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		int CompareProperties(FoodRelation x, FoodRelation y)
		{
			int iReturn			= 0;
			int direction		= 0;
				
			// Descending order only flips the sign of each result: with values 3 and 5, CompareTo
			// gives -1, and descending turns it into 1.
			if (m_sortDirection == ListSortDirection.Ascending)
			{
				direction		= 1;
			}
			else
			{
				direction		= -1;
			}
			
			// A null x sorts first in ascending order and last in descending; a null y does the
			// opposite.
			if (x == null)
			{
				iReturn			= -1 * direction;
			}
			else if (y == null)
			{
				iReturn			= direction;
			}
			else
			{
				// The unboxing cast must match the boxed type exactly, so each branch checks
				// PropertyType before casting.
				if (this.m_sortProperty.PropertyType == typeof(int))
				{
					int iX =
						(int) this.m_sortProperty.GetValue(x);
					int iY =
						(int) this.m_sortProperty.GetValue(y);
					return direction * iX.CompareTo(iY);
				}
				else if (this.m_sortProperty.PropertyType == typeof(byte))
				{
					byte iX =
						(byte) this.m_sortProperty.GetValue(x);
					byte iY =
						(byte) this.m_sortProperty.GetValue(y);
					return direction * iX.CompareTo(iY);
				}
				else if (this.m_sortProperty.PropertyType == typeof(float))
				{
					float iX =
						(float) this.m_sortProperty.GetValue(x);
					float iY =
						(float) this.m_sortProperty.GetValue(y);
					return direction * iX.CompareTo(iY);
				}
				else if (this.m_sortProperty.PropertyType == typeof(ushort))
				{
					ushort iX =
						(ushort) this.m_sortProperty.GetValue(x);
					ushort iY =
						(ushort) this.m_sortProperty.GetValue(y);
					return direction * iX.CompareTo(iY);
				}
				else if (this.m_sortProperty.PropertyType == typeof(string))
				{
					// A null value on x counts as empty, while string.CompareTo places a null y
					// before any x; the comparison follows the current culture.
					string iX =
						(string) (this.m_sortProperty.GetValue(x));
					if (iX == null)
						iX = "";

					string iY =
						(string) (this.m_sortProperty.GetValue(y));
					
					return direction * (iX.CompareTo(iY));
				}
				else if (this.m_sortProperty.PropertyType == typeof(bool))
				{
					bool iX =
						(bool) this.m_sortProperty.GetValue(x);
					bool iY =
						(bool) this.m_sortProperty.GetValue(y);
					return direction * (iX.CompareTo(iY));
				}
				else if (this.m_sortProperty.PropertyType == typeof(DateTime))
				{
					DateTime iX =
						(DateTime) (this.m_sortProperty.GetValue(x));
					
					DateTime iY =
						(DateTime) (this.m_sortProperty.GetValue(y));
					
					return direction * (iX.CompareTo(iY));
				}
			
				else
				{
					// Enum properties reach this branch because PropertyType is the enum, not its
					// underlying type, so they sort by name: for Food, Fish (32) comes before Soup
					// (2) since "Fish" < "Soup".
					iReturn	=			direction *
										this.m_sortProperty
										.GetValue(x)
										.ToString()
										.CompareTo(
											this.m_sortProperty
											.GetValue(y)
											.ToString()
										);
				}
			}
			return iReturn;
		}


		/// <summary>
		/// Any argument that is not a FoodRelation makes the cast throw InvalidCastException.
		/// </summary>
		public int Compare(object x, object y)
		{
			return CompareProperties((FoodRelation)x, (FoodRelation)y);
		}


	}
}
