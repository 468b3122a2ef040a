/*
 * Keeps the chosen wine preview consistent across the WinePreviews menu, the rack and map windows,
 * and the saved settings. At internal start-up it adds one menu item per preview in the manager
 * and restores the saved choice, or disables the menu when there are none. Each Change from the
 * manager re-checks the menu items and pushes the selection to every open rack and map window.
 * Each new rack or map window receives the current selection. On uninitialize the selected
 * preview's type name is written to the WinePreview settings section.
 */
using System;
using System.Windows.Forms;

namespace MibeTo.Application
{
    /// <summary>
    /// Gestion des aperçus de bouteilles.
    /// </summary>
    public class RKWinePreviews : DefaultRootKit
    {
        /// <summary>
        /// Constructeur.
        /// </summary>
        internal RKWinePreviews()
        { }

        /// <summary>
        /// Initialisation.
        /// </summary>
        /// <param name="application">
        /// L'instance de l'application.
        /// </param>
        public override void OnInitialize(IApplication application)
        {
            // Initialisation de base
            base.OnInitialize(application);

            // Abonnement à l'initialisation après la charche de la cave
            ((OCApplication)this.Application).InternalStartUp += new EventHandler(RKWinePreviews_InternalStartUp);
            ((OCApplication)this.Application).WinePreviewManager.Change += new EventHandler(WinePreviewManager_Change);

            // The change handler only reaches windows that already exist, so this subscription
            // covers rack and map windows opened later.
            this.Application.NewWindow += new WindowEventHandler(Application_NewWindow);
        }
        /// <summary>
        /// Libération des ressources.
        /// </summary>
        public override void OnUnInitialize()
        {
            // On libere
            base.OnUnInitialize();

            // On sauvegarde le preview actif
            this.SaveActivePreview();

            // Suppression de l'abonnement
            ((OCApplication)this.Application).InternalStartUp -= new EventHandler(RKWinePreviews_InternalStartUp);
        }

        /// <summary>
        /// Runs at internal start-up; menu items are appended in manager order, one per preview,
        /// and Restore is only reached when at least one preview exists.
        /// </summary>
        private void RKWinePreviews_InternalStartUp(object sender, EventArgs e)
        {
            // Ajout des menus
            WinePreviewManager manager = ((OCApplication)this.Application).WinePreviewManager;
            if (manager.Count > 0)
            {
                for (int i = 0; i < manager.Count; i++)
                {
                    // Each item keeps its preview object, which menu_Click reads back to set the
                    // selection.
                    MenuItem item = new MibeTo.Application.Component.WinePreviewMenuItem(manager[i]);
                    ((OCApplication)this.Application).MainMenuManager.WinePreviews.MenuItems.Add(item);
                    item.Click += new EventHandler(menu_Click);
                }

                // On restore
                this.Restore();
            }
            else
            {
                ((OCApplication)this.Application).MainMenuManager.WinePreviews.Enabled = false;
            }
        }
        /// <summary>
        /// The saved value is a full type name, so a preview is matched by its runtime type. With
        /// previews A and B, a saved name equal to B's type selects B, while an unknown name or the
        /// NULL marker selects A. Nothing is selected when the manager is empty.
        /// </summary>
        private void Restore()
        {
            Section section = this.Application.AppSettings.CreateOrOpen("WinePreview");
            string preview = section.Get("Active", "NULL");
            if (preview != "NULL")
            {
                WinePreviewManager manager = ((OCApplication)this.Application).WinePreviewManager;
                if (manager.Count > 0)
                {
                    bool found = false;
                    for (int i = 0; i < manager.Count; i++)
                    {
                        if (manager[i].GetType().ToString() == preview)
                        {
                            manager.Selected = manager[i];
                            found = true;
                            break;
                        }
                    }

                    // Fallback for a saved type name that matches none of the loaded previews.
                    if (!found && manager.Count > 0)
                    {
                        manager.Selected = manager[0];
                    }
                }
            }
            else
            {
                WinePreviewManager manager = ((OCApplication)this.Application).WinePreviewManager;
                if (manager.Count > 0)
                {
                    manager.Selected = manager[0];
                }
            }
        }
        /// <summary>
        /// Writes the NULL marker when there are no previews or none is selected, the same value
        /// Restore treats as no saved choice.
        /// </summary>
        private void SaveActivePreview()
        {
            Section section = this.Application.AppSettings.CreateOrOpen("WinePreview");
            WinePreviewManager manager = ((OCApplication)this.Application).WinePreviewManager;
            if (manager.Count > 0)
            {
                IWinePreview preview = manager.Selected;
                if (preview != null)
                {
                    section.Set("Active", preview.GetType().ToString());
                }
                else
                {
                    section.Set("Active", "NULL");
                }
            }
            else
            {
                section.Set("Active", "NULL");
            }
        }

