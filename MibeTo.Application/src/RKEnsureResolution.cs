using System;
using System.Drawing;
using System.Windows.Forms;

namespace MibeTo.Application
{
	/// <summary>
	/// Prévient au démarrage quand l'écran est plus petit que la fenêtre principale ne le demande
	/// </summary>
	public sealed class RKEnsureResolution : DefaultRootKit
	{
		/// <summary>
		/// Plus petit écran pris en charge
		/// </summary>
		private static readonly Size MINIMUM = new Size(800, 600);

		internal RKEnsureResolution()
		{
		}

		public override void OnInitialize(IApplication application)
		{
			base.OnInitialize(application);
			application.ApplicationStartUp += new EventHandler(OnApplicationStartUp);
		}

		private void OnApplicationStartUp(object sender, EventArgs e)
		{
			Rectangle bounds = Screen.PrimaryScreen.Bounds;
			if (bounds.Width < MINIMUM.Width || bounds.Height < MINIMUM.Height)
			{
				Application.ShowMessage(Application.GetResourceString("DEFAULT_MSG_CAPTION"),
					Application.GetResourceString(LanguageConstants.MSG_NOT_SUPPORTED_RESOLUTION), MessageBoxIcon.Warning);
			}
		}
	}
}
