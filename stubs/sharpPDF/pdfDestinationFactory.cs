// Stand-in for the outside PDF library (sharpPDF), written from its callers: makes the
// destinations of bookmarks.
namespace MibeTo.Framework.sharpPDF
{
	public static class pdfDestinationFactory
	{
		/// <summary>
		/// A destination that shows the whole page in the window
		/// </summary>
		public static IPdfDestination createPdfDestinationFit()
		{
			return new pdfDestinationFit();
		}
	}
}
