/*
 * Final wizard page, which creates and opens the cellar as soon as it loads. It reads the values
 * the previous page put into the shared Params, builds the file either by copying the template or
 * through the application's Create call, opens it, and then runs the NewWine and NewRackWindow
 * macros. Only Finish is enabled, so the page's only way out is to close the wizard.
 */
using System;
using System.Windows.Forms;

namespace MibeTo.Application.Wizard
{
    /// <summary>
    /// Last step of the wizard. It creates the cellar
    /// </summary>
    class NewCellarWizard3 : BaseWizard
    {
        #region Properties
        private IWizardeable m_parent;

        /// <summary>
        /// The same label is returned by every GetControl call and gets its text in OnWizardLoad.
        /// </summary>
        private Label m_label = new Label();
        private Label m_newWine = new Label();
        #endregion

        #region Constructor
        public NewCellarWizard3(IWizardeable parent)
        {
            m_parent = parent;
            SetCancelButtonEnabled(false);
            SetCancelButtonVisible(true);
            SetNextButtonEnabled(false);
            SetNextButtonVisible(true);
            SetFinishButtonEnabled(true);
            SetFinishButtonVisible(true);
            SetPreviousButtonEnabled(false);
            SetPreviousButtonVisible(true);
            
            m_label.Dock = DockStyle.Fill;

            IsInit = false;
        }
        #endregion

        #region Overrides
        /// <summary>
        /// When the wizard is closed
        /// </summary>
        public override void OnWizardClose()
        {
            base.OnWizardClose();
        }

        /// <summary>
        /// On wizard has been loaded
        /// </summary>
        public override void OnWizardLoad()
        {
            // Creation runs before the label text is set and before the base load handler. If
            // creation throws, neither of those steps is reached.
            CreateCellar();
            m_label.Text = m_parent.Application.GetResourceString("WZD_NEW_STEP3");
            base.OnWizardLoad();
        }

        /// <summary>
        /// Name of the window
        /// </summary>
        public override string Name
        {
            get
            {
                return Utility.Format(m_parent.Application.GetResourceString("WZD_NEW_STEP"), "3");
            }
        }

        /// <summary>
        /// Actual control
        /// </summary>
        /// <returns></returns>
        public override Control GetControl()
        {
            return m_label;
        }

        /// <summary>
        /// Create a cellar
        /// </summary>
        private void CreateCellar()
        {
            // All four keys must already be in Params. A missing or null entry makes these reads
            // fail before any file is touched.
            bool b_template = Convert.ToBoolean(m_parent.Params["TYPE"]);
            string s_file = m_parent.Params["FILE"].ToString();
            string s_name = m_parent.Params["NAME"].ToString();
            string s_description = m_parent.Params["DESCRIPTION"].ToString();

            // Any existing file at the target path is removed first. File.Copy without the
            // overwrite flag throws when the destination exists.
            if (System.IO.File.Exists(s_file))
                System.IO.File.Delete(s_file);

            // Open and create the file from the template
            if (b_template && System.IO.File.Exists(m_parent.Application.Path + "Template.oc"))
            {
                // Copy the file
                System.IO.File.Copy(m_parent.Application.Path + "Template.oc", s_file);
                // Open the new cellar
                m_parent.Application.Macros.GetMibeToCommand(s_file).Execute();
                // Define the settings
                m_parent.Application.ActiveCellar.SetInfos(s_name, s_description);
                // Only the template branch sets the info and generates a new ID on the opened
                // cellar. If TYPE is true but the template file is gone, the else branch runs
                // instead.
                m_parent.Application.ActiveCellar.GenerateNewID();
            }
            else
            {
                ((OCApplication)m_parent.Application).Application.Create(s_file, null, s_name, s_description);
                // Open it
                m_parent.Application.Macros.GetMibeToCommand(s_file).Execute();
            }

            // Both macros run after either branch and act on whichever cellar is active after the
            // open command.
            m_parent.Application.Macros.NewWine.Execute();
            m_parent.Application.Macros.NewRackWindow.Execute();
        }
        #endregion
    }
}
