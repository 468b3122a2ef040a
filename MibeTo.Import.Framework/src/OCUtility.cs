/*
 * Helpers that turn imported text into typed values and cellar items. Each TryParse method returns
 * the parsed value and reports through result whether parsing worked. On null, empty or unparsable
 * input it returns 0 or DateTime.MinValue. CreateBaseItem and CreateContact return null for an
 * empty name; otherwise they find an item of the given type by name in the cellar, or create and
 * save a new one.
 */
using System;
using MibeTo.Framework.Core;
using System.Globalization;

namespace MibeTo.Import.Framework
{
	/// <summary>
	/// Description résumée de Utili.
	/// </summary>
	public class OCUtility
	{
		public static float TryParseFloat(string source, out bool result)
		{
			if ((source == null) || (source == String.Empty))
			{
				result=false;
				return 0f;
			}

			float ret = 0f;
			try
			{
				// Spaces are stripped and a comma becomes the decimal point before invariant
				// parsing, so "1 234,5" becomes "1234.5" and yields 1234.5, while "1,234.5"
				// becomes "1.234.5" and reports false.
				source = source.Replace(" ", "");
				source = source.Replace(",", ".");
				ret = float.Parse(source, CultureInfo.InvariantCulture);
				result=true;
			}
			catch
			{
				result = false;
			}

			return ret;
		}

		public static byte TryParseByte(string source, out bool result)
		{
			if ((source == null) || (source == String.Empty))
			{
				result=false;
				return 0;
			}

			byte ret = 0;
			try
			{
				// Out-of-range text such as "300" throws, so the method reports false and returns
				// 0.
				ret = Byte.Parse(source, CultureInfo.InvariantCulture);
				result=true;
			}
			catch
			{
				result = false;
			}

			return ret;
		}

		public static int TryParseInt(string source, out bool result)
		{
			if ((source == null) || (source == String.Empty))
			{
				result=false;
				return 0;
			}

			int ret = 0;
			try
			{
				ret = int.Parse(source, CultureInfo.InvariantCulture);
				result=true;
			}
			catch
			{
				result = false;
			}

			return ret;
		}

		public static ushort TryParseUShort(string source, out bool result)
		{
			if ((source == null) || (source == String.Empty))
			{
				result=false;
				return 0;
			}

			ushort ret = 0;
			try
			{
				ret = ushort.Parse(source, CultureInfo.InvariantCulture);
				result=true;
			}
			catch
			{
				result = false;
			}

			return ret;
		}

		public static DateTime TryParseDateTime(string source, out bool result)
		{
			if ((source == null) || (source == String.Empty))
			{
				result=false;
				return DateTime.MinValue;
			}

			DateTime ret = DateTime.MinValue;
			try
			{
				// Unlike the numeric parsers, this uses the current culture, so the accepted
				// formats depend on the machine's settings.
				ret = DateTime.Parse(source);
				result=true;
			}
			catch
			{
				result = false;
			}

			return ret;
		}

		public static MibeTo.Framework.Core.BaseItem CreateBaseItem(Cellar cellar, ObjectType type, string searchName)
		{
			if ((searchName == null) || (searchName == String.Empty))
			{
				return null;
			}

			ObjectCollection collection = cellar.GetCollection((ushort)type);
			
			// Cherche si l'élement existe
			int j;
			for (j=0;j<collection.Count;j++)
			{
				// Stored names are trimmed and lowercased, but searchName is only lowercased, so
				// case is ignored on both sides.
				if (((BaseItem)collection[j]).Name.Trim().ToLower() == searchName.ToLower())
				{
					return (BaseItem)collection[j];
				}
			}

			// Ajoute l'élement
			BaseItem ret = (BaseItem)cellar.CreateItem(type);
			// The new item keeps searchName with its original case and is saved before it is
			// returned.
			ret.Name = searchName;
			ret.Save();

			return ret;
		}
		public static Contact CreateContact(Cellar cellar, ObjectType type, string searchName)
		{
			if ((searchName == null) || (searchName == String.Empty))
			{
				return null;
			}

			ObjectCollection collection = cellar.GetCollection((ushort)type);
			
			// Cherche si l'élement existe
			int j;
			for (j=0;j<collection.Count;j++)
			{
				// This is the same lookup as CreateBaseItem, with each entry cast to Contact.
				if (((Contact)collection[j]).Name.Trim().ToLower() == searchName.ToLower())
				{
					return (Contact)collection[j];
				}
			}

			// Ajoute l'élement
			Contact ret = (Contact)cellar.CreateItem(type);
			ret.Name = searchName;
			ret.Save();

			return ret;
		}
	}
}
