namespace MibeTo.Live.Framework
{
	/// <summary>
	/// A user of the live service.
	/// </summary>
	public interface ILiveUser
	{
	}
}
