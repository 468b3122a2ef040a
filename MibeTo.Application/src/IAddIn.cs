/*
 * Add-in contract with initialize and uninitialize hooks, menu registration and integer-numbered
 * command handling.
 */
using System.Windows.Forms;

namespace MibeTo.Application
{
	public interface IAddIn
	{
		#region methods..

		void OnInitialize(IApplication application);

		void OnUnInitialize();

		void OnCommand(int command);

		void OnRegisterMenus(AddInMenus  addInMenus);

		#endregion

	}
}
