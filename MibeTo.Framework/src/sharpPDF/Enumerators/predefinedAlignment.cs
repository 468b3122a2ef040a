namespace MibeTo.Framework.sharpPDF.Enumerators
{
	/// <summary>
	/// Align to use in Table Cells
	/// </summary>
	public enum predefinedAlignment
	{ 
        /// <summary>
        /// Align left
        /// </summary>
        csLeft, 

        /// <summary>
        /// Align right
        /// </summary>
		csRight,

        /// <summary>
        /// Align center
        /// </summary>
		csCenter 
	}
}
