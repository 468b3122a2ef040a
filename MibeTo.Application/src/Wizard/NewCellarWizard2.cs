/*
 * Second wizard page, where the user chooses the cellar file, its name, its description and
 * whether to start from a template. It does this through one NewCellarWizardControl and copies the
 * choices into the parent's shared Params under the keys FILE, NAME, TYPE and DESCRIPTION, which
 * the final page reads. Next starts disabled and is enabled once a non-empty path is selected.
 * When the "Env"/"EnableUSB" setting is "1", Next is enabled at once and Params are seeded with a
 * generated default file. OnAfterLoad checks once whether the template file exists and turns off
 * the template option when it does not.
 */
using System;
using System.Windows.Forms;

namespace MibeTo.Application.Wizard
{
    /// <summary>
    /// Selection of cellar step
    /// </summary>
    class NewCellarWizard2 : BaseWizard
    {
        #region Constants
        private const string BASE_NAME = "MaCave";
        private const string BASE_EXT = ".oc";
        #endregion

        #region Properties
        private IWizardeable m_parent;

        /// <summary>
        /// The single control instance the page wraps; it is reused so the user's entries survive
        /// moving back and forth between pages.
        /// </summary>
        private NewCellarWizardControl m_wzdCtl = null;

        /// <summary>
        /// Makes the template check in OnAfterLoad run only the first time for this page instance.
        /// </summary>
        private bool m_isLoaded = false;
        #endregion

        #region Constructor
        public NewCellarWizard2(IWizardeable parent)
        {
            m_parent = parent;
            m_wzdCtl = new NewCellarWizardControl(parent.Application);
            SetCancelButtonEnabled(true);
            SetCancelButtonVisible(true);
            SetNextButtonEnabled(false);
            SetNextButtonVisible(true);
            SetFinishButtonEnabled(false);
            SetFinishButtonVisible(true);
            SetPreviousButtonEnabled(true);
            SetPreviousButtonVisible(true);
            IsInit = false;

            // Only an exact "1" enables this path. The default file name is relative, so it
            // resolves against the current working directory.
            if (parent.Application.AppSettings["Env"]["EnableUSB"] == "1")
            {
                SetNextButtonEnabled(true);
                // Get the file name
                m_wzdCtl.FilePath = GetFileName();

                // Memorize the params
                m_parent.Params.Add("NAME", "Ma cave");
                m_parent.Params.Add("FILE", GetFileName());
                m_parent.Params.Add("TYPE", m_wzdCtl.CreateFromTemplate);
                m_parent.Params.Add("DESCRIPTION", m_wzdCtl.CellarDescription);
            }

            // The handler is attached after seeding, and from then on it keeps Params in step with
            // the control.
            m_wzdCtl.FileSelect += new EventHandler(m_wzdCtl_FileSelect);
        }

        /// <summary>
        /// Get a unique filename value
        /// </summary>
        /// <returns></returns>
        private string GetFileName()
        {
            // Probes names until one is free. For example, if MaCave.oc and MaCave_2.oc exist, the
            // loop tries MaCave_2.oc and then returns MaCave_3.oc. A "_1" suffix is never
            // produced.
            string sFile = BASE_NAME + BASE_EXT;
            int i = 2;
            while (System.IO.File.Exists(sFile))
            {
                sFile = BASE_NAME + "_" + i.ToString() + BASE_EXT;
                i++;
            }
            return sFile;
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Name of the window
        /// </summary>
        public override string Name
        {
            get
            {
                return Utility.Format(m_parent.Application.GetResourceString("WZD_NEW_STEP"), "2");
            }
        }

        /// <summary>
        /// Actual control
        /// </summary>
        /// <returns></returns>
        public override Control GetControl()
        {
            Panel panel = new Panel();
            panel.Dock = DockStyle.Fill;
            // A fresh panel wraps the same control on each call, so the control's state is not
            // rebuilt.
            m_wzdCtl.Dock = DockStyle.Fill;
            panel.Controls.Add(m_wzdCtl);
            return panel;
        }

        /// <summary>
        /// When a file has been selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_wzdCtl_FileSelect(object sender, EventArgs e)
        {
            // Each key is updated if present or added if not, so the handler works whether or not
            // the constructor seeded Params.
            if (m_parent.Params.ContainsKey("FILE"))
                m_parent.Params["FILE"] = m_wzdCtl.FilePath;
            else
                m_parent.Params.Add("FILE", m_wzdCtl.FilePath);

            if (m_parent.Params.ContainsKey("FILE"))
                m_parent.Params["TYPE"] = m_wzdCtl.CreateFromTemplate;
            else
                m_parent.Params.Add("TYPE", m_wzdCtl.CreateFromTemplate);

            if (m_parent.Params.ContainsKey("NAME"))
                m_parent.Params["NAME"] = m_wzdCtl.CellarName;
            else
                m_parent.Params.Add("NAME", m_wzdCtl.CellarName);

            if (m_parent.Params.ContainsKey("DESCRIPTION"))
                m_parent.Params["DESCRIPTION"] = m_wzdCtl.CellarDescription;
            else
                m_parent.Params.Add("DESCRIPTION", m_wzdCtl.CellarDescription);

            // Next is enabled only when the selected path is not empty.
            if (m_wzdCtl.FilePath != string.Empty)
                SetNextButtonEnabled(true);
            else
                SetNextButtonEnabled(false);
        }

        /// <summary>
        /// When the wizard is load
        /// </summary>
        public override void OnWizardLoad()
        {
            base.OnWizardLoad();
        }

        /// <summary>
        /// On parent wizard is afterloaded
        /// </summary>
        public override void OnAfterLoad()
        {
            base.OnAfterLoad();
            // The flag is set first, so showing the page again skips the file check.
            if (!m_isLoaded)
            {
                m_isLoaded = true;
                // Application.Path is joined to "Template.oc" with no separator, so the path has
                // to end with one for the check to find the file.
                if (!System.IO.File.Exists(m_parent.Application.Path + "Template.oc"))
                {
                    // After the option is disabled, TYPE is read back from the control so Params
                    // matches what the control now reports.
                    m_wzdCtl.DisableFromTemplate();
                    if (m_parent.Params.ContainsKey("TYPE"))
                        m_parent.Params["TYPE"] = m_wzdCtl.CreateFromTemplate;
                    else
                        m_parent.Params.Add("TYPE", m_wzdCtl.CreateFromTemplate);
                }
            }
        }

        private void SetValues()
        {
            if (m_parent.Params.ContainsKey("FILE"))
            {
                m_wzdCtl.FilePath = m_parent.Params["FILE"].ToString();
                m_wzdCtl.CellarName = m_parent.Params["NAME"].ToString();
                m_wzdCtl.CellarDescription = m_parent.Params["DESCRIPTION"].ToString();
                m_wzdCtl.CreateFromTemplate = Convert.ToBoolean(m_parent.Params["TYPE"]);

                if (m_wzdCtl.FilePath != string.Empty)
                    SetNextButtonEnabled(true);
                else
                    SetNextButtonEnabled(false);
            }
        }
        #endregion
    }
}
