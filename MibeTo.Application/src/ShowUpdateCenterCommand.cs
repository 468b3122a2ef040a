/*
 * Shows the update-center window under a busy cursor, or writes a debug line when GetWindow
 * returns null; the cursor is reset on both branches.
 */
namespace MibeTo.Application
{
	using System.Windows.Forms;

	/// <summary>
	/// Affiche le centre de mise à jour.
	/// </summary>
	public class ShowUpdateCenterCommand : AbstractCommand 
	{
		internal ShowUpdateCenterCommand(IApplication application) : base (application) {}

		public override void Execute() 
		{
			Application.SetCursor(true);
			// Unlike the trackers and templates commands, this runs with no active-cellar check.
			IWindow window = Application.GetWindow(WindowType.UpdateCenter, new object[0]);

			if(window != null)
			{
				window.Show();
			}
			else
			{
				Application.WriteDebug("ShowUpdateCenterCommand : Pointeur Window == null");
			}
			Application.SetCursor(false);
		}
	}
}
