using System;
using System.Windows.Forms;


using Microsoft.Win32;

using MibeTo.Food;
using MibeTo.Controls;
using MibeTo.Application.Layer;

namespace MibeTo.Application
{
	/// <summary>
	/// Gestion du rootKit du checklistbox.
	/// </summary>
	public class CheckedListBoxWindow : DefaultWindow, ICheckedListBoxWindow
	{
		/// <summary>
		/// Les items.
		/// </summary>
		private CheckedItemCollection items = new CheckedItemCollection();

        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="application">
        /// L'instance de l'application.
        /// </param>
		internal CheckedListBoxWindow(IApplication application) : base(application, false)
		{ }

		/// <summary>
		/// The same collection instance is handed to every page this window creates, so any changes
		/// the page makes stay in it after the dialog closes.
		/// </summary>
		public CheckedItemCollection Items
		{
			get
			{
				return this.items;
			}
		}

		/// <summary>
		/// Affiche la fenêtre.
		/// </summary>
		public DialogResult ShowDialog()
		{
			// Each call builds a new page and disposes it once the dialog returns.
			this.Application.DisplayingModalDialog = true;

			// On créé la fenêtre
			CheckedListBoxPage page = new CheckedListBoxPage(this.Application, this.items);

			// On affiche la fenêtre
			DialogResult res = page.ShowDialog( (IWin32Window)((OCApplication)this.Application).Parent );
			page.Dispose();
			page = null;
			this.Application.DisplayingModalDialog = false;

			return res;
		}

        /// <summary>
        /// Obtient le tye de la fenêtre.
        /// </summary>
        public override WindowType Type
        {
            get
            {
                return WindowType.CheckedListBox;
            }
        }
	}
}
