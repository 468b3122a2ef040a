namespace MibeTo.Application
{
	using System.Windows.Forms;

	/// <summary>
	/// Affiche la fenêtre de bienvenue.
	/// </summary>
	public class WelcomeCommand : AbstractCommand 
	{
		/// <summary>
		/// Constructeur.
		/// </summary>
		/// <param name="application">Référence sur l'application.</param>
		internal WelcomeCommand(IApplication application) : base (application) {}

		/// <summary>
		/// Surchage.
		/// <para>Execute la commande.
		/// </para>
		/// </summary>
		public override void Execute()
		{
			// No busy cursor and no cellar check, since the welcome window is shown before any
			// cellar may be open.
			IWindow window = Application.GetWindow(WindowType.Welcome, (object[])null);

			if(window != null)
			{
				window.Show();
			}
			else
			{
				// Failure to get the window is silent for the user; only the debug log records it.
				Application.WriteDebug("WelcomeCommand : Pointeur WelcomeWindow == null");
			}
		}
	}
}
