namespace MibeTo.Framework.sharpPDF.Enumerators
{
	/// <summary>
	/// These are the predefined line styles that come with
	/// sharpPDF.
	/// </summary>
	public enum predefinedLineStyle
	{ 
        /// <summary>
        /// Normal line
        /// </summary>
        csNormal, 

        /// <summary>
        /// Small outlined line
        /// </summary>
        csOutlinedSmall,

        /// <summary>
        /// Outlined
        /// </summary>
        csOutlined,

        /// <summary>
        /// Big outlined line
        /// </summary>
        csOutlinedBig 
	}
}
