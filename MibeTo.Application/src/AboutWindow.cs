using System;
using System.Windows.Forms;


using Microsoft.Win32;

using MibeTo.Food;

using MibeTo.Controls;
using MibeTo.Application.Layer;

namespace MibeTo.Application
{
	/// <summary>
	/// Gestion du rootKit des pages A propos de...
	/// </summary>
	public class AboutWindow : DefaultWindow, IDialogWindow
	{
		/// <summary>
		/// Formulaire.
		/// </summary>
		private AboutPage m_form = null;

		/// <summary>
		/// Constructeur.
		/// </summary>
        /// <param name="application">
        /// L'instance de l'application.
        /// </param>
		internal AboutWindow(IApplication application) : base(application, false)
		{
			// On crée le formulaire
			m_form = new AboutPage(application);
		}

		/// <summary>
		/// DisplayingModalDialog stays true only while the page is shown. It is not reset if
		/// ShowDialog throws.
		/// </summary>
		public DialogResult ShowDialog()
		{
            this.Application.DisplayingModalDialog = true;

			// On afiche la page
			DialogResult res = m_form.ShowDialog((IWin32Window)((OCApplication)this.Application).Parent);

            this.Application.DisplayingModalDialog = false;

            // Retour
            return res;
		}

        public override WindowType Type
        {
            get
            {
                return WindowType.About;
            }
        }
	}
}
