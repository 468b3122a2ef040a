using System;
using System.Windows.Forms;


using Microsoft.Win32;

using MibeTo.Food;

using MibeTo.Controls;
using MibeTo.Application.Layer;
using MibeTo.Application.Wizard;

namespace MibeTo.Application
{
    /// <summary>
	/// Gestion du rootKit des option de MibeTo.
	/// </summary>
	public class ConfigurationWindow : DefaultWindow, IDialogWindow, IWindow
	{
		/// <summary>
		/// Constructeur.
        /// </summary>
        /// <param name="application">
        /// L'instance de l'application.
        /// </param>
		internal ConfigurationWindow(IApplication application) : base(application, false)
		{ }


		/// <summary>
		/// Affiche l'assistant de gestion des options de MibeTo.
		/// </summary>
		public DialogResult ShowDialog()
		{
			// The dialog result from the wizard is ignored, so callers always get None. The
			// finally block clears the modal flag even when an error occurs.
			this.Application.DisplayingModalDialog = true;

			// On collecte l'assistant
            IWizardeable handle = new ConfigMibeToWizard(this.Application);

			// On crée la page
			WizardForm page = new WizardForm(this.Application);
			page.Wizard = handle;

			// On affiche la fenêtre
			try
			{
				page.ShowDialog( (IWin32Window)((OCApplication)this.Application).Parent );

				// Retour
				return DialogResult.None;
			}
			catch(Exception e)
			{
				// Traitement des erreurs
				this.Application.ShowMessage(this.Application.GetResourceString("DEFAULT_MSG_CAPTION"),
					this.Application.GetResourceString("MSG_ERROR"),
					MessageBoxIcon.Error,
					MessageBoxButtons.OK);

				// The error is reported to the user and written to the debug log, then not
				// rethrown.
				this.Application.WriteDebug("ConfigurationWindow : Erreur -> " + e.ToString());
			}
			finally
			{
				page = null;
				handle = null;
				this.Application.DisplayingModalDialog = false;
			}

			return DialogResult.None;
		}

        public override WindowType Type
        {
            get
            {
                return WindowType.Configuration;
            }
        }
    }
}
