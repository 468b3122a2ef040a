namespace MibeTo.Application
{
	using System.Windows.Forms;

	/// <summary>
	/// Affiche la fenêtre de gestion des modèles.
	/// </summary>
	public class WineTemplateCommand : AbstractCommand 
	{
		/// <summary>
		/// Constructeur.
		/// </summary>
		/// <param name="application">Référence sur l'application.</param>
		internal WineTemplateCommand(IApplication application) : base (application) {}

		/// <summary>
		/// Surchage.
		/// <para>Execute la commande.
		/// </para>
		/// </summary>
		public override void Execute()
		{
			// Templates need an mibeto, so the check runs before the cursor changes and the
			// early return leaves nothing to restore.
			if(Application.ActiveCellar == null)
			{
				Application.ShowMessage(Application.GetResourceString("DEFAULT_MSG_CAPTION"), Application.GetResourceString("MSG_NULL_CELLAR"), MessageBoxIcon.Warning, MessageBoxButtons.OK);
				return;
			}

			// Cursor is reset after both branches; an exception thrown between these calls would
			// skip the reset.
			Application.SetCursor(true);
			IWindow window = Application.GetWindow(WindowType.WineTemplate, null);
			if(window != null)
			{
				window.Show();
			}
			else
			{
				Application.WriteDebug("WineTemplateCommand : Pointeur TemplateWindow == null");
			}
			Application.SetCursor(false);
		}
	}
}
