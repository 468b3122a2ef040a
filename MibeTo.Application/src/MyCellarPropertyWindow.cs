/*
 * Shows a MyCellar page modally over the host's parent form, with the modal flag raised meanwhile,
 * and disposes the page when it closes.
 */
using System;
using System.Windows.Forms;

using MibeTo.Controls;
using MibeTo.Application.Layer;

using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	public class MyCellarPropertyWindow : DefaultWindow, IDialogWindow
	{
		internal MyCellarPropertyWindow(IApplication application) : base(application, false)
		{
		}
		#region IDialogWindow implementation
		public DialogResult ShowDialog()
		{
			Application.DisplayingModalDialog = true;

            // The page's own result is discarded: callers always get DialogResult.None, so they
            // cannot tell whether the user confirmed or cancelled.
            using (MyCellar page = new MyCellar(Application))
                page.ShowDialog(((OCApplication)Application).Parent);

			Application.DisplayingModalDialog = false;
			return DialogResult.None;
		}
		#endregion

		#region IWindow implementation
		/// <summary>
		/// Get the enum type of the window
		/// </summary>
		public override WindowType Type
		{
			get { return WindowType.CellarProperty; }
		}
		#endregion
	}
}
