/*
 * Dialog window exposing its Note through a read-only property.
 */
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	public interface INoteWindow : IDialogWindow
	{
		Note Note{get;}
	}
}
