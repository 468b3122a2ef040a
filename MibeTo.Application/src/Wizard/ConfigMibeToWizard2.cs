using System;
using System.Windows.Forms;

using MibeTo.Controls;


namespace MibeTo.Application.Wizard
{
    /// <summary>
    /// Second configuration step: edits proxy, browser and remote-connection settings and stores
    /// them in the parent's parameters when the step closes.
    /// </summary>
    class ConfigMibeToWizard2 : BaseWizard
	{
		/// <summary>
		/// Maint parent controller
		/// </summary>
		private IWizardeable m_parent;	

		private ConfigMibeToWizardControl m_wzdCtl = null;

		public ConfigMibeToWizard2( IWizardeable parent )
		{
			m_parent = parent;

			// The control is built once and reused, so values typed in it survive when the user
			// moves back and forth between steps.
			m_wzdCtl = new ConfigMibeToWizardControl( m_parent.Application );

			SetCancelButtonEnabled( true );
			SetCancelButtonVisible( true );

			SetNextButtonEnabled( true );
			SetNextButtonVisible( true );

			SetFinishButtonEnabled( false );
			SetFinishButtonVisible( true );

			SetPreviousButtonEnabled( true );
			SetPreviousButtonVisible( true );

			IsInit = false;
		}

		/// <summary>
		/// See <see cref="AbstractWizard.Name"/> for more informations.
		/// </summary>
		/// <returns>The name of this wizard using the synchronous resources file</returns>
		public override string Name
		{
			get 	
			{ 
				return Utility.Format(m_parent.Application.GetResourceString("WZD_CFG_STEP"), new string[]{"2"} );
			}
		}

		/// <summary>
		/// See <see cref="AbstractWizard.GetControl"/> for more informations.
		/// </summary>
		/// <returns>The control for this wizard</returns>
		public override Control GetControl()
		{
			Panel panel = new Panel();
			panel.Dock = DockStyle.Fill;

			m_wzdCtl.Dock = DockStyle.Fill;

 			// A new panel is made on each call, but it always wraps the same control instance.
 			panel.Controls.Add( m_wzdCtl );

			return panel;
		}

		/// <summary>
		/// See <see cref="AbstractWizard.OnWizardLoad"/> for more informations.
		/// </summary>
		public override void OnWizardLoad()
		{
			base.OnWizardLoad();
		}

		public override void OnAfterLoad()
		{
			base.OnAfterLoad ();

			// We get informations from parent's IWizardeable object params.
			
			m_wzdCtl.Proxy = ((ConfigMibeToWizard) m_parent).Get( "Proxy", ((OCApplication) m_parent.Application).Settings.Proxy );
			// Values already in the parent's parameters win over the saved settings, so a return
			// to this step shows what the user last entered.
			m_wzdCtl.Navigator = ((ConfigMibeToWizard) m_parent).Get( "Navigator", ((OCApplication) m_parent.Application).Settings.Navigator );

			// The flag is kept as one lowercase letter: true gives "t", false gives "f".
			string value = ((ConfigMibeToWizard) m_parent).Get( "AllowRemote", ((OCApplication) m_parent.Application).Settings.AllowConnection.ToString().Substring(0,1).ToLower());
			
			// Anything other than "f", including an unexpected value, counts as allowing remote
			// connections.
			if ( value == "f") 
			{
				m_wzdCtl.AllowRemoteConnection = false;
			}
			else 
			{
				m_wzdCtl.AllowRemoteConnection = true;
			}
		}

		/// <summary>
		/// See <see cref="AbstractWizard.OnWizardClose"/> for more informations.
		/// </summary>
		public override void OnWizardClose()
		{
			base.OnWizardClose ();
			
			// Saving on close is what carries the edits over to the final step, which reads them
			// back from the parent.
			SetValues();
		}

		private void SetValues()
		{
			((ConfigMibeToWizard) m_parent).AddOrUpdate( "Proxy", m_wzdCtl.Proxy  );
			((ConfigMibeToWizard) m_parent).AddOrUpdate( "AllowRemote", m_wzdCtl.AllowRemoteConnection.ToString().Substring(0,1).ToLower()  );
			((ConfigMibeToWizard) m_parent).AddOrUpdate( "Navigator", m_wzdCtl.Navigator );
		}
	}
}
