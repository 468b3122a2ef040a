/*
 * First account step. It shows a choice between using an existing account and creating a new one,
 * and on close records that choice in the parent's Params under CreateAccount.
 */
using System.Windows.Forms;
using System.Web.Services.Protocols;


namespace MibeTo.Application.Wizard
{
	internal class GWSWizard1 : BaseWizard
	{
		private IWizardeable parent;

		private GWSWizardControl1 ctl;

		public GWSWizard1( IWizardeable parent )
		{
			this.parent = parent;

			// Controls

			SetCancelButtonEnabled( true );
			SetCancelButtonVisible( true );

			SetNextButtonEnabled( true );
			SetNextButtonVisible( true );

			SetFinishButtonEnabled( false );
			SetFinishButtonVisible( true );

			SetPreviousButtonEnabled( false );
			SetPreviousButtonVisible( true );

			// The control is built once here and returned each time the step is shown, so the
			// user's choice survives moving back and forth.
			ctl = new GWSWizardControl1( parent.Application );
			
			IsInit = false;
		}

		public override string Name
		{
			get { return Utility.Format( parent.Application.GetResourceString( "WZD_GWS_STEP" ), new string[]{"1"} ); }
		}

		public override Control GetControl()
		{
			return ctl;
		}

		/// <summary>
		/// See <see cref="AbstractWizard.OnWizardClose"/> for more informations.
		/// </summary>
		public override void OnWizardClose()
		{
			// The indexer overwrites any earlier value, so going back and choosing again replaces
			// the stored choice.
			parent.Params["CreateAccount"] = ctl.CreateAccount;

			base.OnWizardClose ();
		}
	}
}
