/*
 * Launches files and processes with Process.Start for a window that has no form of its own.
 * Neither overload lets a launch failure escape: each catches every exception and shows a
 * localized error message box instead.
 */
using System;
using MibeTo.Framework;

namespace MibeTo.Application
{
	public class ShellWindow : MibeTo.Application.DefaultWindow, IShellWindow
	{
		#region Constructor
        internal ShellWindow(IApplication application) : 
            base(application, false)
		{
		}
		#endregion
		#region Methods
		public override void Show()
		{
			base.Show();
		}
		#endregion
		#region Properties
		public override WindowType Type
		{
			get { return WindowType.Shell; }
		}
		#endregion

		#region IShellWindow Members

		public void Start(string fileName)
		{
			try
			{
				// If the launch fails, the exception text goes to the debug output, and the
				// message shown includes the file name that failed.
				System.Diagnostics.Process.Start(fileName);
			}
			catch (Exception ex)
			{
				this.Application.WriteDebug("Shell Window::Error -> " + ex.ToString());
				this.Application.ShowMessage(this.Application.GetResourceString("DEFAULT_MSG_CAPTION"), this.Application.GetResourceString("MSG_SHELL_ERROR") + Environment.NewLine + Environment.NewLine + "FileName = " + fileName, System.Windows.Forms.MessageBoxIcon.Error,  System.Windows.Forms.MessageBoxButtons.OK);
			}
		}

		public void Start(string process, string arguments)
		{
			try
			{
				System.Diagnostics.Process.Start(process, arguments);
			}
			catch(Exception ex)
			{
                // Unlike the file-name overload, this one writes the error to EventLog, and its
                // message does not name the process or its arguments.
                EventLog.Write(ex);
                this.Application.ShowMessage(this.Application.GetResourceString("DEFAULT_MSG_CAPTION"), this.Application.GetResourceString("MSG_SHELL_ERROR"), System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxButtons.OK);
            }
		}

		#endregion
	}
}
