/*
 * Dialog window exposing the selected GWSWine through a read-only property.
 */
namespace MibeTo.Application
{
	public interface IGWSWindow : IDialogWindow
	{

		#region properties..
		
		GWSWine Selected {get;}
		#endregion
	

	}
}
