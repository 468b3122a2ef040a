namespace MibeTo.Application
{
	using System.Windows.Forms;

	/// <summary>
	/// Affiche la liste des vins.
	/// </summary>
	public class ShowWinesListCommand : AbstractCommand 
	{
		/// <summary>
		/// Constructeur.
		/// </summary>
		/// <param name="application">Référence sur l'application.</param>
		internal ShowWinesListCommand(IApplication application) : base (application) {}

		/// <summary>
		/// Surchage.
		/// <para>Execute la commande.
		/// </para>
		/// </summary>
		public override void Execute()
		{
			// No cellar check here, so the wine list is requested even when none is open.
			Application.SetCursor(true);
			IWindow window = Application.GetWindow(WindowType.WineList, (object[])null);

			if(window != null)
			{
				window.Show();
			}
			else
			{
				// A missing window is only logged; the user sees nothing and the cursor is still
				// reset.
				Application.WriteDebug("ShowWinesListCommand : Pointeur window == null");
			}
			Application.SetCursor(false);
		}
	}
}
