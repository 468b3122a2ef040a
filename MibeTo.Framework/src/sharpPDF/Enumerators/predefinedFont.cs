/*
 * Numbers the font choices 1 to 12 as three families of four styles each, in the order regular,
 * bold, oblique, bold-oblique.
 */
namespace MibeTo.Framework.sharpPDF.Enumerators
{
	/// <summary>
	/// Represents the 12 standard PDF fonts (PostScript Type 1).
	/// </summary>
	public enum predefinedFont
	{ 
        /// <summary>
        /// Numbering starts at 1, so a field left at its default value 0 matches no member.
        /// </summary>
        csHelvetica = 1, 
        csHelveticaBold = 2, 
        csHelveticaOblique = 3,
        csHelvetivaBoldOblique = 4,
        csCourier = 5,
        csCourierBold = 6,
        csCourierOblique = 7,
        csCourierBoldOblique = 8,
        csTimes = 9,
        csTimesBold = 10,
        csTimesOblique = 11,
        csTimesBoldOblique = 12,
    }
}
