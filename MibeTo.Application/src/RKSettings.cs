/*
 * Registers the core hot key and keeps the explorer pane visibility across sessions. On shutdown
 * the current visibility is stored as "1" or "0" under RKSettings/ExplorerPane. At startup the
 * tooltip help text is set, and the pane is hidden only when the stored value is "0".
 */
namespace MibeTo.Application {
	using System;
	using System.Windows.Forms;
	using System.ComponentModel.Design;
	using MibeTo;
	using MibeTo.Framework;
	using MibeTo.Framework.Factory;
	using MibeTo.Framework.Core;
	using MibeTo.Controls;
	using MibeTo.Food;

	/// <summary>
	/// Summary description for RKSettings.
	/// </summary>
	public sealed class RKSettings : DefaultRootKit {

		#region Constructor
		internal RKSettings() : base() {
			// Construction
		}
		#endregion

		#region Public Methods
		public override void OnInitialize(IApplication application) {

			base.OnInitialize (application);

			// Hot key
			application.HotKeys.Register(new CoreHotKey(application));

			// App startup
			application.ApplicationStartUp += new EventHandler(application_ApplicationStartUp);
		}
		
		public override void OnUnInitialize() {

			// Parameters
			if (Application.DisplayExplorerPane) {
				Application.AppSettings["RKSettings"]["ExplorerPane"] = "1";
			}
			else {
				Application.AppSettings["RKSettings"]["ExplorerPane"] = "0";
			}

			base.OnUnInitialize ();
		}
		#endregion

		#region Event Handler
		private void application_ApplicationStartUp(object sender, EventArgs e) {

			ToolTipHelper.SetToolTipHelp(Application.GetResourceString("TOOL_TIP_HELP"));

			// Explorer Pane
			if (Application.AppSettings["RKSettings"]["ExplorerPane"] == "0") {
				Application.DisplayExplorerPane = false;
			}
		}
		#endregion

	}
}
