namespace MibeTo.Application
{
	/// <summary>
	/// Event signature that carries a MessageEventArgs payload.
	/// </summary>
	public delegate void MessageEventHandler(object sender, MessageEventArgs e);
}
