/*
 * Wraps an AdministrationLegendPage, created once in the constructor, as a modal dialog owned by
 * the host application's parent form.
 */
using System.Windows.Forms;

using MibeTo.Controls;
using MibeTo.Application.Layer;

namespace MibeTo.Application
{
	public class LegendWindow : DefaultWindow, IDialogWindow
	{
		internal LegendWindow(IApplication application) : base(application, false)
		{
            m_form = new AdministrationLegendPage(application);
        }

		AdministrationLegendPage	m_form = null;

        #region IDialogWindow implementation
		public DialogResult ShowDialog()
		{
			// The flag is raised only for the duration of the modal call and is cleared before the
			// page's result is returned unchanged.
			Application.DisplayingModalDialog = true;

			DialogResult ret = m_form.ShowDialog(((OCApplication)Application).Parent);
			
			Application.DisplayingModalDialog = false;
			return ret;
		}
        #endregion

		#region IWindow implementation

        public override WindowType Type
        {
            get { return WindowType.Legend; }
        }
        #endregion
    }
}
