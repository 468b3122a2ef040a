/*
 * Orders two BaseObject instances by one property read through a PropertyDescriptor, in the
 * direction given at construction. Compare casts both arguments, and CompareProperties picks a
 * typed comparison for int, byte, float, ushort, string, bool or DateTime, falling back to the
 * text of ToString() for any other property type.
 */
using System;
using System.Collections;
using System.ComponentModel;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	/// <summary>
	/// Gère le comparaison entre deux objets de base
	/// </summary>
	public class BaseObjectComparer : IComparer
	{
		#region Variables internes
		private PropertyDescriptor	m_sortProperty		= null;
		private ListSortDirection	m_sortDirection		= ListSortDirection.Ascending;
		#endregion

		/// <summary>
		/// Constructeur
		/// </summary>
		/// <param name="sp">Propriété de tri</param>
		/// <param name="sd">Direction de tri</param>
		public BaseObjectComparer(PropertyDescriptor sp, ListSortDirection sd)
		{
			// Initialisation des variables
			m_sortProperty	= sp;
			m_sortDirection	= sd;
		}

		#region Fonctions internes
		private int CompareProperties(BaseObject x, BaseObject y)
		{
			int result		= 0;
			int direction	= 0;

			// Every result is multiplied by direction: comparing int 3 with 7 gives -1 ascending
			// and 1 descending, so 7 sorts first when descending.
			if(m_sortDirection == ListSortDirection.Ascending)
				direction = 1;
			else
				direction = -1;

			// A null x yields -direction and a null y yields direction, so null entries go first
			// in ascending order and last in descending order.
			if(x == null)
				result = -1 * direction;			
			else if(y == null)
				result = direction;
			else
			{
				if(m_sortProperty.PropertyType == typeof(int))
				{
					int px	= (int)m_sortProperty.GetValue(x);
					int py	= (int)m_sortProperty.GetValue(y);

					return direction * px.CompareTo(py);
				}
				else if(m_sortProperty.PropertyType == typeof(byte))
				{						
					byte px	= (byte)m_sortProperty.GetValue(x);
					byte py	= (byte)m_sortProperty.GetValue(y);

					return direction * px.CompareTo(py);
				}
				else if(m_sortProperty.PropertyType == typeof(float))
				{
					float px	= (float)m_sortProperty.GetValue(x);
					float py	= (float)m_sortProperty.GetValue(y);

					return direction * px.CompareTo(py);
				}
				else if(m_sortProperty.PropertyType == typeof(ushort))
				{						
					ushort px	= (ushort)m_sortProperty.GetValue(x);
					ushort py	= (ushort)m_sortProperty.GetValue(y);

					return direction * px.CompareTo(py);
				}
				else if(m_sortProperty.PropertyType == typeof(string))
				{
					string px	= (string)m_sortProperty.GetValue(x);
					if(px == null)	px = "";

					// A null px is taken as empty; a null py is left as is, and String.CompareTo
					// ranks any string above null.
					string py	= (string)m_sortProperty.GetValue(y);

					return direction * px.CompareTo(py);
				}
				else if(m_sortProperty.PropertyType == typeof(bool))
				{
					bool px	= (bool)m_sortProperty.GetValue(x);
					bool py	= (bool)m_sortProperty.GetValue(y);

					return direction * px.CompareTo(py);
				}
				else if(m_sortProperty.PropertyType == typeof(System.DateTime))
				{
					System.DateTime px	= (System.DateTime)m_sortProperty.GetValue(x);
					System.DateTime py	= (System.DateTime)m_sortProperty.GetValue(y);

					return direction * px.CompareTo(py);
				}

				// For a property type not listed, such as decimal, 10 and 9 compare as the texts
				// "10" and "9", so 10 sorts before 9 in ascending order.
				result = direction * m_sortProperty.GetValue(x).ToString().CompareTo(m_sortProperty.GetValue(y).ToString());
			}

			return result;
		}
		#endregion

		#region Implémentation de l'interface IComparer
		public int Compare(object x, object y)
		{
			return CompareProperties((BaseObject)x, (BaseObject)y);
		}
		#endregion
	}
}
