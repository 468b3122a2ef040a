/*
 * Confirmation dialog with settable Name and Text and a read-only AlwaysActionType result.
 */
using System.Windows.Forms;

namespace MibeTo.Application
{
	public interface IConfirmDialogWindow : IDialogWindow
	{

		#region properties..

		
		string Name{get;set;}

		string Text{get; set;}

		AlwaysActionType AlwaysActionType{get;}
		#endregion
	
	}
}
