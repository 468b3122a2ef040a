// Stand-in for the outside PDF library (sharpPDF), written from its callers: one page of the
// document, in points (1/72 inch), the origin at the lower left corner.
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using MibeTo.Framework.sharpPDF.Elements;
using MibeTo.Framework.sharpPDF.Enumerators;

namespace MibeTo.Framework.sharpPDF
{
	/// <summary>
	/// A page: its size and the texts, images, lines and rectangles drawn on it, in their order.
	/// Pages are made by pdfDocument.addPage.
	/// </summary>
	public class pdfPage : IWritable
	{
		#region Fields
		private readonly int _height;
		private readonly int _width;
		private readonly List<pdfElement> _elements = new List<pdfElement>();
		/// <summary>
		/// Object numbers of the page, of its content stream and of the font dictionary, given
		/// by the document when it writes the file
		/// </summary>
		internal int objectID;
		internal int contentID;
		internal int fontsID;
		#endregion

		#region Constructors
		internal pdfPage(int height, int width)
		{
			_height = height;
			_width = width;
		}
		#endregion

		#region Properties
		public int height
		{
			get
			{
				return _height;
			}
		}

		public int width
		{
			get
			{
				return _width;
			}
		}

		internal List<pdfElement> elements
		{
			get
			{
				return _elements;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Writes text with its baseline starting at (X, Y)
		/// </summary>
		public void addText(string text, int X, int Y, predefinedFont fontType, int fontSize, pdfColor fontColor)
		{
			_elements.Add(new textElement(text, X, Y, fontType, fontSize, fontColor));
		}

		public void addText(string text, int X, int Y, predefinedFont fontType, int fontSize, predefinedColor fontColor)
		{
			addText(text, X, Y, fontType, fontSize, new pdfColor(fontColor));
		}

		/// <summary>
		/// Draws the image with its lower left corner at (X, Y), one point for each pixel
		/// </summary>
		public void addImage(Image image, int X, int Y)
		{
			addImage(image, X, Y, image.Height, image.Width);
		}

		/// <summary>
		/// Draws the image scaled to width x height points, its lower left corner at (X, Y)
		/// </summary>
		public void addImage(Image image, int X, int Y, int height, int width)
		{
			_elements.Add(new imageElement(image, X, Y, height, width));
		}

		public void drawLine(int X, int Y, int X1, int Y1, pdfColor color)
		{
			_elements.Add(new shapeElement(X, Y, X1, Y1, color, new pdfColor(predefinedColor.csNoColor), false));
		}

		/// <summary>
		/// Draws the rectangle of corners (X, Y) and (X1, Y1); csNoColor leaves out the border or the
		/// filling
		/// </summary>
		public void drawRectangle(int X, int Y, int X1, int Y1, pdfColor strokeColor, pdfColor fillColor)
		{
			_elements.Add(new shapeElement(X, Y, X1, Y1, strokeColor, fillColor, true));
		}

		/// <summary>
		/// The content stream: the drawing operators of all elements
		/// </summary>
		internal string getContent()
		{
			StringBuilder content = new StringBuilder();
			foreach (pdfElement element in _elements)
				content.Append(element.getText());
			return content.ToString();
		}

		/// <summary>
		/// The page dictionary
		/// </summary>
		public string getText()
		{
			StringBuilder images = new StringBuilder();
			foreach (pdfElement element in _elements)
				if (element is imageElement)
					images.Append(" /I" + element.objectID + " " + element.objectID + " 0 R");
			return "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + _width + " " + _height + "] /Resources << /Font " + fontsID +
				" 0 R /XObject <<" + images + " >> /ProcSet [/PDF /Text /ImageC] >> /Contents " + contentID + " 0 R >>";
		}
		#endregion
	}
}
