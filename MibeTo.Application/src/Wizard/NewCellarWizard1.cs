/*
 * Builds the first, introductory page of the new-cellar wizard. It shows a fill-docked panel
 * holding one label whose text comes from the application's resource strings, and it sets the
 * wizard buttons so the user can only move forward or cancel.
 */
using System.Windows.Forms;

namespace MibeTo.Application.Wizard
{
    /// <summary>
    /// Welcome panel of the wizard
    /// </summary>
    class NewCellarWizard1 : BaseWizard
    {
        private IWizardeable m_parent;

        public NewCellarWizard1(IWizardeable parent)
        {
            m_parent = parent;
            // Previous is visible but disabled and Finish is disabled, so from this page the user
            // can only press Next or Cancel.
            SetCancelButtonEnabled(true);
            SetCancelButtonVisible(true);
            SetNextButtonEnabled(true);
            SetNextButtonVisible(true);
            SetFinishButtonEnabled(false);
            SetFinishButtonVisible(true);
            SetPreviousButtonEnabled(false);
            SetPreviousButtonVisible(true);
            IsInit = false;
        }

        #region Overrides
        /// <summary>
        /// Name of the window
        /// </summary>
        public override string Name
        {
            get
            {
                // The shared "WZD_NEW_STEP" resource is formatted with the step number. Each
                // page's title differs only in the number passed, here "1".
                return Utility.Format(m_parent.Application.GetResourceString("WZD_NEW_STEP"), "1");
            }
        }

        /// <summary>
        /// Actual control
        /// </summary>
        /// <returns></returns>
        public override Control GetControl()
        {
            // A new panel and label are built on every call, so nothing is kept between calls.
            Panel panel = new Panel();
            panel.Dock = DockStyle.Fill;

            Label label = new Label();
            label.Location = new System.Drawing.Point(8, 8);
            label.Size = new System.Drawing.Size(400, 96);
            label.Text = m_parent.Application.GetResourceString("WZD_NEW_STEP1");
            panel.Controls.Add(label);
            return panel;
        }
        #endregion
    }
}
