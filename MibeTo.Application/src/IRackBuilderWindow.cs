/*
 * Dialog window for building a rack, exposing the active Rack read-write.
 */
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	public interface IRackBuilderWindow : IDialogWindow
	{
		#region properties..

		Rack ActiveRack{get;set;}

		#endregion
	
	}
}
