// Stand-in for the outside PDF library (sharpPDF), written from its callers: the document, its
// pages and bookmarks, and the PDF file it writes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using MibeTo.Framework.sharpPDF.Elements;
using MibeTo.Framework.sharpPDF.Enumerators;

namespace MibeTo.Framework.sharpPDF
{
	/// <summary>
	/// A PDF document: pages in order, an outline of bookmarks, and a title and author. The fonts
	/// are the standard ones every PDF reader has, so none is embedded.
	/// </summary>
	public class pdfDocument
	{
		#region Fields
		/// <summary>
		/// A4 portrait, in points
		/// </summary>
		private const int A4_HEIGHT = 842;
		private const int A4_WIDTH = 595;
		/// <summary>
		/// PostScript names of the fonts, in the order of predefinedFont (from 1)
		/// </summary>
		private static readonly string[] FONT_NAMES = { "Helvetica", "Helvetica-Bold", "Helvetica-Oblique", "Helvetica-BoldOblique",
			"Courier", "Courier-Bold", "Courier-Oblique", "Courier-BoldOblique", "Times-Roman", "Times-Bold", "Times-Italic", "Times-BoldItalic" };
		private readonly string _title;
		private readonly string _author;
		private readonly List<pdfPage> _pages = new List<pdfPage>();
		private readonly List<pdfBookmarkNode> _bookmarks = new List<pdfBookmarkNode>();
		#endregion

		#region Constructors
		public pdfDocument(string title, string author)
		{
			_title = title;
			_author = author;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Adds an A4 portrait page at the end of the document
		/// </summary>
		public pdfPage addPage()
		{
			return addPage(A4_HEIGHT, A4_WIDTH);
		}

		public pdfPage addPage(int height, int width)
		{
			pdfPage page = new pdfPage(height, width);
			_pages.Add(page);
			return page;
		}

		/// <summary>
		/// Adds a bookmark at the end of the outline
		/// </summary>
		public void addBookmark(pdfBookmarkNode bookmark)
		{
			_bookmarks.Add(bookmark);
		}

		/// <summary>
		/// Writes the document to the file, replacing it
		/// </summary>
		public void createPDF(string outputFile)
		{
			using (FileStream stream = new FileStream(outputFile, FileMode.Create, FileAccess.Write))
				writePDF(stream);
		}

		/// <summary>
		/// Objects: 1 catalog, 2 page tree, 3 document information, 4 font dictionary, then the fonts
		/// used, the outline and its bookmarks, and each page with its content and its images.
		/// </summary>
		private void writePDF(Stream stream)
		{
			int nextID = 5;
			SortedDictionary<int, int> fontIDs = new SortedDictionary<int, int>();
			foreach (pdfPage page in _pages)
				foreach (pdfElement element in page.elements)
					if (element is textElement && !fontIDs.ContainsKey((int)((textElement)element).fontType))
						fontIDs.Add((int)((textElement)element).fontType, 0);
			foreach (int font in new List<int>(fontIDs.Keys))
				fontIDs[font] = nextID++;
			int outlinesID = _bookmarks.Count > 0 ? nextID++ : 0;
			foreach (pdfBookmarkNode bookmark in _bookmarks)
				bookmark.objectID = nextID++;
			foreach (pdfPage page in _pages)
			{
				page.objectID = nextID++;
				page.contentID = nextID++;
				page.fontsID = 4;
				foreach (pdfElement element in page.elements)
					if (element is imageElement)
						element.objectID = nextID++;
			}

			long[] offsets = new long[nextID];
			write(stream, "%PDF-1.4\n%\u00E2\u00E3\u00CF\u00D3\n");
			StringBuilder kids = new StringBuilder();
			foreach (pdfPage page in _pages)
				kids.Append(page.objectID + " 0 R ");
			writeObject(stream, offsets, 1, "<< /Type /Catalog /Pages 2 0 R" + (outlinesID > 0 ? " /Outlines " + outlinesID + " 0 R /PageMode /UseOutlines" : "") + " >>");
			writeObject(stream, offsets, 2, "<< /Type /Pages /Kids [" + kids + "] /Count " + _pages.Count + " >>");
			writeObject(stream, offsets, 3, "<< /Title " + pdfEncoding.toLiteral(_title) + " /Author " + pdfEncoding.toLiteral(_author) +
				" /Producer (sharpPDF) /CreationDate (D:" + DateTime.Now.ToString("yyyyMMddHHmmss") + ") >>");
			StringBuilder fonts = new StringBuilder();
			foreach (KeyValuePair<int, int> font in fontIDs)
				fonts.Append(" /F" + font.Key + " " + font.Value + " 0 R");
			writeObject(stream, offsets, 4, "<<" + fonts + " >>");
			foreach (KeyValuePair<int, int> font in fontIDs)
				writeObject(stream, offsets, font.Value, "<< /Type /Font /Subtype /Type1 /BaseFont /" + FONT_NAMES[font.Key - 1] + " /Encoding /WinAnsiEncoding >>");
			if (outlinesID > 0)
			{
				writeObject(stream, offsets, outlinesID, "<< /Type /Outlines /First " + _bookmarks[0].objectID + " 0 R /Last " +
					_bookmarks[_bookmarks.Count - 1].objectID + " 0 R /Count " + _bookmarks.Count + " >>");
				for (int i = 0; i < _bookmarks.Count; i++)
				{
					_bookmarks[i].parentID = outlinesID;
					_bookmarks[i].prevID = i > 0 ? _bookmarks[i - 1].objectID : 0;
					_bookmarks[i].nextID = i < _bookmarks.Count - 1 ? _bookmarks[i + 1].objectID : 0;
					writeObject(stream, offsets, _bookmarks[i].objectID, _bookmarks[i].getText());
				}
			}
			foreach (pdfPage page in _pages)
			{
				writeObject(stream, offsets, page.objectID, page.getText());
				byte[] content = Encoding.ASCII.GetBytes(page.getContent());
				writeStream(stream, offsets, page.contentID, "<< /Length " + content.Length + " >>", content);
				foreach (pdfElement element in page.elements)
					if (element is imageElement)
						writeStream(stream, offsets, element.objectID, ((imageElement)element).getDictionary(), ((imageElement)element).data);
			}

			// Cross-reference table: one 20-byte line for each object, object 0 heading the free list
			long xref = stream.Position;
			StringBuilder table = new StringBuilder("xref\n0 " + nextID + "\n0000000000 65535 f \n");
			for (int id = 1; id < nextID; id++)
				table.Append(offsets[id].ToString("D10") + " 00000 n \n");
			table.Append("trailer\n<< /Size " + nextID + " /Root 1 0 R /Info 3 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
			write(stream, table.ToString());
		}

		private static void writeObject(Stream stream, long[] offsets, int id, string text)
		{
			offsets[id] = stream.Position;
			write(stream, id + " 0 obj\n" + text + "\nendobj\n");
		}

		private static void writeStream(Stream stream, long[] offsets, int id, string dictionary, byte[] data)
		{
			offsets[id] = stream.Position;
			write(stream, id + " 0 obj\n" + dictionary + "\nstream\n");
			stream.Write(data, 0, data.Length);
			write(stream, "\nendstream\nendobj\n");
		}

		/// <summary>
		/// Writes the text one byte a character (all below 256)
		/// </summary>
		private static void write(Stream stream, string text)
		{
			byte[] bytes = new byte[text.Length];
			for (int i = 0; i < text.Length; i++)
				bytes[i] = (byte)text[i];
			stream.Write(bytes, 0, bytes.Length);
		}
		#endregion
	}
}
