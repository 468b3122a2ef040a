/*
 * Explorer plug-in contract giving name, title, description, author and a WinForms control, with
 * SetApplication, Initialize and UnInitialize hooks.
 */
using System.Windows.Forms;

namespace MibeTo.Application
{
	public interface IExplorer
	{
		#region properties..

		string Name {get;}
		string Title {get;}

		#endregion

		#region methods..

		Control GetControl();
		#region ICExplorer..
		string Description{get;}

		string Author{get;}

		void SetApplication(IApplication application);

		void Initialize();

		void UnInitialize();

		#endregion

		#endregion

	
	}
	
}
