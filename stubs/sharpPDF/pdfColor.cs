// Stand-in for the outside PDF library (sharpPDF), written from its callers: an RGB colour, or none.
using MibeTo.Framework.sharpPDF.Enumerators;

namespace MibeTo.Framework.sharpPDF
{
	/// <summary>
	/// A colour of the PDF output (0-255 for each component), or no colour at all (csNoColor)
	/// </summary>
	public class pdfColor
	{
		#region Fields
		private readonly bool _isColor;
		private readonly int _red;
		private readonly int _green;
		private readonly int _blue;
		#endregion

		#region Constructors
		public pdfColor(predefinedColor color)
		{
			_isColor = color != predefinedColor.csNoColor;
			if (_isColor)
			{
				_red = ((int)color >> 16) & 0xFF;
				_green = ((int)color >> 8) & 0xFF;
				_blue = (int)color & 0xFF;
			}
		}

		public pdfColor(int red, int green, int blue)
		{
			_isColor = true;
			_red = clamp(red);
			_green = clamp(green);
			_blue = clamp(blue);
		}
		#endregion

		#region Methods
		internal bool isColor
		{
			get
			{
				return _isColor;
			}
		}

		/// <summary>
		/// The colour operator for strokes (RG) or fills (rg): "r g b RG", each 0-1
		/// </summary>
		internal string getText(string colorOperator)
		{
			return pdfEncoding.toNumber(_red / 255d) + " " + pdfEncoding.toNumber(_green / 255d) + " " + pdfEncoding.toNumber(_blue / 255d) + " " + colorOperator;
		}

		private static int clamp(int value)
		{
			return value < 0 ? 0 : (value > 255 ? 255 : value);
		}
		#endregion
	}
}
