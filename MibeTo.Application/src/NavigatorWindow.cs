using System;
using System.Windows.Forms;
using System.Diagnostics;
using MibeTo.Controls;
using MibeTo.Application.Layer;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	public class NavigatorWindow : DefaultWindow, INavigatorWindow
	{
		internal NavigatorWindow(IApplication application) : base(application, false)
		{
		}

		#region INavigatorWindow implementation
		/// <summary>
		/// Set the Url to navigate to
		/// </summary>
		/// <param name="url"></param>
		public void SetUrl(string url)
		{
			m_url = url;
		}
		#endregion

		#region IWindow implementation
		/// <summary>
		/// Get the enum type of the window
		/// </summary>
		public override WindowType Type
		{
			get { return WindowType.Navigator; }
		}

		/// <summary>
		/// Open the url in the external navigator
		/// </summary>
		public override void Show()
		{
			base.Show();
			try
			{
				// Starts the executable named in Settings.Navigator with the URL as its argument.
				// m_url is null until SetUrl has been called.
				Process.Start(((OCApplication)Application).Settings.Navigator, m_url);
			
			}
			catch (Exception ex)
			{
				// A launch failure is logged in full and shown as a generic error box. It is not
				// rethrown.
				Application.WriteDebug("Navigator Window -> Erreur -> " + ex.ToString());
				Application.ShowMessage(Application.GetResourceString("DEFAULT_MSG_CAPTION"), "INavigatorWindow :: Erreur", MessageBoxIcon.Error, MessageBoxButtons.OK);
			}
		}
		#endregion

		private string m_url = null;
	}
}
