using System;
using System.Windows.Forms;

using MibeTo.Controls;
using MibeTo.Controls.Helper;

using MibeTo.Framework;
using MibeTo.Framework.Core;

using MibeTo.Application.UI.Components;


namespace MibeTo.Application
{
    /// <summary>
    /// Summary description for Search.
    /// </summary>
    public class Search : DefaultExplorer, IWineFinder
    {
        private SearchExplorer m_searchControl = new SearchExplorer();
        public Search(IApplication application) :
            base(application.GetResourceString("EXP_SEARCH"))
        {
            SetApplication(application);
            m_searchControl.Dock = DockStyle.Fill;
            SetValues("Volet de recherche", "Jean Martin", "Volet de recherche MibeTo!");
            base.SetControl(m_searchControl);
            // The control stays disabled until a cellar is opened. MibeTo enables it, and
            // CloseCellar clears it and disables it again.
            m_searchControl.Enabled = false;
            m_searchControl.SetApplication(application);
            CreateEvents();
        }

        /// <summary>
        /// Both handlers are subscribed once, in the constructor, and nothing here removes them.
        /// </summary>
        private void CreateEvents()
        {
            Application.MibeTo += new EventHandler(Application_MibeTo);
            Application.CloseCellar += new EventHandler(Application_CloseCellar);
        }

        void Application_MibeTo(object sender, EventArgs e)
        {            
            m_searchControl.Enabled = true;
        }

        void Application_CloseCellar(object sender, EventArgs e)
        {
            m_searchControl.Clear();
            m_searchControl.Enabled = false;
        }

        /// <summary>
        /// Requests that arrive while no cellar is open are dropped silently, because the control
        /// is enabled only between MibeTo and CloseCellar.
        /// </summary>
        void IWineFinder.Search(string search)
        {
            if (m_searchControl.Enabled)
                m_searchControl.SetSearch(search);
        }

        

      
    }
}
