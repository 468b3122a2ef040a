namespace MibeTo.Framework.sharpPDF.Enumerators
{
	/// <summary>
	/// Enumerator representing the PDF Destination Types
	/// </summary>
	internal enum pdfDestinationType
	{ 
        /// <summary>
        /// Used for setting the current destination type to none
        /// </summary>
        csNone = 0, 

        /// <summary>
        /// Used for setting the pdf destination type to top (XYZ)
        /// </summary>
		csXYZ = 1, 
        /// <summary>
        /// Used for setting the pdf destination type to fit
        /// </summary>
		csFit = 2, 

        /// <summary>
        /// Used for setting the pdf destination type to fit width(FitH)
        /// </summary>
		csFitH = 3, 

        /// <summary>
        /// Used for setting the pdf destination type to fit vertical(FitV)
        /// </summary>
		csFitV = 4, 

        /// <summary>
        /// Used for setting the pdf destination type to fit rectangle
        /// </summary>
		csFitR = 5
    }
}
