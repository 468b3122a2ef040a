namespace MibeTo.Application
{
	/// <summary>
	/// What a rack is drawn for. The viewers draw on screen with Window, which renderers test as
	/// Normal or Screen: the three names are one value.
	/// </summary>
	public enum RendererMode : int
	{
		Normal = 0x00,
		Window = Normal,
		Screen = Normal,
		Select = 0x01,
		Print = 0x02
	}
}
