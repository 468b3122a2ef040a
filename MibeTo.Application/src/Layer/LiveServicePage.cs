/*
 * A modal-style Windows Forms dialog for managing live services. It shows two list boxes: the
 * services the user has installed and the ones the server offers, both read from the LiveManager.
 * Selecting an entry enables that group's action and support buttons. Install or uninstall asks
 * for confirmation, passes the service's SystemId to the manager's installer, then reloads both
 * lists from the manager. SetLiveEvent hooks connection changes, so a lost session closes the
 * dialog on the UI thread.
 */
namespace MibeTo.Application.Layer {
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;
  using MibeTo.Application.LiveService;
  using MibeTo.Controls;
  using MibeTo.Live.Framework;

  public class LiveServicePage : Form {
    #region [ constructor ]

    /// <summary>
    /// The order matters. InitializeComponent creates the group boxes whose sizes CreateControls
    /// reads. m_application must be set before CreateControls queries the LiveManager.
    /// SetButtonsState comes last because it reads the list boxes, which are null until
    /// CreateControls has run.
    /// </summary>
    internal LiveServicePage(IApplication application) {

      //--------------------------------------------
      // Layout management 
      //--------------------------------------------
      InitializeComponent();

      //--------------------------------------------
      // Class attribution 
      //--------------------------------------------
      m_application = application;

      ApplicationHelper.SetIcon(this);

      CreateControls();

      SetResourceString();

      // Both lists come out of SetLiveBox with SelectedIndex -1, so the dialog opens with all four
      // buttons disabled.
      SetButtonsState();
    }

    /// <summary>
    /// Replaces the designer placeholder captions such as "button1". Both support buttons share the
    /// same resource string.
    /// </summary>
    private void SetResourceString() {
      this.Text = m_application.GetResourceString("ADD_REM_TITLE");
      gpAvailableServices.Text = m_application.GetResourceString("ADD_REM_AVAILABLE_TITLE");
      gpInstalledServices.Text = m_application.GetResourceString("ADD_REM_UNINSTALL_TITLE");
      btnInstall.Text = m_application.GetResourceString("ADD_REM_INSTALL");
      btnUninstall.Text = m_application.GetResourceString("ADD_REM_UNINSTALL");
      btnSupport1.Text = m_application.GetResourceString("ADD_REM_SUPPORT");
      btnSupport2.Text = m_application.GetResourceString("ADD_REM_SUPPORT");
    }

    private void CreateControls() {

      //------------------------------------
      // Installed Service List
      //------------------------------------
      listInstalled = new MibeTo.Application.Component.LiveServiceListBox();
      listInstalled.Location = new Point(8, 24);
      listInstalled.BackColor = this.BackColor;
      // With the 504x208 group box, the list is (504 - 40 + 20) by (208 - 44), that is 484x164,
      // placed at (8, 24) inside the group.
      listInstalled.Size = new Size(gpInstalledServices.Width - 40 + 20, gpInstalledServices.Height - 44);
      listInstalled.Font = this.Font;
      gpInstalledServices.Controls.Add(listInstalled);

      // The cast to the concrete LiveManager is needed to reach UserServices and ServerServices.
      // Any other IApplication.LiveManager implementation would throw InvalidCastException here.
      ServiceCollection list = ((LiveManager)m_application.LiveManager).UserServices;
      SetLiveBox(listInstalled, list);

      //------------------------------------
      // Available Service List
      //------------------------------------
      listAvailable = new MibeTo.Application.Component.LiveServiceListBox();
      listAvailable.Location = new Point(8, 24);
      listAvailable.BackColor = this.BackColor;
      // This size is taken from gpInstalledServices, not gpAvailableServices. Both groups are
      // 504x208 in the designer, so the two lists match.
      listAvailable.Size = new Size(gpInstalledServices.Width - 40 + 20, gpInstalledServices.Height - 44);
      listAvailable.Font = this.Font;
      gpAvailableServices.Controls.Add(listAvailable);

      list = ((LiveManager)m_application.LiveManager).ServerServices;
      SetLiveBox(listAvailable, list);

      //------------------------------------
      // Actions
      //------------------------------------
      btnSupport1.Click += new EventHandler(Support_DoubleClick);
      btnSupport2.Click += new EventHandler(Support2_DoubleClick);
      btnUninstall.Click += new EventHandler(btnUninstall_Click);
      btnInstall.Click += new EventHandler(btnInstall_Click);
      listInstalled.SelectedIndexChanged += new EventHandler(listInstalled_SelectedIndexChanged);
      listAvailable.SelectedIndexChanged += new EventHandler(listAvailable_SelectedIndexChanged);

      //------------------------------------
      // Image
      //------------------------------------
      btnSupport1.Image = MibeTo.Controls.Helper.RessourceHelper.GetImage("MibeTo.Application.Resources.livesupport.gif");
      btnSupport2.Image = MibeTo.Controls.Helper.RessourceHelper.GetImage("MibeTo.Application.Resources.livesupport.gif");
      btnUninstall.Image = MibeTo.Controls.Helper.RessourceHelper.GetImage("MibeTo.Application.Resources.liveuninstall.gif");
      btnInstall.Image = MibeTo.Controls.Helper.RessourceHelper.GetImage("MibeTo.Application.Resources.liveinstall.gif");
    }

