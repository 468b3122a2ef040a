/*
 * Wraps the service-management page in a modal dialog. The constructor builds a first
 * LiveServicePage and fires the load notification. Each ShowDialog call then disposes that page
 * and builds a new one with a fresh command-bar manager. It fires activation, turns the page's
 * live events on only while the page is shown, and fires the close notification once the dialog
 * returns. DisplayingModalDialog is set only around the ShowDialog call itself.
 */
using System;
using System.Windows.Forms;

using MibeTo.Framework;

using MibeTo.Controls;
using MibeTo.Application.Layer;

namespace MibeTo.Application
{
    // **************************************************************************************************
    //
    //                                      GESTION DES SERVICES A JOUR
    //
    // **************************************************************************************************

    public class AddRemoveServiceWindow : DefaultWindow, ILiveAddRemoveServiceWindow, IDialogWindow
    {
        private LiveServicePage m_form;
        private DefaultCommandBarManager m_manager;

        internal AddRemoveServiceWindow(IApplication application)
            : base(application, true)
        {
            m_form = new LiveServicePage(this.Application);

            // On lance la gestion des evenements d'affichage et autres
            this.FireLoad();
        }

        /// <summary>
        /// Returns null, so the window object exposes no command bars; the dialog's own bars are
        /// managed by m_manager inside the page's panel.
        /// </summary>
        public override CommandBarManager CommandBars
        {
            get
            {
                return null;
            }
        }
        public override string Caption
        {
            get
            {
                return "Gestion des services";
            }
            set
            {
                base.Caption = value;
            }
        }

        public DialogResult ShowDialog()
        {
            // Recréation du formulaire
            this.DeleteFormInstance();
            // On signal l'activation de la fenêtre
            this.FireActivate();
            // Gestion de l'affichage
            m_form.SetLiveEvent(true);

            // On affiche la fenêtre
            this.Application.DisplayingModalDialog = true;
            // Blocks until the dialog closes; the parent cast requires the application object to
            // be an OCApplication.
            DialogResult res = m_form.ShowDialog((IWin32Window)((OCApplication)this.Application).Parent);
            this.Application.DisplayingModalDialog = false;

            // Gestion de l'affichage
            m_form.SetLiveEvent(false);

            // On ferme la fenêtre 
            this.Fire_Close();
            return res;
        }
        /// <summary>
        /// Disposing and recreating gives every display a new page. The command-bar manager must be
        /// rebuilt at the same time because it is bound to the panCommandBars panel of the page it
        /// was created with.
        /// </summary>
        private void DeleteFormInstance()
        {
            if (m_form != null)
            {
                m_form.Dispose();
                m_form = null;
            }

            this.m_form = new LiveServicePage(this.Application);

            // Gestion des commandbars
            m_manager = new DefaultCommandBarManager(this.Application, m_form.panCommandBars);
            m_manager.Perform();

            // Modification des éléments de bases
            m_manager.SetValues(false, false);
        }

        public override WindowType Type
        {
            get
            {
                return WindowType.LiveAddRemoveServices;
            }
        }
    }
}
