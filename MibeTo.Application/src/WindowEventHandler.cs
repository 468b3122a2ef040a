namespace MibeTo.Application
{
	/// <summary>
	/// Event signature that carries a WindowEventArgs payload.
	/// </summary>
	public delegate void WindowEventHandler(object sender, WindowEventArgs e);
}
