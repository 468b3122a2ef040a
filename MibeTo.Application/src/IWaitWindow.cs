namespace MibeTo.Application
{
	/// <summary>
	/// The window shown while a long task runs.
	/// </summary>
	public interface IWaitWindow : IWindow
	{
	}
}
