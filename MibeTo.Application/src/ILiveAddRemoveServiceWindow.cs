namespace MibeTo.Application
{
	/// <summary>
	/// The dialog that adds and removes the user's live services.
	/// </summary>
	public interface ILiveAddRemoveServiceWindow : IDialogWindow
	{
	}
}
