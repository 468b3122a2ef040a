namespace MibeTo.Application
{
	using System.Windows.Forms;

	/// <summary>
	/// Affiche les vins de la cave en table, à filtrer et trier.
	/// </summary>
	public class ShowTableCommand : AbstractCommand
	{
		/// <summary>
		/// Constructeur.
		/// </summary>
		/// <param name="application">Référence sur l'application.</param>
		internal ShowTableCommand(IApplication application) : base (application) {}

		/// <summary>
		/// Surchage.
		/// <para>Construit la table des vins ("Wines", dont la mise en page est GridWines.xml)
		/// et l'ouvre dans une fenêtre de table de sous-type "wines" : RKRefreshObject la recharge
		/// à chaque changement de vin, et la sélection d'une ligne ouvre son vin.
		/// </para>
		/// </summary>
		public override void Execute()
		{
			if(Application.ActiveCellar == null)
			{
				Application.ShowMessage(Application.GetResourceString("DEFAULT_MSG_CAPTION"), Application.GetResourceString("MSG_NULL_CELLAR"), MessageBoxIcon.Warning, MessageBoxButtons.OK);
				return;
			}

			Application.SetCursor(true);

			// Chaque fenêtre a sa propre table, avec ses filtres et ses tris.
			TableManager table = new TableManager(Application);
			GridHelper.CreateDefaultTable(table, "Wines");

			ITableWindow window = (ITableWindow)Application.GetWindow(WindowType.Table, table);
			if(window != null)
			{
				window.SubType = "wines";
				window.AutoOpen = true;
				window.Show();
			}
			else
			{
				Application.WriteDebug("ShowTableCommand : Pointeur TableWindow == null");
			}
			Application.SetCursor(false);
		}
	}
}
