using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace MibeTo.Application
{
	/// <summary>
	/// Exécute au démarrage les scripts système (le script par défaut), que le menu des scripts
	/// n'affiche pas.
	/// </summary>
	public class RKRunDefaultScript : DefaultRootKit
	{
		internal RKRunDefaultScript()
		{
		}

		public override void OnInitialize(IApplication application)
		{
			base.OnInitialize(application);
			// The scripts are listed after the root kits start, so they run once start-up is over.
			this.Application.ApplicationStartUp += new EventHandler(Application_ApplicationStartUp);
		}

		public override void OnUnInitialize()
		{
			base.OnUnInitialize();
			this.Application.ApplicationStartUp -= new EventHandler(Application_ApplicationStartUp);
		}

		private void Application_ApplicationStartUp(object sender, EventArgs e)
		{
			ScriptCollection scripts = ((OCApplication)this.Application).Scripts.Scripts;
			for (int i = 0; i < scripts.Count; i++)
			{
				if (scripts[i].IsSystemFile)
					Run(scripts[i].FileName);
			}
		}

		/// <summary>
		/// Compiles and runs one script without the editor; a failure is reported like the
		/// editor does, and does not stop the start-up.
		/// </summary>
		private void Run(string fileName)
		{
			string text = File.ReadAllText(fileName, Encoding.UTF8);
			using (ScriptHost host = new ScriptHost(this.Application, text, this.Application.Path + @"Cache\"))
			{
				string state = null;
				if (!host.Compil())
					state = this.Application.GetResourceString("SCRIPT_ERROR_COMPIL");
				else if (!host.Run())
					state = this.Application.GetResourceString("SCRIPT_EXEC_ERROR");

				if (state != null)
				{
					this.Application.WriteDebug("RKRunDefaultScript : " + fileName + " : " + host.Errors);
					this.Application.ShowMessage("MibeTo", Path.GetFileName(fileName) + " : " + state + Environment.NewLine + host.Errors,
						MessageBoxIcon.Warning, MessageBoxButtons.OK);
				}
			}
		}
	}
}
