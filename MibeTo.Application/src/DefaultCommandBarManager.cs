/*
 * Builds the main form's default command bar with a Help and a Demo button and turns their clicks
 * into the RequestHelp and RequestDemo events. The constructor only creates the CommandBarManager
 * over the parent control; the bar and buttons exist only after Perform, so SetValues must not be
 * called before it.
 */
using System;
using MibeTo.Controls;
using MibeTo.Controls.Interface;
using MibeTo.Controls.Helper;


namespace MibeTo.Application
{
    /// <summary>
    /// Default CommandBarManager for the main form.
    /// </summary>
    public class DefaultCommandBarManager
    {
        private CommandBarManager m_commandBar;
        private IApplication m_application;
        private CommandBar m_fileCommandBar;
        private ICommandBarItem m_dHelp, m_dDemo;
        
        public event EventHandler RequestHelp;
        public event EventHandler RequestDemo;

        internal DefaultCommandBarManager(IApplication application, System.Windows.Forms.Control parent)
        {
            m_commandBar = new CommandBarManager(parent);
            m_application = application;
        }

        internal void Perform()
        {
            // The bar and its items are added between IsInit true and IsInit false, followed by
            // one PerformLayout call once everything is in place.
            m_commandBar.IsInit = true;
            m_fileCommandBar = new CommandBar("DEFAULT");
            m_commandBar.AddCommandBar(m_fileCommandBar);

            m_dHelp = new ButtonBarItem("HELP");
            ((ButtonBarItem) m_dHelp).Click += new EventHandler(helpCenter_Click);
            ((ButtonBarItem) m_dHelp).Image = RessourceHelper.GetImage("MibeTo.Application.Resources.help.gif");
            m_dHelp.ToolTipText = m_application.GetResourceString("CBAR_HELP");
            m_fileCommandBar.AddItem(m_dHelp);

            m_dDemo = new ButtonBarItem("DEMO");
            ((ButtonBarItem) m_dDemo).Click += new EventHandler(demo_Click);
            ((ButtonBarItem) m_dDemo).Image = RessourceHelper.GetImage("MibeTo.Application.Resources.demo.gif");
            m_fileCommandBar.AddItem(m_dDemo);
            // Demo starts disabled and stays so until SetValues enables it; Help starts enabled.
            m_dDemo.Enabled = false;
            m_commandBar.IsInit = false;
            m_commandBar.PerformLayout();
        }

        /// <summary>
        /// Uses the buttons created in Perform; before Perform both fields are null and this
        /// throws.
        /// </summary>
        internal void SetValues(bool allowHelp, bool allowDemo)
        {
            m_dDemo.Enabled = allowDemo;
            m_dHelp.Enabled = allowHelp;
        }

        private void FireRequestHelp()
        {
            if (RequestHelp != null) RequestHelp(this,EventArgs.Empty);
        }

        private void FireRequestDemo()
        {
            if (RequestDemo != null) RequestDemo(this,EventArgs.Empty);
        }

        /// <summary>
        /// Click handlers only forward to the public events, so listeners see this manager as the
        /// sender, not the button.
        /// </summary>
        private void helpCenter_Click(object sender, EventArgs e)
        {
            FireRequestHelp();
        }

        private void demo_Click(object sender, EventArgs e)
        {
            FireRequestDemo();
        }

        /// <summary>
        /// Exposes the underlying manager so other code can add its own bars next to the default
        /// one.
        /// </summary>
        public CommandBarManager CommandBarManager
        {
            get { return m_commandBar; }
        }
    }
}
