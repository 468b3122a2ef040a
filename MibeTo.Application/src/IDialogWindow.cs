/*
 * Window that can be shown as a dialog, returning a WinForms DialogResult.
 */
using System.Windows.Forms;

namespace MibeTo.Application
{
	public interface IDialogWindow : IWindow
	{
		#region methods..

		DialogResult ShowDialog();

		#endregion

	
	}
}
