using System;
using System.Windows.Forms;

using MibeTo.Application.Layer;
using MibeTo.Controls;

namespace MibeTo.Application
{
	public class HelpWindow : DefaultWindow, IHelpWindow
	{
		internal HelpWindow(IApplication application) : base(application, false)
		{
            // The form is built once, here, so Caption, Show and Navigate can use m_form without a
            // null check.
            this.EnsureFormCreated();
        }

        HelpCenterPage m_form = null;
		
		void EnsureFormCreated()
        {
            if (m_form == null)
            {
                // Création de la page
                m_form = new HelpCenterPage(this.Application);

                // Recherche de l'application Hôte
                m_form.MdiParent = ((OCApplication)this.Application).Parent;

                // Abonnements aux événements
                m_form.Load += new EventHandler(m_form_Load);
                // Closed and Activated on the page are passed on to the base class, so listeners
                // on this window follow the form's lifecycle.
                m_form.Closed += new EventHandler(m_form_Closed);
                m_form.Activated += new EventHandler(m_form_Activated);
            }
        }

        #region IWindow implementation
        //-----------------------------------------------------------------
        //                          IWindow Members

        /// <summary>
        /// Get the enum type of the window
        /// </summary>
        public override MibeTo.Application.WindowType Type
        {
            get { return WindowType.HelpCenter; }
        }

        /// <summary>
        /// Get or Set the caption of the window
        /// </summary>
        public override string Caption
        {
            // The caption always comes from the page's Text. Assigning Caption has no effect.
            get     { return m_form.Text;   }
            set     {}
        }

        /// <summary>
        /// Open a non modal dialog to show the window
        /// </summary>
        public override void Show()
        {
            base.Show();

            m_form.Show();
            // Focus is requested only when the page does not already have it.
            if (! m_form.Focused)
                m_form.Focus();
        }

        /// <summary>
        /// Close the window
        /// </summary>
        public override void Close()
        {
            base.Close();

            if (m_form != null)
            {
                m_form.Close();
                // m_form is not reset after Dispose.
                m_form.Dispose();
            }
        }

        #endregion

        #region IHelpWindow implementation
        //-----------------------------------------------------------------
        //                          IHelpWindow Members

		/// <summary>
		/// Permet de localiser un fichier HTML et de le charger
		/// dans le contrôle WebBrowser interne
		/// </summary>
		public void Navigate(string filePath)
		{
			m_form.Navigate(filePath);
		}
		#endregion


		#region form events

        private void m_form_Load(object sender, EventArgs e)
        {
            // Relays the page's Load to listeners of this window.
            base.FireLoad();
        }

        private void m_form_Closed(object sender, EventArgs e)
        {
            base.Fire_Close();
        }

        private void m_form_Activated(object sender, EventArgs e)
        {
            base.FireActivate();
        }
		#endregion
	}
}
