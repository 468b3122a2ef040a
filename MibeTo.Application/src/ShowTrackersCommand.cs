namespace MibeTo.Application
{
	using System.Windows.Forms;

	/// <summary>
	/// Affiche les trackeurs.
	/// </summary>
	public class ShowTrackersCommand : AbstractCommand 
	{
		/// <summary>
		/// Constructeur.
		/// </summary>
		/// <param name="application">Référence sur l'application.</param>
		internal ShowTrackersCommand(IApplication application) : base (application) {}

		/// <summary>
		/// Surchage.
		/// <para>Execute la commande.
		/// </para>
		/// </summary>
		public override void Execute()
		{
			// Trackers need an mibeto; without one the user gets a warning and no busy cursor
			// is set.
			if(Application.ActiveCellar == null)
			{
				Application.ShowMessage(Application.GetResourceString("DEFAULT_MSG_CAPTION"), Application.GetResourceString("MSG_NULL_CELLAR"), MessageBoxIcon.Warning, MessageBoxButtons.OK);
				return;
			}

			// The busy cursor is cleared below on both paths, but an exception from GetWindow or
			// Show would leave it set.
			Application.SetCursor(true);
			IWindow window = Application.GetWindow(WindowType.Trackers, null);
			if(window != null)
			{
				window.Show();
			}
			else
			{
				Application.WriteDebug("ShowTrackersCommand : Pointeur TrackWindow == null");
			}
			Application.SetCursor(false);
		}
	}
}
