/*
 * Second add-in contract whose menu registration takes a parent MenuItem instead of AddInMenus.
 */
using System.Windows.Forms;

namespace MibeTo.Application
{
	public interface IAddIn2
	{
		#region methods..

		void OnRegisterMenus(MenuItem parent);

		#endregion

	}
}
