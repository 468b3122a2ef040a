// Stand-in for the outside PDF library (sharpPDF), written from its callers: how numbers and
// strings are written into the PDF file.
using System.Globalization;
using System.Text;

namespace MibeTo.Framework.sharpPDF
{
	/// <summary>
	/// Numbers and string literals in PDF syntax. Text goes out in WinAnsiEncoding (the encoding of
	/// the standard fonts here), every byte outside printable ASCII as an octal escape.
	/// </summary>
	internal static class pdfEncoding
	{
		/// <summary>
		/// Characters of the WinAnsi codes 0x80-0x9F (\0 where the code has none)
		/// </summary>
		private const string WIN_ANSI_80 = "\u20AC\0\u201A\u0192\u201E\u2026\u2020\u2021\u02C6\u2030\u0160\u2039\u0152\0\u017D\0" +
			"\0\u2018\u2019\u201C\u201D\u2022\u2013\u2014\u02DC\u2122\u0161\u203A\u0153\0\u017E\u0178";

		public static string toNumber(double value)
		{
			return value.ToString("0.###", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The text as a PDF literal string, parentheses included; characters WinAnsi lacks become '?'
		/// </summary>
		public static string toLiteral(string text)
		{
			StringBuilder result = new StringBuilder("(");
			foreach (char c in text ?? string.Empty)
			{
				int code = c;
				if (c >= 0x80 && (c < 0xA0 || c > 0xFF))
				{
					int index = WIN_ANSI_80.IndexOf(c);
					code = index >= 0 ? 0x80 + index : '?';
				}
				if (code == '(' || code == ')' || code == '\\')
					result.Append('\\').Append((char)code);
				else if (code < 0x20 || code > 0x7E)
					result.Append('\\').Append(System.Convert.ToString(code, 8).PadLeft(3, '0'));
				else
					result.Append((char)code);
			}
			return result.Append(')').ToString();
		}
	}
}
