// Stand-in for the outside PDF library (sharpPDF), written from its callers: the destination that
// fits the page in the window.
namespace MibeTo.Framework.sharpPDF
{
	internal class pdfDestinationFit : IPdfDestination
	{
		/// <summary>
		/// What follows the page in a destination array: /Fit
		/// </summary>
		public string getDestinationValue()
		{
			return "/Fit";
		}
	}
}
