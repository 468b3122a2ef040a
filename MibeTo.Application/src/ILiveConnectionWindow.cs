/*
 * Dialog window carrying settable login and password strings.
 */
namespace MibeTo.Application
{
	public interface ILiveConnectionWindow : IDialogWindow
	{
		#region properties..

		string Login{get;set;}
		string Password{get;set;}

		#endregion
	
	}
}
