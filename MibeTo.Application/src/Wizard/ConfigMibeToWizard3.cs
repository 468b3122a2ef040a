/*
 * Final configuration step. When it loads, it copies the values gathered in the parent's parameter
 * table into the application settings, then shows a closing message in a label that fills the
 * page. Only Finish is enabled here, so once the settings are written the user cannot go back or
 * cancel.
 */
using System;
using System.Windows.Forms;


namespace MibeTo.Application.Wizard
{
	class ConfigMibeToWizard3 : BaseWizard
	{
		private IWizardeable m_parent;
		private System.Windows.Forms.Label m_label = new Label();
		private System.Windows.Forms.Label m_newWine = new Label();

		public ConfigMibeToWizard3( IWizardeable parent )
		{
			m_parent = parent;

			SetCancelButtonEnabled( false );
			SetCancelButtonVisible( true );

			SetNextButtonEnabled( false );
			SetNextButtonVisible( true );

			SetFinishButtonEnabled( true );
			SetFinishButtonVisible( true );

			SetPreviousButtonEnabled( false );
			SetPreviousButtonVisible( true );		

			m_label.Dock = DockStyle.Fill;

			IsInit = false;
		}

		/// <summary>
		/// See <see cref="AbstractWizard.OnWizardClose"></see> for more informations.
		/// </summary>
		public override void OnWizardClose()
		{
			base.OnWizardClose ();
		}

        /// <summary>
        /// See <see cref="AbstractWizard.OnWizardLoad"></see> for more informations.
        /// </summary>
		public override void OnWizardLoad()
        {
			// Saving happens first, so the settings are written as soon as this step is shown,
			// before its message text is set and before the base load runs.
			SaveSettings();

			m_label.Text = m_parent.Application.GetResourceString("WZD_CFG_STEP3");

			base.OnWizardLoad ();
		}

		public override string Name
		{
            get
            {
                return Utility.Format(m_parent.Application.GetResourceString("WZD_CFG_STEP"), new string[] { "3" });
            }
		}

		public override Control GetControl()
		{
			return m_label;
		}

		/// <summary>
		/// Save the user parameters
		/// </summary>
		private void SaveSettings()
		{
			((OCApplication) m_parent.Application).Settings.Proxy = ((ConfigMibeToWizard) m_parent).Get( "Proxy", ((OCApplication) m_parent.Application).Settings.Proxy );
			((OCApplication) m_parent.Application).Settings.Navigator = ((ConfigMibeToWizard) m_parent).Get( "Navigator", ((OCApplication) m_parent.Application).Settings.Navigator );

			// AllowRemote is stored as the lowercase first letter of the bool text, so true
			// becomes "t" and false becomes "f". When the key is absent, the current setting
			// turned into the same form is used as the default.
			string value = ((ConfigMibeToWizard) m_parent).Get( "AllowRemote", ((OCApplication) m_parent.Application).Settings.AllowConnection.ToString().Substring(0,1).ToLower());
			
			// Only "f" turns the connection off; any other stored value, such as "t", turns it on.
			if ( value == "f") 
			{
				((OCApplication) m_parent.Application).Settings.AllowConnection = false;
			}
			else 
			{
				((OCApplication) m_parent.Application).Settings.AllowConnection = true;
			}
		}
	}
}
