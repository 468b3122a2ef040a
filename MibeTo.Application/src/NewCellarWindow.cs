/*
 * Runs the new-cellar wizard: a NewCellarWizard is attached to a WizardForm, which is then shown
 * modally over the host's parent form.
 */
using System;
using System.Windows.Forms;

using MibeTo.Application.Wizard;
using MibeTo.Application.Layer;

namespace MibeTo.Application
{
	public class NewCellarWindow : DefaultWindow, IDialogWindow
	{
        internal NewCellarWindow(IApplication application)
            : base(application, false)
        {
        }

		#region IDialogWindow implementation
		public DialogResult ShowDialog()
		{

			{
				IWizardeable wizard = new NewCellarWizard(Application);
				WizardForm form = new WizardForm(Application);

				form.Wizard = wizard;
				
				try
				{
                    form.ShowDialog(((OCApplication)Application).Parent);
				}
				catch (Exception ex)
				{
					// Any exception thrown while the wizard runs is reported with the
					// resource-based error message and written to the debug log, so it does not
					// reach the caller.
					Application.ShowMessage(Application.GetResourceString("DEFAULT_MSG_CAPTION"), Application.GetResourceString("MSG_ERROR"), MessageBoxIcon.Error, MessageBoxButtons.OK);
					Application.WriteDebug("NewCellarWindow : Erreur -> " + ex.ToString());
				} 
				finally
				{
					form = null;
					wizard = null;
				}
			}
			// The method returns DialogResult.None whether the wizard finished, was cancelled or
			// failed.
			return DialogResult.None;
		}
		#endregion
		#region IWindow implementation
		public override WindowType Type
		{
			get { return WindowType.NewCellar; }
		}
		#endregion
	}
}
