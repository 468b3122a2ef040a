namespace MibeTo.Application
{
	/// <summary>
	/// Kind of a message an editor sends. Values start at 1: the message label shows image
	/// value - 1 of its list (1.gif, 2.gif, 3.gif).
	/// </summary>
	public enum MessageEventType : int
	{
		Information = 0x01,
		/// <summary>
		/// A value the editor refuses (an empty name, for instance).
		/// </summary>
		Warning = 0x02,
		Error = 0x03
	}
}
