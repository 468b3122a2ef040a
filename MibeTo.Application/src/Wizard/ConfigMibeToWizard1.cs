using System.Drawing;
using System.Windows.Forms;


namespace MibeTo.Application.Wizard
{
	/// <summary>
	/// First step of the configuration wizard: shows an introduction text only, with Previous
	/// disabled because nothing comes before it.
	/// </summary>
	class ConfigMibeToWizard1 : BaseWizard
	{
		private IWizardeable m_parent;

		public ConfigMibeToWizard1( IWizardeable parent )
		{
			m_parent = parent;

			// Controls

			SetCancelButtonEnabled( true );
			SetCancelButtonVisible( true );

			SetNextButtonEnabled( true );
			SetNextButtonVisible( true );

			SetFinishButtonEnabled( false );
			SetFinishButtonVisible( true );

			SetPreviousButtonEnabled( false );
			SetPreviousButtonVisible( true );

			// Cleared last, so the button setup above raises no change events.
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
				// The step title comes from a format resource; the step number "1" is the only
				// argument.
				return Utility.Format(m_parent.Application.GetResourceString("WZD_CFG_STEP"), new string[]{"1"} );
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

			Label lbl = new Label();
			lbl.Location =new Point( 8, 8 );
			// Fixed 400 by 96 size; a longer resource text is clipped instead of wrapping past the
			// label.
			lbl.Size = new Size(400, 96);

			lbl.Text = m_parent.Application.GetResourceString("WZD_CFG_STEP1");

			panel.Controls.Add( lbl );

			return panel;
		}
	}
}
