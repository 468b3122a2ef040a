/*
 * Last account step. It shows a success message in a label that fills the page. Only Finish is
 * enabled, and Previous and Cancel are disabled, so the flow can only end here. The message text
 * is set on every load, before the base load runs.
 */
using System.Windows.Forms;

namespace MibeTo.Application.Wizard
{
	internal class GWSWizard3 : BaseWizard
	{
		private IWizardeable m_parent;
		private System.Windows.Forms.Label m_label = new Label();

		public GWSWizard3( IWizardeable parent )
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

			// The label is returned as the step's control as it is, so filling makes it take the
			// whole host area.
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
			m_label.Text = m_parent.Application.GetResourceString("WZD_GWS_SUCCESS");
			base.OnWizardLoad ();
		}

		public override string Name
		{
            get { return Utility.Format( m_parent.Application.GetResourceString( "WZD_GWS_STEP" ), new string[]{"3"} ); }
        }
		
        public override Control GetControl()
		{
			return m_label;
		}
	}
}
