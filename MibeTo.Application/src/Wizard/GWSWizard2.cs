/*
 * Second account step. It shows either an activation control or a creation control, picked from
 * the CreateAccount flag stored by the first step. Both controls share one wrapper taken from the
 * application's object tree and report to the same OnSuccess handler. That handler saves the
 * account details to the application settings and enables Next, which starts disabled.
 */
using System;
using System.Windows.Forms;
using System.Web.Services.Protocols;


namespace MibeTo.Application.Wizard
{
	internal class GWSWizard2 : BaseWizard
	{
		private IWizardeable parent;

		private GWSWizardActivateAccountControl ctl;
		private GWSWizardCreateAccountControl ctlCreate;

		public GWSWizard2( IWizardeable parent )
		{
			this.parent = parent;
			
			// Controls

			SetCancelButtonEnabled( true );
			SetCancelButtonVisible( true );

			SetNextButtonEnabled( false );
			SetNextButtonVisible( true );

			SetFinishButtonEnabled( false );
			SetFinishButtonVisible( true );

			SetPreviousButtonEnabled( true );
			SetPreviousButtonVisible( true );

			ctl = new GWSWizardActivateAccountControl( parent.Application );
			ctl.Success += new EventHandler( OnSuccess );

			ctl.Wrapper = (GWSWrapper) parent.Application.ObjectTree["GWS"];

			ctlCreate = new GWSWizardCreateAccountControl( parent.Application );
			ctlCreate.Success += new EventHandler( OnSuccess );

			// Because the wrapper is shared, OnSuccess can read the account from ctl.Wrapper
			// whichever control succeeded.
			ctlCreate.Wrapper = ctl.Wrapper;

			IsInit = false;
		}

		public override string Name
		{
			get { return Utility.Format( parent.Application.GetResourceString( "WZD_GWS_STEP" ), new string[]{"2"} ); }
		}

		private bool isLoaded = false;

        public override void OnAfterLoad()
        {
			// Saved settings are copied into the fields only on the first load, so text typed
			// later is kept when the user moves back and forth.
			if ( ! isLoaded ) 
			{
                ctl.Email = parent.Application.AppSettings["gws"]["email"];
				ctl.Password = parent.Application.AppSettings["gws"]["password"];

				isLoaded = true;
			}

            base.OnAfterLoad ();
        }

		public override Control GetControl()
		{
			// Convert.ToBoolean turns a missing (null) entry into false, so the activation control
			// is shown by default.
			if ( Convert.ToBoolean( parent.Params["CreateAccount"] ) ) 
			{
				return ctlCreate;
			}

			return ctl;
		}

		/// <summary>
		/// See <see cref="AbstractWizard.OnWizardClose"/> for more informations.
		/// </summary>
		public override void OnWizardClose()
		{
			base.OnWizardClose ();
		}

		private void OnSuccess( object sender, EventArgs e )
		{
            GWSWrapper wrapper = ctl.Wrapper;

            parent.Application.AppSettings["gws"]["email"] = wrapper.Account.Email;
            parent.Application.AppSettings["gws"]["password"] = wrapper.Account.Password;
            parent.Application.AppSettings["gws"]["key"] = wrapper.Account.ActivationKey;
			SetNextButtonEnabled( true );
		}
	}
}
