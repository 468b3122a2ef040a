/*
 * Opens the About window as a modal dialog, or shows a warning instead when another modal dialog
 * is already displayed; the cursor is switched on before this choice and off afterwards.
 */
using System.Windows.Forms;

namespace MibeTo.Application
{
	/// <summary>
	/// Affiche la fenêtre About...
	/// </summary>
	public class AboutCommand : AbstractCommand
	{
		internal AboutCommand(IApplication application) : base(application)
		{
		}

		/// <summary>
		/// Lance l'action associe à la commande
		/// </summary>
		public override void Execute()
		{
			this.Application.SetCursor(true);
			if(this.Application.DisplayingModalDialog)
			{
				this.Application.ShowMessage(this.Application.GetResourceString("DEFAULT_MSG_CAPTION"), this.Application.GetResourceString("MSG_CLOSE_ALL_WINDOW"), System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxButtons.OK);
			}
			else
			{
				// The window comes back untyped and is cast here; a null result is only written to
				// the debug output, not shown to the user.
				IDialogWindow aboutWindow = (IDialogWindow)this.Application.GetWindow(WindowType.About, null);
				if(aboutWindow != null)
				{
					aboutWindow.ShowDialog();
				}
				else
				{
					this.Application.WriteDebug("AboutCommand : Pointeur AboutWindow == null");
				}
			}
			// Reached after the warning, the dialog or the debug message, so the cursor set at the
			// start is reset.
			this.Application.SetCursor(false);
		}
}
}
