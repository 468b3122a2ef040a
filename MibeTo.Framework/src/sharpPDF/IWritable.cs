namespace MibeTo.Framework.sharpPDF
{
	/// <summary>
	/// IWritable interface
	/// </summary>
	internal interface IWritable
	{
		/// <summary>
		/// Internal, so only types in this assembly can implement it.
		/// </summary>
		string getText();
	}
}
