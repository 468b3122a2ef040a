/*
 * Internal contract with initialize and uninitialize hooks, initialize receiving the IApplication.
 */
using System.Windows.Forms;


namespace MibeTo.Application
{
	internal interface IRootKit
	
	{
		void OnInitialize(IApplication application);
		void OnUnInitialize();

	}
}
