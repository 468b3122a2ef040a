// Stand-in for the outside PDF library (sharpPDF), written from its callers: the colours they name.
namespace MibeTo.Framework.sharpPDF.Enumerators
{
	/// <summary>
	/// Predefined colours, each valued 0xRRGGBB
	/// </summary>
	public enum predefinedColor
	{
		/// <summary>
		/// No colour: the element is neither stroked nor filled with it
		/// </summary>
		csNoColor = -1,
		csBlack = 0x000000,
		/// <summary>
		/// Other name of csBlack
		/// </summary>
		Black = csBlack
	}
}
