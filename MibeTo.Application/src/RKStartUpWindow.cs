/*
 * Shows the welcome window at application startup unless the global "welcome" setting is "0". The
 * startup handler is attached in OnInitialize through the parameter and removed in OnUnInitialize
 * through the Application property.
 */
namespace MibeTo.Application {
	using System;
	using System.Windows.Forms;
	using System.ComponentModel.Design;
	using MibeTo;
	using MibeTo.Framework;
	using MibeTo.Controls;
	using MibeTo.Food;

	/// <summary>
	/// Summary description for RKStartUpWindow.
	/// </summary>
	public class RKStartUpWindow : DefaultRootKit {

		#region Constructor
		internal RKStartUpWindow() : base() {
			// Construction
		}
		#endregion

		#region Public Methods
		public override void OnInitialize(IApplication application) {

			base.OnInitialize (application);

			application.ApplicationStartUp += new EventHandler(application_ApplicationStartUp);
		}

		public override void OnUnInitialize() {

			// The handler is removed before the base call, while Application is still used.
			Application.ApplicationStartUp -= new EventHandler(application_ApplicationStartUp);

			base.OnUnInitialize ();
		}
		#endregion

		#region Event Handler
		private void application_ApplicationStartUp(object sender, EventArgs e) {

			// Welcome window
			if (Application.AppSettings["global"]["welcome"] != "0") {
				Application.Macros.WelcomeWindow.Execute ();
			}
		}
		#endregion
	}
}