        /// <summary>
        /// The cast relies on the sender being one of the WinePreviewMenuItem objects added at
        /// start-up.
        /// </summary>
        private void menu_Click(object sender, EventArgs e)
        {
            ((OCApplication)this.Application).WinePreviewManager.Selected = ((MibeTo.Application.Component.WinePreviewMenuItem)sender).WinePreview;
        }

        /// <summary>
        /// Every item in the WinePreviews menu must be a WinePreviewMenuItem or the cast throws.
        /// Matching is by reference, so only items wrapping the selected object end up checked, and
        /// with a null selection every item is unchecked. Checked is assigned only when it differs.
        /// </summary>
        private void CheckMenuItems()
        {
            // Pour chaque élément du menu
            MenuItem menu = ((OCApplication)this.Application).MainMenuManager.WinePreviews;

			IWinePreview actif = ((OCApplication)this.Application).WinePreviewManager.Selected;

            for (int i = 0; i < menu.MenuItems.Count; i++)
            {
                MibeTo.Application.Component.WinePreviewMenuItem item = (MibeTo.Application.Component.WinePreviewMenuItem)menu.MenuItems[i];
                if (item.WinePreview == actif)
                {
                    if (!item.Checked)
                    {
                        item.Checked = true;
                    }
                }
                else
                {
                    if (item.Checked)
                    {
                        item.Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// The selection, even when null, is passed to every rack window and then every map window;
        /// a null or empty collection is skipped.
        /// </summary>
        private void CheckWindows()
        {
            // Minimum d'une fenêtre
            WindowsCollection windows = this.Application.Windows.GetWindows(WindowType.Rack);
            IWinePreview winePreview = ((OCApplication)this.Application).WinePreviewManager.Selected;
            if (windows != null && windows.Count > 0)
            {
                for (int i = 0; i < windows.Count; i++)
                {
                    ((IRackWindow)windows[i]).SetWinePreview(winePreview);
                }
            }

            // Minimum d'une fenêtre
            windows = this.Application.Windows.GetWindows(WindowType.Map);
            if (windows != null && windows.Count > 0)
            {
                for (int i = 0; i < windows.Count; i++)
                {
                    ((IMapWindow)windows[i]).SetWinePreview(winePreview);
                }
            }
        }
        /// <summary>
        /// Menu checks are updated before the windows, both from the manager's current Selected
        /// value.
        /// </summary>
        private void WinePreviewManager_Change(object sender, EventArgs e)
        {
            this.CheckMenuItems();
            this.CheckWindows();
        }

        /// <summary>
        /// Windows of other types are ignored, and nothing is pushed to a rack or map window while
        /// the manager holds no previews.
        /// </summary>
        private void Application_NewWindow(object sender, WindowEventArgs e)
        {
            if (e.Window.Type == WindowType.Rack)
            {
                if (((OCApplication)this.Application).WinePreviewManager.Count > 0)
                {
                    ((IRackWindow)e.Window).SetWinePreview(((OCApplication)this.Application).WinePreviewManager.Selected);
                }
            }
            else
            {
                if (e.Window.Type == WindowType.Map)
                {
                    if (((OCApplication)this.Application).WinePreviewManager.Count > 0)
                    {
                        ((IMapWindow)e.Window).SetWinePreview(((OCApplication)this.Application).WinePreviewManager.Selected);
                    }
                }
            }
        }
    }
}
