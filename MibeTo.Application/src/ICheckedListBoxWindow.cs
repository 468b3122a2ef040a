/*
 * Dialog window whose Items property returns its CheckedItemCollection through a getter only.
 */
using System.Windows.Forms;

namespace MibeTo.Application
{
	public interface ICheckedListBoxWindow : IDialogWindow
	{
		CheckedItemCollection Items {get;}
	}
}
