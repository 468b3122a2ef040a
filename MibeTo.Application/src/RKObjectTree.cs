/*
 * Sets up the GWS wrapper and the update manager at startup and may offer the user a system
 * update. OnInitialize stores both objects in the application's object tree. Unless a setting
 * turns it off, it also subscribes to the update manager's connection changes and starts a
 * manifest download. When the connection is disconnecting and the manifest has been downloaded,
 * the handler moves onto the thread of the application's parent control. There SafeInvoke reads
 * the manager back from the "UpdateCenter" key and checks for general updates that are not
 * installed.
 */
namespace MibeTo.Application
{
	using System;
	using MibeTo.Controls;
	using System.Data;

	public class RKObjectTree : DefaultRootKit
	{

		internal RKObjectTree()
		{
			DataColumn col = new DataColumn("un nom ! ");
		}

		public override void OnInitialize(IApplication application)
		{
			base.OnInitialize (application);

			string key = this.Application.AppSettings["gws"]["key"];
			string email = this.Application.AppSettings["gws"]["email"];
			string password = this.Application.AppSettings["gws"]["password"];

			GWSWrapper wrapper = null;
			// The account is built only when all three gws settings are non-empty; otherwise the
			// wrapper is created without one.
			if(key != string.Empty && email != string.Empty && password != string.Empty)
			{
				wrapper = new GWSWrapper(GWSSoftware.MibeTo, new GWSAccount(email, password, key));
			}
			else
			{
				wrapper = new GWSWrapper(GWSSoftware.MibeTo);
			}

			this.Application.ObjectTree["GWS"] = wrapper;

			// Tableau de bord
			UpdateManager updateManager = new UpdateManager(this.Application);
			// SafeInvoke later reads the manager from this same "UpdateCenter" key.
			this.Application.ObjectTree["UpdateCenter"] = updateManager;

			// Test for automatic update after connect
			if(this.Application.AppSettings["General"]["DisableUpdateCenterMessage"] != "T")
			{
				// The handler is attached before DownloadManifest, so connection changes during
				// that download reach it.
				updateManager.ConnectionChanged += new EventHandler(OnUpdateCenterConnectionChanged);
				updateManager.SetWaitDelay(10*1000);
				updateManager.DownloadManifest();
			}
		}

		private void OnUpdateCenterConnectionChanged(object sender, EventArgs e)
		{
			UpdateManager manager = (UpdateManager)sender;

			// The prompt path runs only when the manager is disconnecting, the manifest is already
			// downloaded and "ControlByUI" is not "T".
			if(manager.ConnectionState == ConnectionStateEx.Disconnecting
				&& manager.IsManifestFileDownloaded() == true
				&& this.Application.AppSettings["General"]["ControlByUI"] != "T")
			{
				// Invoke runs SafeInvoke on the parent control's thread because it shows a message
				// box; any exception is logged, not rethrown.
				DummyMethodInvoker invoker = new DummyMethodInvoker(this.SafeInvoke);
				try
				{
					((System.Windows.Forms.Control)((OCApplication)this.Application).Parent).Invoke(invoker);
				}
				catch(Exception exc)
				{
					EventLog.Write(exc);
				}
			}
		}

		private void SafeInvoke()
		{
			UpdateManager updateManager = (UpdateManager)this.Application.ObjectTree["UpdateCenter"];
			bool toUpdate = false;
			// The scan stops at the first General update that is not installed; other update types
			// never trigger the prompt.
			for(int index = 0;index < updateManager.UpdateFiles.Count; index ++)
			{
				UpdateFile file = (UpdateFile)updateManager.UpdateFiles[index];
				if(file.UpdateType == UpdateType.General && file.IsInstalled() == false)
				{
					toUpdate = true;
					break;
				}
			}

			if(toUpdate == false)
			{
				return;
			}

			if(this.Application.ShowMessage(this.Application.GetResourceString("DEFAULT_MSG_CAPTION"), this.Application.GetResourceString("MSG_SYSTEM_UPDATE"), System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
			{
				this.Application.Commands["UpdateCenterCommand"].Execute();
			}
		}
	}
}
