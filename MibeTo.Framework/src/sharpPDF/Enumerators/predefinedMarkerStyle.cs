namespace MibeTo.Framework.sharpPDF.Enumerators
{
	/// <summary>
	/// These are the marker styles available in sharpPDF
	/// </summary>
	public enum predefinedMarkerStyle
	{ 
        /// <summary>
        /// Marker style with increased numbering (1.,2.,3...n)
        /// </summary>
        csArabic = 1, 

        /// <summary>
        /// Marker style with increased roman numbering (i.,ii.,...)
        /// </summary>
        csRoman = 2 
	}
}
