namespace MibeTo.Framework.sharpPDF
{
	/// <summary>
	/// Interface for PDF destinations
	/// </summary>
	public interface IPdfDestination
	{
		/// <summary>
		/// Implementers return this destination's value as a string; nothing else is required.
		/// </summary>
		string getDestinationValue();
	}
}
