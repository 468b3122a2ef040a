/*
 * Implements a dialog that lists available updates in a tree, installs the checked ones and
 * reports install progress in a separate wait window. It is driven by the UpdateManager taken from
 * the application's object tree: on the first activation the form subscribes to its connection and
 * installer events and calls RefreshEx. RefreshEx either shows the tree or a status picture, and
 * starts a manifest download when needed. Connection changes, the end of an install and progress
 * events all feed back into RefreshEx or the wait window, with connection events from other
 * threads marshalled to the UI thread. Closing the form unsubscribes those events and sets the
 * General/ControlByUI setting back to "F".
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using MibeTo.Controls.Helper;
using MibeTo.Controls;

namespace MibeTo.Application.Layer
{
	/// <summary>
	/// Shows the available updates and installs the selected ones.
	/// </summary>
	internal class UpdateCenterPage : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panelTop;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Panel updateContentPane;
		private System.Windows.Forms.Label state;
		private MibeTo.Controls.OCButton install;
		private System.Windows.Forms.ImageList imageList1;
		private MibeTo.Application.Component.UpdateCenterTreeView m_treeView;
		private System.Windows.Forms.PictureBox updatePicture;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;

		private IApplication m_application = null;
		private IWaitWindow m_waitWindow  = null;
		private ScreenPositionSaver m_position = null;
		/// <summary>
		/// Guards OnActivated so that event registration and the first refresh run once per form
		/// instance, not on every reactivation.
		/// </summary>
		private bool m_isActivated = false;
		private UpdateManager m_update = null;

		/// <summary>
		/// The form switches between these two widths: DEFAULT_WIDTH when the update tree is shown,
		/// REDUCE_WIDTH for the wait, error and up-to-date states.
		/// </summary>
		static int DEFAULT_WIDTH = 568;
		static int REDUCE_WIDTH = 468;

		internal UpdateCenterPage(IApplication application)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			m_application = application;
			// The cast throws if the object stored under "UpdateCenter" is not an UpdateManager;
			// every later method assumes m_update is set.
			m_update = (UpdateManager) m_application.ObjectTree["UpdateCenter"];

			ApplicationHelper.SetIcon(this);
			SetStringResources();

			install.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.close.gif");
			install.Click += new EventHandler(OnInstall);
			install.Text = m_application.GetResourceString("WIN_UPD_INSTALL");


			// Kept in a field so the saver stays referenced for the life of the form.
			m_position = new ScreenPositionSaver(m_application, this, "UpdateCenter");
			m_application.ApplicationShutDown += new EventHandler(OnApplicationShutDown);

			// The order of these Add calls fixes each image's index in imageList1, from 0 for the
			// first to 5 for the last, so reordering them changes the index of every image after
			// it.
			imageList1.Images.Add(RessourceHelper.GetImage("MibeTo.Application.Resources.general.gif"));
			imageList1.Images.Add(RessourceHelper.GetImage("MibeTo.Application.Resources.addin.gif"));
			imageList1.Images.Add(RessourceHelper.GetImage("MibeTo.Application.Resources.script.gif"));
			imageList1.Images.Add(RessourceHelper.GetImage("MibeTo.Application.Resources.userspecific.gif"));
			imageList1.Images.Add(RessourceHelper.GetImage("MibeTo.Application.Resources.restartoc.gif"));
			imageList1.Images.Add(RessourceHelper.GetImage("MibeTo.Application.Resources.wait.gif"));

			m_treeView = new MibeTo.Application.Component.UpdateCenterTreeView(m_application);
			m_treeView.Location = new Point(0, 0);
			// The tree is 10 pixels smaller than the pane each way, so with the designer size of
			// 544x376 it is 534x366.
			m_treeView.Width = updateContentPane.Width - 10;
			m_treeView.Height =updateContentPane.Height - 10;
			m_treeView.ImageList = imageList1;
			updateContentPane.Controls.Add(m_treeView);

			//Gives the place for the picture.
			updatePicture.Left = UpdateCenterPage.REDUCE_WIDTH / 2 - 64;
		}

		/// <summary>
		/// Only the first activation registers the events and refreshes; DoEvents first lets
		/// pending messages, such as painting the form, run before RefreshEx may start a download.
		/// </summary>
		protected override void OnActivated(EventArgs e) 
		{
			base.OnActivated(e);

			if (m_isActivated == false)
			{
				//Refreshes the screen...
				System.Windows.Forms.Application.DoEvents();

				//Tells that the initialize scripts has been done..
				m_isActivated = true;

				//Associates the events.
				RegisterEvents();

				//Refreshes the data sources..
				RefreshEx();
			}
		}

		/// <summary>
		/// Chooses one of three layouts from the manager's state: the update tree when updates are
		/// pending, an up-to-date picture when none are, or a wait picture while the manifest is
		/// missing or the manager is busy. It is also the re-entry point after a connection change
		/// or an install.
		/// </summary>
		private void RefreshEx()
		{
			// The tree is only bound once the manifest is downloaded and the manager is idle, so
			// the data source is never reset during a download or install.
			if (m_update.IsManifestFileDownloaded() && !m_update.IsWorking())
			{
				updatePicture.Visible = false;
				state.TextAlign = ContentAlignment.MiddleLeft;

				//Resets the threeview data source...
				m_treeView.SetDataSource(m_update);

				//Is there any update..
				if (m_update.UpdateFiles.IsPending())
				{
					// 568x520 fits the tree pane, the status label and the install button, which
					// are hidden in the smaller 468x300 layouts.
					this.Width = UpdateCenterPage.DEFAULT_WIDTH;
					
					updateContentPane.Visible = true;
					this.Height = 520;

					state.Text = m_application.GetResourceString("WIN_UPD_CLICK_TO_INSTALL");		
					
					install.Visible = true;
				}
				else
				{
					this.Height = 300;
					this.Width = UpdateCenterPage.REDUCE_WIDTH;

					updateContentPane.Visible = false;
					
					install.Visible = false;
					updatePicture.Visible = true;
					state.TextAlign = ContentAlignment.MiddleCenter;
					
					updatePicture.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.Online.systemok.gif");
					state.Text = m_application.GetResourceString("WIN_UPD_SYSTEM_UPTODATE");
				}
			}
			else
			{
				updatePicture.Visible = true;

				this.Width = UpdateCenterPage.REDUCE_WIDTH;
				this.Height = 300;
				state.TextAlign = ContentAlignment.MiddleCenter;

				updateContentPane.Visible = false;
				install.Visible = false;
				state.Text = m_application.GetResourceString("WIN_UPD_PLEASE_WAIT");
			
				//Wait please
				updatePicture.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.Online.connecting.gif");

				// The download is only started when the manager is idle, so repeated refreshes
				// while waiting do not start a second one.
				if (!m_update.IsWorking())
				{
					//Downloads the manifest file..
					m_update.DownloadManifest();
				}

				// Checked after the download call, so an error state replaces the connecting
				// picture and wait text set just above.
				if (m_update.ConnectionState == ConnectionStateEx.Error)
				{
					updatePicture.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.Online.error.gif");
					state.Text = m_application.GetResourceString("WIN_UPD_ERROR");
				}
			}
		}

		#region Associates the events.
		/// <summary>
		/// Paired with UnRegisterEvents in OnClosing; the "T" setting marks that this UI is present
		/// while the handlers are attached.
		/// </summary>
		private void RegisterEvents()
		{
			//The connections state changes...
			m_update.ConnectionChanged += new EventHandler(OnConnectionChanged);
	
			//The installation is started..
			m_update.Installer.BeginInstall += new EventHandler(OnBeginInstall);
			m_update.Installer.EndInstall += new EventHandler(OnEndInstall);
			m_update.Installer.ProgressChanged += new EventHandler(OnProgressChanged);
			m_update.Installer.DownloadProgress += new EventHandler(OnDownloadBytes);

			//tells that UI will be used..
			m_application.AppSettings["General"]["ControlByUI"] = "T";
		}

		/// <summary>
		/// Removing a handler built from the same method and target detaches the one added in
		/// RegisterEvents; if the form closes before its first activation, these removals find
		/// nothing to remove and leave the events unchanged.
		/// </summary>
		private void UnRegisterEvents()
		{
			//The connections state changes...
			m_update.ConnectionChanged -= new EventHandler(OnConnectionChanged);
	
			//The installation is started..
			m_update.Installer.BeginInstall -= new EventHandler(OnBeginInstall);
			m_update.Installer.EndInstall -= new EventHandler(OnEndInstall);
			m_update.Installer.ProgressChanged -= new EventHandler(OnProgressChanged);
			m_update.Installer.DownloadProgress -= new EventHandler(OnDownloadBytes);
	
			//tells that UI will no longer be used..
			m_application.AppSettings["General"]["ControlByUI"] = "F";
		}
		#endregion

		protected override void OnClosing(CancelEventArgs e)
		{
			//UnRegister the events...
			UnRegisterEvents();

			//Continues the standard behaviour...
			base.OnClosing (e);
		}

		#region Wait Window
		/// <summary>
		/// Creates the wait window lazily on first use and reuses the same instance for every later
		/// show and close.
		/// </summary>
		private IWaitWindow GetWaitWindow()
		{
			if (m_waitWindow ==  null)
				m_waitWindow = (IWaitWindow)m_application.GetWindow(WindowType.Wait, new object[0]);

			return m_waitWindow;
		}

		/// <summary>
		/// Called again on each progress event, so the caption is updated before Show each time.
		/// </summary>
		private void ShowWaitWindow(string message)
		{
			GetWaitWindow().Caption  = message;
			GetWaitWindow().Show();
		}

		private void HideWaitWindow()
		{
			GetWaitWindow().Close();
		}
		#endregion

		private void OnBeginInstall(object sender, EventArgs e)
		{
			ShowWaitWindow(m_application.GetResourceString("WIN_UPD_BEGIN_INSTALL"));
		}

		/// <summary>
		/// Refreshes after hiding the wait window, so the tree and state text reflect the updates
		/// just installed.
		/// </summary>
		private void OnEndInstall(object sender, EventArgs e)
		{
			HideWaitWindow();
			RefreshEx();
		}

		private void OnProgressChanged(object sender, EventArgs e)
		{
			RefreshWaitWindow();
		}

		/// <summary>
		/// Refreshes the wait window..
		/// </summary>
		private void RefreshWaitWindow()
		{
			// The current update's position in the installer is shown 1-based, so an IndexOf
			// result of 2 is displayed as 3 of Count.
			int index = m_update.Installer.IndexOf(m_update.Installer.CurrentUpdate) + 1;
	
			//Calculates the bytes.
			if (m_update.Installer.DownloadedBytes < (long) 1)
			{
				ShowWaitWindow(Utility.Format(m_application.GetResourceString("WIN_UPD_PROGRESS_CHANGED"), 
					new string[] {index.ToString(), m_update.Installer.Count.ToString(), "0"}));
			}
			else
			{
				// Bytes are shown as kilobytes with no decimals: 2048 bytes give 2, and 1536 bytes
				// give 1.5, formatted as "2" under the current culture's rounding. Values under
				// one byte show "0" in the branch above.
				float bytes = ((float) m_update.Installer.DownloadedBytes)/1024;
				ShowWaitWindow(Utility.Format(m_application.GetResourceString("WIN_UPD_PROGRESS_CHANGED"), 
					new string[] {index.ToString(), m_update.Installer.Count.ToString(), bytes.ToString("n0")}));
			}
		}

		private void SetStringResources()
		{
			this.Text = m_application.GetResourceString("WIN_UPD_TITLE");
			label1.Text = m_application.GetResourceString("WIN_UPD_SUB_TITLE");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Installs the updates..
		/// </summary>
		private void OnInstall(object sender, EventArgs e)
		{
			//Cursor is the wait cursor...
			m_application.SetCursor(true);
			install.Enabled = false;

			// Only selected files that are neither installed nor already queued are added, so
			// selecting an installed update adds nothing.
			ArrayList elements = m_treeView.GetSelected();
			for (int j = 0; j < elements.Count; j += 1)
			{
				UpdateFile file = (UpdateFile) elements[j];
				if (!file.IsInstalled() && !file.IsWaitingForInstall())
					m_update.Installer.Add(file);
			}

			if (m_update.Installer.Count > 0)
			{
				// The restart is offered as soon as Install returns, once something was installed;
				// an update that could not be downloaded or copied is reported first.
				int selected = m_update.Installer.Count;
				// Count is read before Install, so a return value below it means at least one
				// queued update was not installed.
				int installed = m_update.Installer.Install();
				if (installed < selected)
					m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"),
						m_application.GetResourceString("WIN_UPD_ERROR"),
						MessageBoxIcon.Warning,
						MessageBoxButtons.OK);
				if (installed > 0)
					m_application.Commands["RestartCommand"].Execute();
			}
			else
			{
				//Shows a message to tell that no update file have been selected..
				m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"), 
					m_application.GetResourceString("MSG_ZERO_UPDATE"), 
					MessageBoxIcon.Information, 
					MessageBoxButtons.OK);
			}

			install.Enabled = true;
			m_application.SetCursor(false);
		}

		private void OnConnectionChanged(object sender, EventArgs e)
		{

			// InvokeRequired is true when the event comes from a thread other than the pane's UI
			// thread. Invoke then runs RefreshEx on that UI thread and blocks until it returns.
			if (updateContentPane.InvokeRequired)
			{
				// Any exception from Invoke or from RefreshEx is written with EventLog.Write and
				// not passed back to the thread that raised the event.
				try
				{
					DummyMethodInvoker dummy = new DummyMethodInvoker(RefreshEx);
					updateContentPane.Invoke(dummy);
				}
				catch (Exception exception)
				{
					EventLog.Write(exception);
				}
			}
			else
			{
				RefreshEx(); 
			}
		}

		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UpdateCenterPage));
			this.panelTop = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.updateContentPane = new System.Windows.Forms.Panel();
			this.state = new System.Windows.Forms.Label();
			this.install = new MibeTo.Controls.OCButton();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.updatePicture = new System.Windows.Forms.PictureBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.panelTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelTop
			// 
			this.panelTop.BackColor = System.Drawing.Color.Gray;
			this.panelTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelTop.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.label1,
																					this.pictureBox1});
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(562, 64);
			this.panelTop.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Trebuchet MS", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(72, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(480, 48);
			this.label1.TabIndex = 1;
			this.label1.Text = "centre de mise à jour - MibeTo";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(16, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(48, 48);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// updateContentPane
			// 
			this.updateContentPane.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.updateContentPane.AutoScroll = true;
			this.updateContentPane.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.updateContentPane.Location = new System.Drawing.Point(8, 72);
			this.updateContentPane.Name = "updateContentPane";
			this.updateContentPane.Size = new System.Drawing.Size(544, 376);
			this.updateContentPane.TabIndex = 2;
			// 
			// state
			// 
			this.state.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.state.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.state.Location = new System.Drawing.Point(8, 456);
			this.state.Name = "state";
			this.state.Size = new System.Drawing.Size(432, 32);
			this.state.TabIndex = 3;
			this.state.Text = "test";
			this.state.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// install
			// 
			this.install.BackColor = System.Drawing.Color.Transparent;
			this.install.Cursor = System.Windows.Forms.Cursors.Hand;
			this.install.DialogResult = System.Windows.Forms.DialogResult.None;
			this.install.Image = null;
			this.install.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.install.Location = new System.Drawing.Point(456, 459);
			this.install.Name = "install";
			this.install.Size = new System.Drawing.Size(96, 24);
			this.install.TabIndex = 4;
			this.install.Text = "installer";
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// updatePicture
			// 
			this.updatePicture.Location = new System.Drawing.Point(536, 80);
			this.updatePicture.Name = "updatePicture";
			this.updatePicture.Size = new System.Drawing.Size(128, 128);
			this.updatePicture.TabIndex = 5;
			this.updatePicture.TabStop = false;
			// 
			// UpdateCenterPage
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(562, 488);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.updatePicture,
																		  this.install,
																		  this.state,
																		  this.updateContentPane,
																		  this.panelTop});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UpdateCenterPage";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "centre de mise à jour";
			this.panelTop.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Closing the form here also runs OnClosing, which detaches the update manager events.
		/// </summary>
		private void OnApplicationShutDown(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Download byte counts and progress changes share RefreshWaitWindow, so both refresh the
		/// same caption.
		/// </summary>
		private void OnDownloadBytes(object sender, System.EventArgs e)
		{
			this.RefreshWaitWindow();
		}

	}
}
