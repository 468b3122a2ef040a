namespace MibeTo.Application
{
	using System.Windows.Forms;
	using MibeTo.Framework.Core;

	/// <summary>
	/// Crée un vin dans la cave ouverte et l'affiche dans la fenêtre du vin.
	/// </summary>
	public class NewWineCommand : AbstractCommand
	{
		/// <summary>
		/// Constructeur.
		/// </summary>
		/// <param name="application">Référence sur l'application.</param>
		internal NewWineCommand(IApplication application) : base(application) {}

		/// <summary>
		/// Execute la commande.
		/// </summary>
		public override void Execute()
		{
			if (Application.ActiveCellar == null)
			{
				Application.ShowMessage(Application.GetResourceString("DEFAULT_MSG_CAPTION"),
					Application.GetResourceString("MSG_NULL_CELLAR"), MessageBoxIcon.Information);
				return;
			}

			Wine wine = (Wine)Application.ActiveCellar.CreateItem(ObjectType.Wine);
			wine.Notation = Utility.GetWineNotation(Application);

			IWindow window = Application.GetWindow(WindowType.Wine, new object[] {wine});
			if (window != null)
			{
				window.Show();
			}
		}
	}
}
