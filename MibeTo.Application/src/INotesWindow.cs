/*
 * Table window over notes that can return the selected Note.
 */
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	public interface INotesWindow : ITableWindow
	{
		Note GetSelectedNote();
	}
}
