/*
 * Asks the user for a .oc file with a standard open-file dialog and keeps the chosen path for the
 * FileName property.
 */
using System.Windows.Forms;

namespace MibeTo.Application
{
	public class MibeToWindow : DefaultWindow, IMibeToWindow
	{
		internal MibeToWindow(IApplication application) : base(application, false)
		{
		}
        string	m_fileName = string.Empty;

        /// <summary>
		/// Get or set the file name
		/// </summary>
		public string FileName
		{
			get { return m_fileName; }
			set { m_fileName = value; }
		}

		#region IDialogWindow implementation
		public DialogResult ShowDialog()
		{
			OpenFileDialog open = new OpenFileDialog();
			open.Filter = "Fichiers MibeTo (*.oc)|*.oc";
			
			Application.DisplayingModalDialog = true;

			DialogResult ret = open.ShowDialog(((OCApplication)Application).Parent);
            // The path is copied whatever the result; a new dialog is created on each call, so
            // after Cancel FileName becomes empty.
            m_fileName = open.FileName;
			
			Application.DisplayingModalDialog = false;
			return ret;
		}
		#endregion

		public override WindowType Type
		{
			get	{ return WindowType.MibeTo; }
		}
	}
}
