/*
 * List dialog set to an ObjectType that can focus a given BaseObject.
 */
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	public interface IListWindow : IDialogWindow
	{
		#region properties..

		ObjectType ObjectType{get;set;}
		#endregion

		void FocusObject(BaseObject item);
	}
}
