/*
 * Dialog window for building a map, exposing the active Map read-write.
 */
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	public interface IMapBuilderWindow : IDialogWindow
	{
		#region properties..

		Map ActiveMap {get;set;}

		#endregion
	

	}
}
