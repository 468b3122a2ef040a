// Stand-in for the outside PDF library (sharpPDF), written from its callers: a line of text in one
// of the standard PDF fonts.
using MibeTo.Framework.sharpPDF.Enumerators;

namespace MibeTo.Framework.sharpPDF.Elements
{
	/// <summary>
	/// Text whose baseline starts at (coordX, coordY), drawn in the fill colour
	/// </summary>
	internal class textElement : pdfElement
	{
		#region Fields
		private readonly string _content;
		private readonly predefinedFont _fontType;
		private readonly int _fontSize;
		#endregion

		#region Constructors
		public textElement(string content, int X, int Y, predefinedFont fontType, int fontSize, pdfColor fontColor)
		{
			_content = content;
			_coordX = X;
			_coordY = Y;
			_fontType = fontType;
			_fontSize = fontSize;
			_fillColor = fontColor;
		}
		#endregion

		#region Methods
		public predefinedFont fontType
		{
			get
			{
				return _fontType;
			}
		}

		public override string getText()
		{
			return "q BT /F" + (int)_fontType + " " + _fontSize + " Tf " + (_fillColor.isColor ? _fillColor.getText("rg") + " " : "") +
				_coordX + " " + _coordY + " Td " + pdfEncoding.toLiteral(_content) + " Tj ET Q\n";
		}
		#endregion
	}
}
