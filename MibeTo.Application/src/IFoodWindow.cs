namespace MibeTo.Application
{
	/// <summary>
	/// The food and wine pairing window.
	/// </summary>
	public interface IFoodWindow : IWindow
	{
	}
}
