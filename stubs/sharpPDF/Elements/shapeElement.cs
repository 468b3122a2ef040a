// Stand-in for the outside PDF library (sharpPDF), written from its callers: lines and rectangles.
namespace MibeTo.Framework.sharpPDF.Elements
{
	/// <summary>
	/// A line from (coordX, coordY) to (coordX1, coordY1), or the rectangle with those corners,
	/// stroked in the stroke colour and (rectangle) filled in the fill colour; a shape with neither
	/// colour draws nothing.
	/// </summary>
	internal class shapeElement : pdfElement
	{
		#region Fields
		private readonly int _coordX1;
		private readonly int _coordY1;
		private readonly bool _isRectangle;
		#endregion

		#region Constructors
		public shapeElement(int X, int Y, int X1, int Y1, pdfColor strokeColor, pdfColor fillColor, bool isRectangle)
		{
			_coordX = X;
			_coordY = Y;
			_coordX1 = X1;
			_coordY1 = Y1;
			_strokeColor = strokeColor;
			_fillColor = fillColor;
			_isRectangle = isRectangle;
		}
		#endregion

		#region Methods
		public override string getText()
		{
			bool stroke = _strokeColor.isColor;
			bool fill = _isRectangle && _fillColor.isColor;
			if (!stroke && !fill)
				return string.Empty;
			string path = _isRectangle
				? _coordX + " " + _coordY + " " + (_coordX1 - _coordX) + " " + (_coordY1 - _coordY) + " re"
				: _coordX + " " + _coordY + " m " + _coordX1 + " " + _coordY1 + " l";
			return "q " + (stroke ? _strokeColor.getText("RG") + " " : "") + (fill ? _fillColor.getText("rg") + " " : "") +
				path + (stroke && fill ? " B" : (stroke ? " S" : " f")) + " Q\n";
		}
		#endregion
	}
}
