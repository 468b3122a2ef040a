namespace MibeTo.Application
{
	/// <summary>
	/// The wine template window.
	/// </summary>
	public interface ITemplateWindow : IWindow
	{
	}
}
