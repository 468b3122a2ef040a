namespace MibeTo.Application
{
	using System;
	using System.Diagnostics;
	using System.Reflection;
	using System.Windows.Forms;

	/// <summary>
	/// Redémarre le programme (après un changement de langue ou une mise à jour), en rouvrant la
	/// cave ouverte.
	/// </summary>
	public class RestartCommand : AbstractCommand
	{
		/// <summary>
		/// Constructeur.
		/// </summary>
		/// <param name="application">Référence sur l'application.</param>
		internal RestartCommand(IApplication application) : base(application) {}

		/// <summary>
		/// Execute la commande.
		/// </summary>
		public override void Execute()
		{
			if (Application.ShowMessage(Application.GetResourceString("DEFAULT_MSG_CAPTION"),
				Application.GetResourceString("MSG_RESTART"), MessageBoxIcon.Question, MessageBoxButtons.YesNo) != DialogResult.Yes)
			{
				return;
			}

			string arguments = string.Empty;
			if (Application.ActiveCellar != null)
			{
				arguments = "\"" + Application.ActiveCellar.FilePath + "\"";
			}

			// Sous Mono, le programme est lancé par le runtime qui l'exécute
			string program = Assembly.GetEntryAssembly().Location;
			if (Type.GetType("Mono.Runtime") != null)
			{
				arguments = "\"" + program + "\" " + arguments;
				program = Process.GetCurrentProcess().MainModule.FileName;
			}

			Application.Close();
			Application.Quit();
			Process.Start(program, arguments);
		}
	}
}