    /// <summary>
    /// Clears the selection first, then refills inside BeginUpdate/EndUpdate so the box repaints
    /// once rather than once per item. An empty collection leaves an empty box. Once the handlers
    /// are wired, the reset selection disables the matching buttons.
    /// </summary>
    private void SetLiveBox(MibeTo.Application.Component.LiveServiceListBox list, ServiceCollection services) {
      list.SelectedIndex = -1;
      list.BeginUpdate();
      list.Items.Clear();
      for (int i = 0; i < services.Count; i++) {
        list.Items.Add(services[i]);
      }
      list.EndUpdate();
    }

    #endregion

    #region [ dispose ]

    protected override void Dispose(bool disposing) {
      if (disposing) {
        if (components != null) {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #endregion

    #region [ member ]

    /// <summary>
    /// Support links open in the application's navigator window. If GetWindow returns null, the
    /// request is silently dropped.
    /// </summary>
    private void ShowSupport(ServiceDescription service) {
      INavigatorWindow window = (INavigatorWindow)m_application.GetWindow(WindowType.Navigator);
      if (window != null) {
        window.SetUrl(service.SupportUrl);
        window.Show();
      }
    }

    /// <summary>
    /// Returns the selected ServiceDescription, or null when nothing is selected (SelectedIndex
    /// -1). Every caller checks for null before acting.
    /// </summary>
    private ServiceDescription GetService(MibeTo.Application.Component.LiveServiceListBox list) {

      if (list.SelectedIndex > -1) {
        ServiceDescription service = (ServiceDescription)list.Items[list.SelectedIndex];
        return service;
      }

      return null;
    }

    #endregion

    #region [ event ]

    private void Support_DoubleClick(object sender, EventArgs e) {

      ServiceDescription service = GetService(listInstalled);
      if (service != null) {
        ShowSupport(service);
      }
    }

    private void Support2_DoubleClick(object sender, EventArgs e) {
      ServiceDescription service = GetService(listAvailable);
      if (service != null) {
        ShowSupport(service);
      }
    }

    /// <summary>
    /// Each group's pair of buttons follows its own list only. For example, a selection in
    /// listAvailable enables Install and the second support button but leaves Uninstall disabled.
    /// </summary>
    private void SetButtonsState() {
      if (listAvailable.SelectedIndex > -1) {
        btnSupport2.Enabled = true;
        btnInstall.Enabled = true;
      }
      else {
        btnSupport2.Enabled = false;
        btnInstall.Enabled = false;
      }

      if (listInstalled.SelectedIndex > -1) {
        btnSupport1.Enabled = true;
        btnUninstall.Enabled = true;
      }
      else {
        btnSupport1.Enabled = false;
        btnUninstall.Enabled = false;
      }
    }

    #endregion

    #region [ Windows Form Designer generated code ] 

    /// <summary>
    /// Both group boxes are 504x208, at y 40 and y 264, and each holds its two buttons at the same
    /// local positions. Images and captions are set later by CreateControls and SetResourceString.
    /// </summary>
    private void InitializeComponent() {

      this.panCommandBars = new System.Windows.Forms.Panel();
      this.gpInstalledServices = new System.Windows.Forms.GroupBox();
      this.btnUninstall = new MibeTo.Controls.OCButton();
      this.gpAvailableServices = new System.Windows.Forms.GroupBox();
      this.btnInstall = new MibeTo.Controls.OCButton();
      this.btnSupport2 = new MibeTo.Controls.OCButton();
      this.btnSupport1 = new MibeTo.Controls.OCButton();
      gpInstalledServices.SuspendLayout();
      gpAvailableServices.SuspendLayout();
      this.SuspendLayout();

      //--------------------------------------
      // $PAGE_title
      //--------------------------------------
      this.Text = "Gestion des services Live";
      this.Name = "LiveServicePage";
      this.StartPosition = FormStartPosition.CenterParent;
      this.ShowInTaskbar = false;
      this.BackColor = Color.WhiteSmoke;
      this.SizeGripStyle = SizeGripStyle.Hide;
      this.MinimizeBox = false;
      this.MaximizeBox = false;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
      this.ClientSize = new System.Drawing.Size(520, 478);
      this.MinimumSize = new System.Drawing.Size(528, 512);
      this.MaximumSize = new System.Drawing.Size(528, 512);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)(FontStyle.Regular)), ((System.Drawing.GraphicsUnit)(GraphicsUnit.Point)), ((System.Byte)(0)));

      //--------------------------------------
      // $CONTROL panCommandBars
      //--------------------------------------
      this.panCommandBars.BackColor = System.Drawing.Color.Gray;
      this.panCommandBars.Dock = System.Windows.Forms.DockStyle.Top;
      this.panCommandBars.Location = new System.Drawing.Point(0, 0);
      this.panCommandBars.Name = "panCommandBars";
      this.panCommandBars.Size = new System.Drawing.Size(520, 26);
      this.panCommandBars.TabIndex = 7;

      //--------------------------------------
      // $CONTROL gpInstalledServices
      //--------------------------------------
      this.gpInstalledServices.Controls.Add(this.btnSupport1);
      this.gpInstalledServices.Controls.Add(this.btnUninstall);
      this.gpInstalledServices.Location = new System.Drawing.Point(8, 40);
      this.gpInstalledServices.Name = "gpInstalledServices";
      this.gpInstalledServices.Size = new System.Drawing.Size(504, 208);
      this.gpInstalledServices.TabIndex = 8;
      this.gpInstalledServices.TabStop = false;
      this.gpInstalledServices.Text = "Services installés";

      //--------------------------------------
      // $CONTROL btnUninstall
      //--------------------------------------
      this.btnUninstall.BackColor = System.Drawing.Color.Transparent;
      this.btnUninstall.Cursor = System.Windows.Forms.Cursors.Hand;
      this.btnUninstall.DialogResult = System.Windows.Forms.DialogResult.None;
      this.btnUninstall.Image = null;
      this.btnUninstall.Location = new System.Drawing.Point(248, 176);
      this.btnUninstall.Name = "btnUninstall";
      this.btnUninstall.Size = new System.Drawing.Size(96, 24);
      this.btnUninstall.TabIndex = 0;
      this.btnUninstall.Text = "button1";

      //--------------------------------------
      // $CONTROL gpAvailableServices
      //--------------------------------------
      this.gpAvailableServices.Controls.Add(this.btnSupport2);
      this.gpAvailableServices.Controls.Add(this.btnInstall);
      this.gpAvailableServices.Location = new System.Drawing.Point(8, 264);
      this.gpAvailableServices.Name = "gpAvailableServices";
      this.gpAvailableServices.Size = new System.Drawing.Size(504, 208);
      this.gpAvailableServices.TabIndex = 9;
      this.gpAvailableServices.TabStop = false;
      this.gpAvailableServices.Text = "Services disponibles";

      //--------------------------------------
      // $CONTROL btnInstall
      //--------------------------------------
      this.btnInstall.BackColor = System.Drawing.Color.Transparent;
      this.btnInstall.Cursor = System.Windows.Forms.Cursors.Hand;
      this.btnInstall.DialogResult = System.Windows.Forms.DialogResult.None;
      this.btnInstall.Image = null;
      this.btnInstall.Location = new System.Drawing.Point(248, 176);
      this.btnInstall.Name = "btnInstall";
      this.btnInstall.Size = new System.Drawing.Size(96, 24);
      this.btnInstall.TabIndex = 2;
      this.btnInstall.Text = "button4";

      //--------------------------------------
      // $CONTROL btnSupport2
      //--------------------------------------
      this.btnSupport2.BackColor = System.Drawing.Color.Transparent;
      this.btnSupport2.Cursor = System.Windows.Forms.Cursors.Hand;
      this.btnSupport2.DialogResult = System.Windows.Forms.DialogResult.None;
      this.btnSupport2.Image = null;
      this.btnSupport2.Location = new System.Drawing.Point(360, 176);
      this.btnSupport2.Name = "btnSupport2";
      this.btnSupport2.Size = new System.Drawing.Size(136, 24);
      this.btnSupport2.TabIndex = 3;
      this.btnSupport2.Text = "button3";

      //--------------------------------------
      // $CONTROL btnSupport1
      //--------------------------------------
      this.btnSupport1.BackColor = System.Drawing.Color.Transparent;
      this.btnSupport1.Cursor = System.Windows.Forms.Cursors.Hand;
      this.btnSupport1.DialogResult = System.Windows.Forms.DialogResult.None;
      this.btnSupport1.Image = null;
      this.btnSupport1.Location = new System.Drawing.Point(360, 176);
      this.btnSupport1.Name = "btnSupport1";
      this.btnSupport1.Size = new System.Drawing.Size(136, 24);
      this.btnSupport1.TabIndex = 1;
      this.btnSupport1.Text = "button2";

      //--------------------------------------
      // $CONTROL LiveServicePage 
      //--------------------------------------
      this.Controls.Add(this.gpAvailableServices);
      this.Controls.Add(this.gpInstalledServices);
      this.Controls.Add(this.panCommandBars);
      gpInstalledServices.ResumeLayout(false);
      gpAvailableServices.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion

    #region [ variable ]

    /// <summary>
    /// Source of resource strings, windows, message boxes and the LiveManager. It is set once in
    /// the constructor.
    /// </summary>
    private IApplication m_application;
    /// <summary>
    /// Stays null until CreateControls runs, so nothing may touch either list before then.
    /// </summary>
    private MibeTo.Application.Component.LiveServiceListBox listInstalled = null;
    private MibeTo.Application.Component.LiveServiceListBox listAvailable = null;
    private System.Windows.Forms.GroupBox gpInstalledServices;
    private MibeTo.Controls.OCButton btnUninstall;
    private System.Windows.Forms.GroupBox gpAvailableServices;
    private MibeTo.Controls.OCButton btnInstall;
    private MibeTo.Controls.OCButton btnSupport2;
    private MibeTo.Controls.OCButton btnSupport1;
    internal System.Windows.Forms.Panel panCommandBars;
    private System.ComponentModel.Container components = null;

    #endregion

    private void listInstalled_SelectedIndexChanged(object sender, EventArgs e) {
      SetButtonsState();
    }

    private void listAvailable_SelectedIndexChanged(object sender, EventArgs e) {
      SetButtonsState();
    }

    /// <summary>
    /// The wait cursor is restored after Uninstall returns. Installer failures are caught inside
    /// Uninstall, so they do not skip the reset.
    /// </summary>
    private void btnUninstall_Click(object sender, EventArgs e) {
      SwitchCursor(true);
      Uninstall();
      SwitchCursor(false);
    }

    private void btnInstall_Click(object sender, EventArgs e) {
      SwitchCursor(true);
      Install();
      SwitchCursor(false);
    }

    /// <summary>
    /// DoEvents pumps pending window messages so the cursor change shows before the blocking
    /// installer call starts.
    /// </summary>
    private void SwitchCursor(bool wait) {
      
      if (wait) {
        this.Cursor = Cursors.WaitCursor;
      }
      else {
        this.Cursor = Cursors.Default;
      }

      System.Windows.Forms.Application.DoEvents();
    }

    /// <summary>
    /// Does nothing without a selection or when the user answers No. After a Yes it calls the
    /// installer, reports any exception, and reloads both lists so the boxes match the manager
    /// whether the call succeeded or not.
    /// </summary>
    private void Install() {

      ServiceDescription service = GetService(listAvailable);

      if (service == null) {
        return;
      }

      // The service name is substituted into the localized confirmation template.
      DialogResult result = m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"), Utility.Format(m_application.GetResourceString("ADD_REM_MSG_INSTALL"), service.Name), MessageBoxIcon.Question, MessageBoxButtons.YesNo);
      if (result == DialogResult.Yes) {
        IServiceInstaller installer = m_application.LiveManager.GetInstaller();

        if (installer != null) {
          // Le service injoignable ou qui refuse : les listes restent celles du gestionnaire.
          try {
            installer.Install(service.SystemId);
          }
          catch (Exception e) {
            EventLog.Write(e);
            m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"), m_application.GetResourceString("MSG_LIVE_SERVER_ERROR"), MessageBoxIcon.Error, MessageBoxButtons.OK);
          }
          // Reloading also clears both selections, so the buttons return to disabled after each
          // attempt.
          SetLiveBox(listInstalled, ((LiveManager)m_application.LiveManager).UserServices);
          SetLiveBox(listAvailable, ((LiveManager)m_application.LiveManager).ServerServices);
        }
      }
    }

    /// <summary>
    /// Mirror of Install, working on the installed list and calling Uninstall with the same
    /// SystemId.
    /// </summary>
    private void Uninstall() {

      ServiceDescription service = GetService(listInstalled);

      if (service == null) {
        return;
      }

      DialogResult result = m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"), Utility.Format(m_application.GetResourceString("ADD_REM_MSG_UNINSTALL"), service.Name), MessageBoxIcon.Question, MessageBoxButtons.YesNo);
      if (result == DialogResult.Yes) {
        IServiceInstaller installer = m_application.LiveManager.GetInstaller();

        if (installer != null) {
          // Le service injoignable ou qui refuse : les listes restent celles du gestionnaire.
          try {
            installer.Uninstall(service.SystemId);
          }
          catch (Exception e) {
            EventLog.Write(e);
            m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"), m_application.GetResourceString("MSG_LIVE_SERVER_ERROR"), MessageBoxIcon.Error, MessageBoxButtons.OK);
          }
          SetLiveBox(listInstalled, ((LiveManager)m_application.LiveManager).UserServices);
          SetLiveBox(listAvailable, ((LiveManager)m_application.LiveManager).ServerServices);
        }
      }
    }

    /// <summary>
    /// Subscriptions accumulate, so callers must pair enable with disable. Each true adds another
    /// handler. Removal works with a new delegate because delegates compare equal by target and
    /// method.
    /// </summary>
    internal void SetLiveEvent(bool enable) {
      if (enable) {
        m_application.LiveManager.ConnectionStateChanged += new EventHandler(this.OnLiveConnectionChanged);
      }
      else {
        m_application.LiveManager.ConnectionStateChanged -= new EventHandler(this.OnLiveConnectionChanged);
      }
    }

    /// <summary>
    /// The dialog opens only once connected; a session lost meanwhile (found by the keep-alive,
    /// on its timer's thread) empties both lists, so the dialog says so and closes, on its own
    /// thread.
    /// </summary>
    private void OnLiveConnectionChanged(object sender, System.EventArgs e) {
      // Any state other than Connected counts as lost. BeginInvoke needs a window handle, so
      // nothing happens before the handle exists.
      if (m_application.LiveManager.State != ConnectionState.Connected && this.IsHandleCreated) {
        this.BeginInvoke(new MethodInvoker(this.OnSessionLost));
      }
    }

    private void OnSessionLost() {
      // The Visible check lets a second queued call after Close find the form hidden and do
      // nothing, instead of showing the message twice.
      if (this.Visible) {
        m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"), m_application.GetResourceString("MSG_LIVE_DISCONNECTED"), MessageBoxIcon.Information, MessageBoxButtons.OK);
        this.Close();
      }
    }
  }
}
