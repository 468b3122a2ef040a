/*
 * Internal edit-control contract: supplies its WinForms Control, takes the application, object
 * type and selected item, and raises SendMessage.
 */
using System.Windows.Forms;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	internal interface IEditControl
	{
		#region methods..

		#region control..

		Control GetEditControl();

		#endregion

		event MessageEventHandler SendMessage;

		void SetApplication(IApplication application);

		void SetObjectType(ObjectType objectType);

		void SetSelectedItem(BaseObject item);

		#endregion

		#region properties..

		#endregion
	
	}
}
