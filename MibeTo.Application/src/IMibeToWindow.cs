/*
 * Dialog window exposing a settable FileName typed as System.String.
 */
using System;

namespace MibeTo.Application
{
	public interface IMibeToWindow : IDialogWindow
	{
		String FileName {get;set;} 
	}
}
