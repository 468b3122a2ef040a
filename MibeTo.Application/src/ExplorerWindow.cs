using System;
using System.Windows.Forms;

using MibeTo.Food;
using MibeTo.Controls;

namespace MibeTo.Application
{
	/// <summary>
	/// Gestion du rootKit du panneau horizontal.
	/// </summary>
	public class ExplorerWindow : DefaultWindow, IExplorerWindow
	{
		#region Méthodes et propriétés de la classe mère

		/// <summary>
		/// Constructeur.
		/// </summary>
        /// <param name="application">
        /// L'instance de l'application.
        /// </param>
		internal ExplorerWindow(IApplication application) : base(application, false)
		{ }
        /// <summary>
        /// This window has no form of its own. Show and Close only toggle the application's
        /// explorer pane.
        /// </summary>
        public override WindowType Type
        {
            get
            {
                return WindowType.ExplorerPane;
            }
        }
        /// <summary>
		/// Obtient ou modifie le titre de la fenêtre.
		/// </summary>
		public override string Caption
		{
			get
			{
				return "ExplorerWindow";
			}
			set
			{ }
		}
		/// <summary>
		/// Affiche la fenêtre.
		/// </summary>
		public override void Show()
		{
			if (!this.Application.DisplayExplorerPane)
				this.Application.DisplayExplorerPane = true;
		}
		/// <summary>
		/// Ferme la fenêtre.
		/// </summary>
		public override void Close()
		{
			if (this.Application.DisplayExplorerPane)
				this.Application.DisplayExplorerPane = false;
        }

        #endregion

        /// <summary>
        /// The active explorer has to be switched first, because the cast after it takes whichever
        /// explorer is now active.
        /// </summary>
        public void SearchFood(string search)
        {
            this.Application.ActiveExplorer = ExplorerType.Food;
            ((IFoodFinder)((OCApplication)this.Application).Explorers.ActiveExplorer).Search(search);
        }
        public void SearchWine(string search)
        {
            this.Application.ActiveExplorer = ExplorerType.Search;
            ((IWineFinder)((OCApplication)this.Application).Explorers.ActiveExplorer).Search(search);
        }
	}
}
