namespace MibeTo.Messaging.Core
{
	/// <summary>
	/// Unknow is used for any Type attribute other than News, Link, Update or MetaMail.
	/// AutomaticUpdate is the name the application gives Update.
	/// </summary>
	public enum MessageType : int
	{
		Unknow = 0,
		News   = 1,
		Link   = 2,
		Update = 3,
		AutomaticUpdate = Update,
		MetaMail = 4
	}
}
