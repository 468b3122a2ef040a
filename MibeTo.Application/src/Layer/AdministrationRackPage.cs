/*
 * Runs the rack administration dialog, where the user picks a rack from a list, edits its size,
 * spacing, naming, type, start legend position and priority, previews it in a RackBuilerComponent,
 * and creates, saves, duplicates or deletes it. The constructor builds the designer controls, then
 * CreateControls adds the buttons and combos, fills the rack list and wires the handlers, and
 * finally the command bar and localized texts are applied. Picking an entry in cmbRackList builds
 * a fresh RackBuilder in rb, copies its rack into the controls and hands it to the preview
 * component. Slider and combo handlers then push each change straight into that component while
 * the updating flag is false. Index 0 of the list always holds an EmptyRack placeholder that means
 * "new rack", and every list reload detaches the selection handler so that only the final,
 * deliberate selection runs it.
 */
namespace MibeTo.Application.Layer {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using MibeTo.Framework;
	using MibeTo.Framework.Core;
	using MibeTo.Controls;
	using MibeTo.Controls.Helper;
	using MibeTo.Application.Component;
	using MibeTo.Application;

	/// <summary>
	/// Description résumée de AdministrationRackPage.
	/// </summary>
	public class AdministrationRackPage : System.Windows.Forms.Form {
		/// <summary>
		/// Prefix for every lblMessage text; both text and icon are aligned middle-left, so these
		/// spaces push the words past the status icon drawn at the left edge.
		/// </summary>
		private const string SPACE = "      ";

		#region declaration
		private System.Windows.Forms.Panel panelTop;
		private System.Windows.Forms.Panel panel1;
		private MibeTo.Controls.OCButton btnClose;
		/// <summary>
		/// Source of resource strings, settings, the active cellar and message boxes; it must be
		/// set before CreateControls runs, since that method reads all of these.
		/// </summary>
		private IApplication m_application;
		private System.Windows.Forms.Label lblMessage; 
		/// <summary>
		/// Status icons for lblMessage, filled in CreateControls; the code sets index 0 with normal
		/// messages and index 1 with error messages.
		/// </summary>
		private System.Windows.Forms.ImageList m_imageList;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.GroupBox gpOptions;
		private System.Windows.Forms.TrackBar tbColumns;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TrackBar tbColumnInterval;
		private System.Windows.Forms.TrackBar tbRowInterval;
		private System.Windows.Forms.TrackBar tbRows;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private MibeTo.Controls.OCComboBox cmbrackType;
		/// <summary>
		/// Fills the naming, rack type and start legend position combos, and converts between their
		/// selections and the values stored on a rack.
		/// </summary>
		private ComboBoxEnumHelper m_cbHelper = new ComboBoxEnumHelper();
		private MibeTo.Controls.OCComboBox cmbNamingType;
		private MibeTo.Controls.OCComboBox cmbStartLegendPositionType;
		private System.Windows.Forms.Label label8;
		private MibeTo.Controls.OCButton btnCreate = null;
		private MibeTo.Controls.OCButton btnSave = null;
		private MibeTo.Controls.OCButton btnApply = null;
		private MibeTo.Controls.OCButton btnDelete = null;
		private MibeTo.Controls.OCComboBox cmbRackList;
		/// <summary>
		/// Command bar hosted in panelTop; its RequestHelp event opens the help page.
		/// </summary>
		private DefaultCommandBarManager m_default = null;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label lblPriority;
		private System.Windows.Forms.TrackBar tbPriority;
		private System.Windows.Forms.Label startLegendPosition;
		/// <summary>
		/// Created in CreateControls next to the rack list; SetControlsEnabled turns it on only
		/// while a real rack is being edited.
		/// </summary>
		private MibeTo.Controls.OCButton duplicate;
		/// <summary>
		/// Shows the current numeric value of a slider while it moves; see tb_ValueChanged.
		/// </summary>
		private System.Windows.Forms.ToolTip m_tips = new ToolTip();
		[DllImport("user32.dll")]
		private static extern int LockWindowUpdate(int hwndLock);
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Preview and editor docked in panel2; it receives rb through SetDataSource and is where
		/// rows, columns, spacing, names and priority are applied before saving.
		/// </summary>
		private MibeTo.Application.Component.RackBuilerComponent rackComponent = null;
		/// <summary>
		/// Replaced on every rack list selection: built on the active cellar when the placeholder
		/// is chosen, and around the chosen Rack otherwise.
		/// </summary>
		private RackBuilder rb = null;
		/// <summary>
		/// Starts true, so the OnSelect handlers ignore changes until BindBuilderDataToUI first
		/// finishes; it is set again while rack values are copied into the controls, so those
		/// copies are not sent back to the preview component.
		/// </summary>
		private bool updating = true;
		#endregion
		#region constructor
		/// <summary>
		/// InitializeComponent must come first because CreateControls adds controls to the panels
		/// and group box it creates; SetResourceString comes last so localized texts replace the
		/// designer defaults.
		/// </summary>
		internal AdministrationRackPage(IApplication application) {
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
			this.m_application = application;
			this.CreateControls();
			ApplicationHelper.SetIcon(this);

			m_default = new DefaultCommandBarManager(application, this.panelTop);
			m_default.Perform();
			m_default.RequestHelp += new EventHandler(m_default_RequestHelp);

			this.SetResourceString();
		}
		#endregion
		/// <summary>
		/// Définit la valeur de la propriété
		/// </summary>
		private void SetResourceString() {
			// Both spacing labels, label7 for columns and label2 for rows, use the same
			// ADM_RACK_SPACE string.
			this.Text = m_application.GetResourceString("ADM_RACK_TITLE");
			this.gpOptions.Text = m_application.GetResourceString("ADM_RACK_OPTIONS");

			this.label6.Text = m_application.GetResourceString("ADM_RACK_COLUMN");
			this.label7.Text = m_application.GetResourceString("ADM_RACK_SPACE");
			this.label3.Text = m_application.GetResourceString("ADM_RACK_ROW");
			this.label2.Text = m_application.GetResourceString("ADM_RACK_SPACE");
			this.label4.Text = m_application.GetResourceString("ADM_RACK_LEGEND");
			this.label5.Text = m_application.GetResourceString("ADM_RACK_TYPE");
			this.lblPriority.Text = m_application.GetResourceString("ADM_RACK_PRIORITY");

			this.startLegendPosition.Text = m_application.GetResourceString("ADM_RACK_START_LEGEND_TYPE");
		}

		/// <summary>
		/// Gets the UI limits.
		/// </summary>
		/// <returns></returns>
		private int GetUILimits() {
			// Upper bound for the row, column and both spacing sliders, also used to refuse racks
			// on selection: 50 when the Env/bpl setting equals "1", 26 otherwise. For example, a
			// rack with 30 columns is refused under 26 and accepted under 50.
			if (m_application.AppSettings["Env"]["bpl"] == "1")
				return 50;
			return 26;
		}

		/// <summary>
		/// Builds the UI.
		/// </summary>
		private void CreateControls() {
			// Builds the controls not made by the designer, sets slider limits and tooltips, fills
			// the combos and rack list, and only then wires the editing handlers, so that filling
			// and the first selection trigger none of them.
			this.pictureBox1.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.adminlegend.gif");
			m_imageList = new ImageList();
			m_imageList.Images.Add( RessourceHelper.GetImage("MibeTo.Application.Resources.1.gif"));
			m_imageList.Images.Add( RessourceHelper.GetImage("MibeTo.Application.Resources.2.gif"));
			m_imageList.Images.Add( RessourceHelper.GetImage("MibeTo.Application.Resources.3.gif"));
			lblMessage.TextAlign = ContentAlignment.MiddleLeft;
			lblMessage.ImageAlign = ContentAlignment.MiddleLeft;
			lblMessage.ImageList = m_imageList;
			this.lblMessage.Text = SPACE + this.m_application.GetResourceString("ADM_RACK_PLEASE") ;
			this.lblMessage.ImageIndex = 0;

			// Initial builder on the active cellar; the preview component gets no data source
			// until a rack list selection is handled.
			rb = new RackBuilder(this.m_application.ActiveCellar);
			rackComponent = new RackBuilerComponent();
			rackComponent.Dock = DockStyle.Fill;
			panel2.Controls.Add(rackComponent);

			// These tooltip handlers are not guarded by updating, so the value tooltip also
			// refreshes when BindBuilderDataToUI sets a slider.
			this.tbColumnInterval.ValueChanged += new System.EventHandler(this.tb_ValueChanged);
			this.tbColumns.ValueChanged += new System.EventHandler(this.tb_ValueChanged);
			this.tbRowInterval.ValueChanged += new System.EventHandler(this.tb_ValueChanged);
			this.tbRows.ValueChanged += new System.EventHandler(this.tb_ValueChanged);
			this.tbPriority.ValueChanged += new System.EventHandler(this.tb_ValueChanged);

			// The designer sets Maximum 20 on all five sliders; only the four size sliders are
			// widened here, so priority stays within 1..20, matching the Order > 20 test in
			// cmbRackList_SelectedIndexChanged. Maxima of at most 50 also keep every
			// Convert.ToByte of a slider value within 0..255.
			int max = this.GetUILimits();
			this.tbColumnInterval.Maximum = max;
			this.tbColumns.Maximum = max;
			this.tbRowInterval.Maximum = max;
			this.tbRows.Maximum = max;

			// Tooltip delays in milliseconds: shown after 100, hidden after 3000.
			this.m_tips.ShowAlways = true;
			this.m_tips.AutoPopDelay = 3000;
			this.m_tips.ReshowDelay = 100;
			this.m_tips.InitialDelay = 100;
			
			OCToolTip opTips = null;
			opTips = new OCToolTip(m_application.GetResourceString("WIN_ADM_RACK_TIP_CAPTION"), m_application.GetResourceString("ADM_RACK_TYPE1"), null);
			ToolTipHelper.Set(label2, opTips);
			opTips = new OCToolTip(m_application.GetResourceString("WIN_ADM_RACK_TIP_CAPTION"), m_application.GetResourceString("ADM_RACK_TYPE2"), null);
			ToolTipHelper.Set(label7, opTips);
			opTips = new OCToolTip(m_application.GetResourceString("WIN_ADM_RACK_TIP_CAPTION"), m_application.GetResourceString("ADM_RACK_TYPE3"), null);
			ToolTipHelper.Set(label4, opTips);
			opTips = new OCToolTip(m_application.GetResourceString("WIN_ADM_RACK_TIP_CAPTION"), m_application.GetResourceString("ADM_RACK_TYPE4"), null);
			ToolTipHelper.Set(label5, opTips);
			opTips = new OCToolTip(m_application.GetResourceString("WIN_ADM_RACK_TIP_CAPTION"), m_application.GetResourceString("ADM_RACK_TYPE6"), null);
			ToolTipHelper.Set(lblPriority, opTips);
	
			// Small image button beside the rack list in panel1; it starts disabled because no
			// real rack is selected yet.
			this.duplicate = new OCButton();
			this.duplicate.Anchor = AnchorStyles.Top|AnchorStyles.Left;
			this.duplicate.Location = new System.Drawing.Point(232, 30);
			this.duplicate.Name = "duplicate";
			this.duplicate.Size = new System.Drawing.Size(24, 24);
			this.duplicate.TabIndex = 18;
			this.duplicate.Enabled = false;
			this.duplicate.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.duplicaterack.gif");
			duplicate.Click += new System.EventHandler(this.OnDuplicateClick);
			this.panel1.Controls.Add(this.duplicate);

			opTips = new OCToolTip(m_application.GetResourceString("DUPLICATE_RACK"), null, null);
			ToolTipHelper.Set(duplicate, opTips);

			this.btnCreate = new OCButton();
			this.btnCreate.Anchor = AnchorStyles.Bottom|AnchorStyles.Left;
			// Placed 32 pixels above the bottom of gpOptions (392 - 32 = 360) and anchored to the
			// bottom, so it follows the group box when the form is resized.
			this.btnCreate.Location = new System.Drawing.Point(8, this.gpOptions.Height-32);
			this.btnCreate.Name = "btnCreate";
			this.btnCreate.Size = new System.Drawing.Size(80, 24);
			this.btnCreate.TabIndex = 18;
			this.btnCreate.Text = m_application.GetResourceString("ADM_RACK_CREATE"); 
			this.btnCreate.Enabled = false;
			this.btnCreate.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.new.gif");
			this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
			this.gpOptions.Controls.Add(this.btnCreate);

			this.btnApply = new OCButton();
			this.btnApply.Anchor = AnchorStyles.Bottom|AnchorStyles.Left;
			this.btnApply.Location = new System.Drawing.Point(144, this.gpOptions.Height-32);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(90, 24);
			this.btnApply.TabIndex = 19;
			this.btnApply.Text = m_application.GetResourceString("ADM_RACK_PREVIEW");
			this.btnApply.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.apply.gif");
			btnApply.Click += new System.EventHandler(this.btnApply_Click);
			btnApply.Enabled = false;
			opTips = new OCToolTip(m_application.GetResourceString("WIN_ADM_RACK_TIP_CAPTION"), m_application.GetResourceString("ADM_RACK_TYPE5"), null);
			ToolTipHelper.Set(btnApply, opTips);

			this.btnSave = new OCButton();
			this.btnSave.Anchor = AnchorStyles.Bottom|AnchorStyles.Right;
			this.btnSave.Location = new System.Drawing.Point(140, this.gpOptions.Height-32);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(100, 24);
			this.btnSave.TabIndex = 18;
			this.btnSave.Text = m_application.GetResourceString("BTN_SAVE"); 
			this.btnSave.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.save.gif");
			this.btnSave.Enabled = false;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.gpOptions.Controls.Add(this.btnSave);
			// The preview button is hidden; size and spacing changes reach the component through
			// the live OnSelect handlers instead.
			this.btnApply.Visible = false;

			this.btnClose = new OCButton();
			this.btnClose.Anchor = AnchorStyles.Bottom|AnchorStyles.Right;
			// Fixed position in the form's client area (648 x 541), anchored bottom-right so it
			// stays in the corner when the form grows.
			this.btnClose.Location = new System.Drawing.Point(542, 502);
			this.btnClose.Size = new System.Drawing.Size(80, 24);
			this.btnClose.Name="btnClose";
			this.btnClose.TabIndex = 4;
			this.btnClose.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.close.gif");
			this.btnClose.Text = m_application.GetResourceString("BTN_CLOSE");
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.Controls.Add(btnClose);

			this.btnDelete = new OCButton();
			this.btnDelete.Anchor = AnchorStyles.Bottom|AnchorStyles.Right;
			this.btnDelete.Location = new System.Drawing.Point(442, 502);
			this.btnDelete.Size = new System.Drawing.Size(90, 24);
			this.btnDelete.Name="btnDelete";
			this.btnDelete.TabIndex = 5;
			this.btnDelete.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.delete.gif");
			this.btnDelete.Text = m_application.GetResourceString("BTN_DELETE");
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.btnDelete.Enabled = false;
			this.Controls.Add(btnDelete);

			this.cmbNamingType = new MibeTo.Controls.OCComboBox();
			this.cmbNamingType.DropDownWidth = 250;
			this.cmbNamingType.Location = new System.Drawing.Point(88, 226);
			this.cmbNamingType.Name = "cmbNamingType";
			this.cmbNamingType.Size = new System.Drawing.Size(144, 21);
			this.cmbNamingType.TabIndex = 15;
			this.gpOptions.Controls.Add(this.cmbNamingType);

			this.cmbStartLegendPositionType = new MibeTo.Controls.OCComboBox();
			this.cmbStartLegendPositionType.DropDownWidth = 250;
			this.cmbStartLegendPositionType.Location = new System.Drawing.Point(88, 256);
			this.cmbStartLegendPositionType.Name = "cmbStartLegendPositionType";
			this.cmbStartLegendPositionType.Size = new System.Drawing.Size(144, 21);
			this.cmbStartLegendPositionType.TabIndex = 15;
			this.gpOptions.Controls.Add(this.cmbStartLegendPositionType);

			this.cmbrackType = new MibeTo.Controls.OCComboBox();
			this.cmbrackType.DropDownWidth = 250;
			this.cmbrackType.Location = new System.Drawing.Point(88, 288);
			this.cmbrackType.Name = "cmbrackType";
			this.cmbrackType.Size = new System.Drawing.Size(144, 21);
			this.cmbrackType.TabIndex = 16;
			this.gpOptions.Controls.Add(this.cmbrackType);

			// The combos are filled here, before their SelectedIndexChanged handlers are attached
			// further down, so filling them calls no OnSelect handler.
			m_cbHelper.PushLegend(this.cmbNamingType, m_application);
			m_cbHelper.PushRackType(this.cmbrackType, m_application);
			m_cbHelper.PushStartLegendPositionType(this.cmbStartLegendPositionType, m_application);

			// DropDownList style allows only listed entries; LoadRacksList keeps the EmptyRack
			// placeholder at index 0.
			this.cmbRackList = new MibeTo.Controls.OCComboBox();
			this.cmbRackList.Location = new System.Drawing.Point(8, 32);
			this.cmbRackList.Name = "cmbRackList";
			this.cmbRackList.Size = new System.Drawing.Size(220, 21);
			this.cmbRackList.TabIndex = 0;
			this.cmbRackList.DropDownStyle = ComboBoxStyle.DropDownList;
			this.panel1.Controls.Add(this.cmbRackList);
			
			// The list handler is attached only after this first selection, so choosing the
			// placeholder here does not run cmbRackList_SelectedIndexChanged and the editing
			// controls keep their designer values.
			this.LoadRacksList();
			this.SelectWorkingRack(null);
			// The name reaches the component on Leave, not on every keystroke.
			this.txtName.Leave += new EventHandler(this.OnNameChanged);
			this.cmbStartLegendPositionType.SelectedIndexChanged += new EventHandler(OnSelectStartLegendPositionType);
			this.cmbrackType.SelectedIndexChanged += new EventHandler(OnSelectRackType);
			this.cmbNamingType.SelectedIndexChanged += new EventHandler(OnSelectNamingType);
			this.cmbRackList.SelectedIndexChanged += new EventHandler(this.cmbRackList_SelectedIndexChanged);
			this.tbColumnInterval.ValueChanged +=new EventHandler(OnSelectInterval);
			this.tbRowInterval.ValueChanged +=new EventHandler(OnSelectInterval);
			this.tbRows.ValueChanged += new EventHandler(OnSelectRowCount);
			this.tbColumns.ValueChanged += new EventHandler(OnSelectColumnCount);
			this.tbPriority.ValueChanged += new EventHandler(OnSelectPriority);
		}

		/// <summary>
		/// Passes a refresh request on to the preview component for callers inside the assembly.
		/// </summary>
		internal void ForceToRefresh() {
			this.rackComponent.ForceToRefresh();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Only the designer container is disposed here; the controls added to Controls
			// collections are disposed by base.Dispose along with the form.
			if( disposing ) {
				if(components != null) 					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.tbColumns = new System.Windows.Forms.TrackBar();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.tbColumnInterval = new System.Windows.Forms.TrackBar();
			this.tbRowInterval = new System.Windows.Forms.TrackBar();
			this.tbRows = new System.Windows.Forms.TrackBar();
			this.txtName = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label8 = new System.Windows.Forms.Label();
			this.gpOptions = new System.Windows.Forms.GroupBox();
			this.startLegendPosition = new System.Windows.Forms.Label();
			this.lblPriority = new System.Windows.Forms.Label();
			this.tbPriority = new System.Windows.Forms.TrackBar();
			this.panel2 = new System.Windows.Forms.Panel();
			this.lblMessage = new System.Windows.Forms.Label();
			this.panelTop = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.tbColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbColumnInterval)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbRowInterval)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbRows)).BeginInit();
			this.gpOptions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbPriority)).BeginInit();
			this.panelTop.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbColumns
			// 
			this.tbColumns.Location = new System.Drawing.Point(88, 56);
			this.tbColumns.Maximum = 20;
			this.tbColumns.Minimum = 1;
			this.tbColumns.Name = "tbColumns";
			this.tbColumns.Size = new System.Drawing.Size(152, 42);
			this.tbColumns.TabIndex = 0;
			this.tbColumns.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.tbColumns.Value = 1;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 64);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(80, 23);
			this.label6.TabIndex = 5;
			this.label6.Text = "Colonne ";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 104);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(80, 23);
			this.label7.TabIndex = 7;
			this.label7.Tag = "";
			this.label7.Text = "Interval ";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 184);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 23);
			this.label2.TabIndex = 9;
			this.label2.Tag = "";
			this.label2.Text = "Interval";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 144);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 23);
			this.label3.TabIndex = 11;
			this.label3.Text = "Ligne ";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbColumnInterval
			// 
			this.tbColumnInterval.Location = new System.Drawing.Point(88, 96);
			this.tbColumnInterval.Maximum = 20;
			this.tbColumnInterval.Minimum = 1;
			this.tbColumnInterval.Name = "tbColumnInterval";
			this.tbColumnInterval.Size = new System.Drawing.Size(152, 42);
			this.tbColumnInterval.TabIndex = 6;
			this.tbColumnInterval.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.tbColumnInterval.Value = 1;
			// 
			// tbRowInterval
			// 
			this.tbRowInterval.Location = new System.Drawing.Point(88, 176);
			this.tbRowInterval.Maximum = 20;
			this.tbRowInterval.Minimum = 1;
			this.tbRowInterval.Name = "tbRowInterval";
			this.tbRowInterval.Size = new System.Drawing.Size(152, 42);
			this.tbRowInterval.TabIndex = 8;
			this.tbRowInterval.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.tbRowInterval.Value = 1;
			// 
			// tbRows
			// 
			this.tbRows.Location = new System.Drawing.Point(88, 136);
			this.tbRows.Maximum = 20;
			this.tbRows.Minimum = 1;
			this.tbRows.Name = "tbRows";
			this.tbRows.Size = new System.Drawing.Size(152, 42);
			this.tbRows.TabIndex = 10;
			this.tbRows.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.tbRows.Value = 1;
			// 
			// txtName
			// 
			this.txtName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtName.Location = new System.Drawing.Point(8, 24);
			this.txtName.MaxLength = 50;
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(224, 21);
			this.txtName.TabIndex = 12;
			this.txtName.Text = "Nom de l\'emplacement";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 224);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 23);
			this.label4.TabIndex = 13;
			this.label4.Text = "Légende";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 288);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(80, 23);
			this.label5.TabIndex = 14;
			this.label5.Text = "Type";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.pictureBox1.Location = new System.Drawing.Point(268, 408);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(164, 40);
			this.pictureBox1.TabIndex = 14;
			this.pictureBox1.TabStop = false;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 8);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(240, 16);
			this.label8.TabIndex = 13;
			this.label8.Text = "Séléctionner l\'emplacement dans la liste";
			// 
			// gpOptions
			// 
			this.gpOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Bottom)));
			this.gpOptions.Controls.Add(this.startLegendPosition);
			this.gpOptions.Controls.Add(this.lblPriority);
			this.gpOptions.Controls.Add(this.tbPriority);
			this.gpOptions.Controls.Add(this.label5);
			this.gpOptions.Controls.Add(this.label4);
			this.gpOptions.Controls.Add(this.txtName);
			this.gpOptions.Controls.Add(this.label3);
			this.gpOptions.Controls.Add(this.tbRows);
			this.gpOptions.Controls.Add(this.label2);
			this.gpOptions.Controls.Add(this.tbRowInterval);
			this.gpOptions.Controls.Add(this.label7);
			this.gpOptions.Controls.Add(this.tbColumnInterval);
			this.gpOptions.Controls.Add(this.label6);
			this.gpOptions.Controls.Add(this.tbColumns);
			this.gpOptions.Location = new System.Drawing.Point(8, 56);
			this.gpOptions.Name = "gpOptions";
			this.gpOptions.Size = new System.Drawing.Size(248, 392);
			this.gpOptions.TabIndex = 12;
			this.gpOptions.TabStop = false;
			this.gpOptions.Text = "Options";
			// 
			// startLegendPosition
			// 
			this.startLegendPosition.Location = new System.Drawing.Point(8, 256);
			this.startLegendPosition.Name = "startLegendPosition";
			this.startLegendPosition.Size = new System.Drawing.Size(80, 23);
			this.startLegendPosition.TabIndex = 17;
			this.startLegendPosition.Text = "#position";
			this.startLegendPosition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblPriority
			// 
			this.lblPriority.Location = new System.Drawing.Point(8, 320);
			this.lblPriority.Name = "lblPriority";
			this.lblPriority.Size = new System.Drawing.Size(80, 23);
			this.lblPriority.TabIndex = 16;
			this.lblPriority.Tag = "";
			this.lblPriority.Text = "Priorité";
			this.lblPriority.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbPriority
			// 
			this.tbPriority.Location = new System.Drawing.Point(88, 312);
			this.tbPriority.Maximum = 20;
			this.tbPriority.Minimum = 1;
			this.tbPriority.Name = "tbPriority";
			this.tbPriority.Size = new System.Drawing.Size(152, 42);
			this.tbPriority.TabIndex = 15;
			this.tbPriority.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.tbPriority.Value = 1;
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel2.Location = new System.Drawing.Point(264, 8);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(350, 394);
			this.panel2.TabIndex = 11;
			// 
			// lblMessage
			// 
			this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblMessage.Location = new System.Drawing.Point(8, 500);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(400, 23);
			this.lblMessage.TabIndex = 5;
			// 
			// panelTop
			// 
			this.panelTop.BackColor = System.Drawing.Color.Gray;
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(648, 26);
			this.panelTop.TabIndex = 1;
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.pictureBox1);
			this.panel1.Controls.Add(this.label8);
			this.panel1.Controls.Add(this.gpOptions);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Location = new System.Drawing.Point(8, 32);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(624, 456);
			this.panel1.TabIndex = 3;
			// 
			// AdministrationRackPage
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(648, 541);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panelTop);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(656, 568);
			this.Name = "AdministrationRackPage";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Gestion des emplacements";
			((System.ComponentModel.ISupportInitialize)(this.tbColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbColumnInterval)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbRowInterval)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbRows)).EndInit();
			this.gpOptions.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tbPriority)).EndInit();
			this.panelTop.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		#region events
		#region delete
		/// <summary>
		/// Handles the Click event of the btnDelete control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void btnDelete_Click(object sender, System.EventArgs e) {
			this.DeleteRack();
		}

		/// <summary>
		/// Deletes the rack.
		/// </summary>
		private void DeleteRack() {
			// Wait cursor plus DoEvents so the cursor change is painted before the message box and
			// deletion run.
			this.Cursor = Cursors.WaitCursor;
			System.Windows.Forms.Application.DoEvents();

			// btnDelete is enabled only after a real rack is chosen in
			// cmbRackList_SelectedIndexChanged, which is what keeps this from being the null that
			// GetSelected returns for the placeholder.
			Rack rack = this.GetSelected();
			// Only a rack whose IsEmpty is true may be deleted; any other rack only gets a
			// warning.
			if ( !rack.IsEmpty) {
				this.m_application.ShowMessage(this.m_application.GetResourceString("DEFAULT_MSG_CAPTION") , this.m_application.GetResourceString("ADM_RACK_CANNOT") , MessageBoxIcon.Warning, MessageBoxButtons.OK);
			} else {
				DialogResult result = this.m_application.ShowMessage(this.m_application.GetResourceString("DEFAULT_MSG_CAPTION") , this.m_application.GetResourceString("ADM_RACK_CONFIRM_DELETE") , MessageBoxIcon.Question, MessageBoxButtons.YesNo);
				if ( result == DialogResult.Yes) {
					// After deletion the list is rebuilt with the handler still attached, so
					// selecting the placeholder runs cmbRackList_SelectedIndexChanged and returns
					// the form to create mode.
					rack.Delete();
					this.LoadRacksList();
					this.SelectWorkingRack(null);
				}
			}
			this.Cursor = Cursors.Default;
			System.Windows.Forms.Application.DoEvents();
		}
		#endregion
		/// <summary>
		/// Handles the Click event of the btnClose control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void btnClose_Click(object sender, System.EventArgs e) {
			// Setting DialogResult on a form shown modally closes it.
			this.DialogResult  = DialogResult.Cancel;
		}

		/// <summary>
		/// Handles the ValueChanged event of the tb control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void tb_ValueChanged(object sender, System.EventArgs e) {
			// The sender is always one of the five sliders wired in CreateControls, so the
			// TrackBar cast holds.
			m_tips.SetToolTip((Control)sender, ((TrackBar)sender).Value.ToString());
			this.m_tips.Active = true;
		}

		#region Apply
		/// <summary>
		/// Handles the Click event of the btnApply control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void btnApply_Click(object sender, System.EventArgs e) {
			// Sends every control value to the preview component at once, with painting suspended
			// so it redraws only once at the end.
			bool isErr = false;

			this.rackComponent.SuspendPaint();
			this.rackComponent.SetName(this.txtName.Text);
			this.rackComponent.SetNamingType(m_cbHelper.GetNamingType(this.cmbNamingType));
			this.rackComponent.SetRackType(m_cbHelper.GetRackType(this.cmbrackType));
			this.rackComponent.SetStartLegendPositionType(m_cbHelper.GetStartLegendPositionType(this.cmbStartLegendPositionType));
			this.rackComponent.SetInterval(Convert.ToByte(this.tbRowInterval.Value), Convert.ToByte(this.tbColumnInterval.Value));

			this.rackComponent.SetPriority(Convert.ToByte(this.tbPriority.Value));
			// SetRows returns false when the component refuses the count; the message quotes the
			// requested value and the slider is set back to the component's current Rows.
			if ( !this.rackComponent.SetRows(Convert.ToByte(this.tbRows.Value))) {
				this.lblMessage.ImageIndex = 1;
				this.lblMessage.Text = SPACE + Utility.Format(m_application.GetResourceString("ADM_RACK_ERR_ROW"), this.tbRows.Value.ToString()) ;
				this.tbRows.Value = Convert.ToInt32( this.rackComponent.Rows );
				isErr = true;
			}
			if ( !this.rackComponent.SetColumns(Convert.ToByte(this.tbColumns.Value))) {
				this.lblMessage.ImageIndex = 1;
				this.lblMessage.Text = SPACE + Utility.Format(m_application.GetResourceString("ADM_RACK_ERR_COL"), this.tbColumns.Value.ToString()) ;
				this.tbColumns.Value = Convert.ToInt32( this.rackComponent.Columns );
				isErr = true;
			}
			// The success message is shown only when neither rows nor columns were refused.
			if ( !isErr ) {
				this.lblMessage.ImageIndex = 0;
				this.lblMessage.Text = SPACE + m_application.GetResourceString("ADM_RACK_APPLY") ;
			}
			this.rackComponent.SetScaleSize();
			this.rackComponent.ResumePaint(true);
		}
		#endregion
		#region combo rack
		/// <summary>
		/// Handles the SelectedIndexChanged event of the cmbRackList control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void cmbRackList_SelectedIndexChanged(object sender, System.EventArgs e) {
			// Refuses a rack whose Columns, Rows, ColumnSpace or RowSpace exceed GetUILimits or
			// whose Order exceeds 20, because BindBuilderDataToUI would otherwise set a slider
			// past its Maximum. The single | evaluates every test. Setting SelectedIndex to 0
			// re-enters this handler with the placeholder, which does the create-mode setup, while
			// this outer call skips it through selectionAllowed.
			bool selectionAllowed = true;
			if (!(this.cmbRackList.SelectedItem is EmptyRack)) {
				int maxUiSize = this.GetUILimits();
				Rack rk = (Rack) this.cmbRackList.SelectedItem;
				if (rk.Columns > maxUiSize | rk.Rows > maxUiSize | rk.ColumnSpace > maxUiSize | rk.Order > 20 | rk.RowSpace > maxUiSize) {
					m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"), m_application.GetResourceString("MSG_RACK_PROPERTIES_OUT_OF_RANGE"), MessageBoxIcon.Information, MessageBoxButtons.OK);
					this.cmbRackList.SelectedIndex = 0;
					selectionAllowed = false;
				}
				rk = null;
			}
			if (selectionAllowed) {
				this.lblMessage.ImageIndex = 0;
				if ( this.cmbRackList.SelectedItem is EmptyRack) {
					// Placeholder chosen: a new builder on the active cellar, Create enabled,
					// editing, save, delete and the preview disabled.
					this.rb = new RackBuilder( this.m_application.ActiveCellar);
					this.btnCreate.Enabled = true;
					this.btnApply.Enabled = false;
					this.btnSave.Enabled = false;
					this.SetControlsEnabled(false);
					this.lblMessage.Text = SPACE + m_application.GetResourceString("ADM_RACK_ERR1");
					this.rackComponent.Enabled = false;
					this.btnDelete.Enabled = false;
				} else {
					// Real rack chosen: the builder wraps it, and editing, save and delete are
					// enabled while Create is disabled.
					this.rb = new RackBuilder( (Rack) this.cmbRackList.SelectedItem);
					this.btnCreate.Enabled = false;
					this.btnApply.Enabled = true;
					this.btnSave.Enabled = true;
					this.SetControlsEnabled(true);
					this.rackComponent.Enabled = true;
					this.lblMessage.Text = SPACE + Utility.Format(m_application.GetResourceString("ADM_RACK_EDIT"), this.rb.Rack.Name) ;
					this.btnDelete.Enabled = true;
				}
				// Controls are filled before SetDataSource, and updating stays true while they are
				// filled, so the handlers cannot push values into a component still bound to the
				// previous builder.
				this.BindBuilderDataToUI();
				this.rackComponent.SetDataSource(this.rb);
				this.rackComponent.SetScaleSize();
				this.rackComponent.ResumePaint(true);
				// In create mode the whole name text is selected, so typing replaces it.
				if ( this.cmbRackList.SelectedItem is EmptyRack) {
					this.txtName.Focus();
					this.txtName.Select(0, this.txtName.Text.Length);
				}
			}
		}

		/// <summary>
		/// Create is always the opposite of the editing controls; txtName is not toggled, so a name
		/// can still be typed for a new rack.
		/// </summary>
		private void SetControlsEnabled(bool flag) {
			this.tbColumnInterval.Enabled = flag;
			this.tbColumns.Enabled = flag;
			this.tbRowInterval.Enabled = flag;
			this.tbRows.Enabled = flag;
			this.tbPriority.Enabled = flag;
			this.cmbNamingType.Enabled = flag;
			this.cmbrackType.Enabled = flag;
			this.cmbStartLegendPositionType.Enabled = flag;
			this.duplicate.Enabled = flag;
			this.btnCreate.Enabled = !flag;
		}

		/// <summary>
		/// Maps internal data to UI.
		/// </summary>
		private void BindBuilderDataToUI() {
			// Guards every OnSelect handler while rack values are copied into the sliders and
			// combos.
			this.updating = true;
			this.tbRows.Value = (int) rb.Rack.Rows;
			this.tbRowInterval.Value = (int) rb.Rack.RowSpace;
			this.tbColumns.Value = (int) rb.Rack.Columns;
			this.tbColumnInterval.Value = (int) rb.Rack.ColumnSpace;
			// tbPriority.Minimum is 1, so an Order of 0 is shown as 1 instead of being assigned
			// out of range.
			if (rb.Rack.Order < 1)
				this.tbPriority.Value = 1; 
			else
				this.tbPriority.Value = (int) rb.Rack.Order; 
			this.txtName.Text = rb.Rack.Name;			
			this.m_cbHelper.Select(this.cmbNamingType , rb.Rack.NamingType);
			this.m_cbHelper.Select(this.cmbrackType , rb.Rack.RackType);
			this.m_cbHelper.Select(this.cmbStartLegendPositionType , rb.Rack.StartLegendPosition);
			this.updating = false;
		}
		#endregion
		#region save new
		/// <summary>
		/// Handles the Click event of the btnCreate control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void btnCreate_Click(object sender, System.EventArgs e) {
			this.CreateRack();
		}

		/// <summary>
		/// Creates the rack.
		/// </summary>
		private void CreateRack() {
			// Saves a new rack under the typed name, then creates and saves 100 items, for columns
			// 0..9 and rows 0..9, before notifying the change.
			rb.SetRackName(this.txtName.Text);
			rb.Save();
			for (byte row = 0; row < 10; row++) {
				for (byte column = 0; column < 10; column++) {
					RackItem rackItem = this.rb.CreateRackItem(column,row);
					rackItem.Save();
					rackItem = null;
				}
			}
			rb.NotifyChange();
			// Detached while the list is cleared and refilled, then reattached before SelectedItem
			// is set, so only that final assignment runs the handler and switches the form into
			// edit mode on the new rack when it is found in the list.
			this.cmbRackList.SelectedIndexChanged -= new EventHandler(cmbRackList_SelectedIndexChanged);
			this.LoadRacksList();
			this.cmbRackList.SelectedIndexChanged += new EventHandler(cmbRackList_SelectedIndexChanged);
			this.cmbRackList.SelectedItem = rb.Rack;
			this.lblMessage.ImageIndex = 0;
			this.lblMessage.Text = SPACE + Utility.Format(m_application.GetResourceString("ADM_RACK_OK"), this.txtName.Text );
		}	
		#endregion
		#region save 
		/// <summary>
		/// Handles the Click event of the btnSave control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void btnSave_Click(object sender, System.EventArgs e) {
			// Wait cursor plus DoEvents so the cursor is painted before the save runs, and
			// DoEvents again before restoring it.
			this.Cursor = Cursors.WaitCursor;
			System.Windows.Forms.Application.DoEvents();

			this.SaveWorkingRack();

			System.Windows.Forms.Application.DoEvents();
			this.Cursor = Cursors.Default;

		}

		/// <summary>
		/// Saves the working rack.
		/// </summary>
		private void SaveWorkingRack() {
			// Name and priority are pushed again, then the component's data is bound into rb
			// before Save; a second binding step, BindDataToRackBuilder2, runs after Save.
			this.rackComponent.SetName(this.txtName.Text);
			this.rackComponent.SetPriority(Convert.ToByte( this.tbPriority.Value ));
			this.rackComponent.BindDataToRackBuilder();
			this.rb.Save();

			this.rackComponent.BindDataToRackBuilder2();
			// Same detach, reload and reattach sequence as CreateRack; SelectWorkingRack then runs
			// the handler, which rebuilds rb from the saved rack and rebinds the controls.
			this.cmbRackList.SelectedIndexChanged -= new EventHandler(cmbRackList_SelectedIndexChanged);
			this.LoadRacksList();
			this.cmbRackList.SelectedIndexChanged += new EventHandler(cmbRackList_SelectedIndexChanged);
			this.SelectWorkingRack(rb.Rack);

			this.lblMessage.ImageIndex = 0;
			this.lblMessage.Text = SPACE + m_application.GetResourceString("ADM_RACK_SAVE");
		}
		#endregion
		#region load list
		/// <summary>
		/// Loads the racks list.
		/// </summary>
		private void LoadRacksList() {
			// BeginUpdate and EndUpdate avoid a redraw for each added item.
			this.cmbRackList.BeginUpdate();
			this.cmbRackList.Items.Clear();

			ObjectCollection collection =  this.m_application.ActiveCellar.GetCollection( ObjectType.Rack );
			if ( collection != null) {
				// Racks are sorted with RackComparer; a null collection leaves only the
				// placeholder.
				collection.Sort(new RackComparer());
				for (int i = 0; i < collection.Count; i++ ) {
					this.cmbRackList.Items.Add(collection[i]);
				}
			}
			this.cmbRackList.DisplayMember="Name";
			this.cmbRackList.ValueMember="SystemUID";
			// Inserted after sorting, so the placeholder stays at index 0 whatever the order.
			this.cmbRackList.Items.Insert(0, new EmptyRack());
			this.cmbRackList.EndUpdate();
			// A count of 1 means only the placeholder exists, so Create is enabled.
			if (this.cmbRackList.Items.Count == 1)
				this.btnCreate.Enabled = true;
		}
		#endregion
		#region code public
		/// <summary>
		/// Selects the working rack.
		/// </summary>
		/// <param name="rack">The rack.</param>
		internal void SelectWorkingRack ( Rack rack) {			
			// Selects the first entry that is a Rack and equals the given one under ==; the
			// Items.Clear in LoadRacksList leaves SelectedIndex at -1, so a rack not found falls
			// back to the placeholder below.
			for (int i = 0 ; i < this.cmbRackList.Items.Count; i++) {
				if ( this.cmbRackList.Items[i] is Rack && ((Rack)this.cmbRackList.Items[i]) == rack) {
					this.cmbRackList.SelectedIndex = i;
					break;
				}
			}
			if ( this.cmbRackList.SelectedIndex < 0) {
				this.cmbRackList.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Indexes the Show bug fix.
		/// </summary>
		internal void BugFix() {
			// Called from outside the form: when the placeholder or nothing is selected, it
			// selects the placeholder and disables the editing controls.
			if ( this.cmbRackList.SelectedIndex < 1) {
				this.cmbRackList.SelectedIndex = 0;
				SetControlsEnabled(false);
			}
		}

		/// <summary>
		/// Returns null for the placeholder at index 0 and for no selection (-1); otherwise returns
		/// the Rack at the selected index.
		/// </summary>
		internal Rack GetSelected() {
			Rack rack = null;
			if ( this.cmbRackList.SelectedIndex > 0) {
				rack = (Rack)this.cmbRackList.Items[this.cmbRackList.SelectedIndex];
			}
		
			return rack;
		}
		#endregion
		#region help
		/// <summary>
		/// Handles the RequestHelp event of the m_default control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void m_default_RequestHelp(object sender, EventArgs e) {
			// The help page is shown modally, owned by the application's Parent window, and
			// disposed when the using block ends.
			using (HelpCenterPage opPage = new HelpCenterPage(m_application)) {
				opPage.Navigate("%help%racksadmin.rtf");
				opPage.ShowDialog(((OCApplication)m_application).Parent);
			}
		}
		#endregion
		#region update
		/// <summary>
		/// Like the other combo and slider handlers, this does nothing while updating is true.
		/// </summary>
		private void OnSelectStartLegendPositionType(object sender, EventArgs e) {
			if (this.updating)
				return;
			this.rackComponent.SetStartLegendPositionType(this.m_cbHelper.GetStartLegendPositionType(this.cmbStartLegendPositionType));
		}

		/// <summary>
		/// Updates the builder component.
		/// </summary>
		private void UpdateBuilderComponent() {
			if (this.updating)
				return;
		}

		/// <summary>
		/// Raises the name changed event.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OnNameChanged(object sender, EventArgs e) {
			// Not guarded by updating, since Leave is never raised by binding; it applies the
			// trimmed name only while a real rack is selected.
			if (this.GetSelected() != null)
				this.rackComponent.SetName(this.txtName.Text.Trim());
		}

		/// <summary>
		/// Raises the rack type changed event.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OnSelectRackType(object sender, EventArgs e) {
			// Sends the rack type chosen in the combo straight to the preview component.
			if (this.updating)
				return;
			this.rackComponent.SetRackType( this.m_cbHelper.GetRackType(this.cmbrackType));
		}

		/// <summary>
		/// Raises the naming type changed event.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OnSelectNamingType(object sender, EventArgs e) {
			// Sends the naming type chosen in the combo straight to the preview component.
			if (this.updating)
				return;
			this.rackComponent.SetNamingType( this.m_cbHelper.GetNamingType(this.cmbNamingType));
		}

		/// <summary>
		/// Raises the interval changed event.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OnSelectInterval(object sender, EventArgs e) {
			// Shared by both spacing sliders; it always reads both of them, so moving either one
			// sends the pair (row spacing, column spacing) again.
			if (this.updating)
				return;
			if (((TrackBar)sender).Value == 0)
				return;
			this.rackComponent.SuspendPaint();
			this.rackComponent.SetInterval(Convert.ToByte(this.tbRowInterval.Value), Convert.ToByte(this.tbColumnInterval.Value));
			this.rackComponent.SetScaleSize();
			this.rackComponent.ResumePaint(true);
		}


		/// <summary>
		/// Raises the row count changed event.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OnSelectRowCount(object sender, EventArgs e) {
			// When the component refuses the count, the message quotes the requested value and the
			// slider is put back to the component's Rows. For example, if the user drags to 3
			// while the component keeps 5, the message cites 3 and the slider returns to 5.
			if (this.updating)
				return;
			if (((TrackBar)sender).Value == 0)
				return;
			this.rackComponent.SuspendPaint();
			if ( !this.rackComponent.SetRows(Convert.ToByte(this.tbRows.Value))) {
				this.lblMessage.ImageIndex = 1;
				this.lblMessage.Text = SPACE + Utility.Format(m_application.GetResourceString("ADM_RACK_ERR_ROW") , this.tbRows.Value.ToString()) ;
				this.tbRows.Value = Convert.ToInt32( this.rackComponent.Rows );
			}else {
				this.lblMessage.ImageIndex = 0;
				this.lblMessage.Text = SPACE + m_application.GetResourceString("ADM_RACK_APPLY") ;
			}
			this.rackComponent.SetScaleSize();
			this.rackComponent.ResumePaint(true);
		}
			
		/// <summary>
		/// Raises the column count changed event.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OnSelectColumnCount(object sender, EventArgs e) {
			// Same flow as OnSelectRowCount, for columns.
			if (this.updating)
				return;
			if (((TrackBar)sender).Value == 0)
				return;
			this.rackComponent.SuspendPaint();
			if ( !this.rackComponent.SetColumns(Convert.ToByte(this.tbColumns.Value))) {
				this.lblMessage.ImageIndex = 1;
				this.lblMessage.Text = SPACE + Utility.Format(m_application.GetResourceString("ADM_RACK_ERR_COL") , this.tbColumns.Value.ToString()) ;
				this.tbColumns.Value = Convert.ToInt32( this.rackComponent.Columns );
			} else {
				this.lblMessage.ImageIndex = 0;
				this.lblMessage.Text = SPACE + m_application.GetResourceString("ADM_RACK_APPLY") ;
			}
			this.rackComponent.SetScaleSize();
			this.rackComponent.ResumePaint(true);
		}

		/// <summary>
		/// Raises the priority changed event.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OnSelectPriority(object sender, EventArgs e) {
			// Only updates the component; SaveWorkingRack pushes the priority again before saving.
			if (this.updating)
				return;
			this.rackComponent.SetPriority( Convert.ToByte( this.tbPriority.Value ));
		}
		#endregion
		#region duplicate
		/// <summary>
		/// Handles the Click event of the duplicate control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OnDuplicateClick(object sender, EventArgs e) {
			// Builds a new rack on the active cellar with the source's columns, rows, type, naming
			// and spacing, and names it with a fixed prefix. The rack is saved and notified before
			// its items, and items are created only for cells where sourceRack.Exist is true.
			Rack sourceRack = this.GetSelected();
			if (sourceRack == null)
				return;
			this.SetCursor(true);
			RackBuilder builder = new RackBuilder(this.m_application.ActiveCellar);
			builder.SetColumnsSize(sourceRack.Columns);
			builder.SetRowsSize(sourceRack.Rows);
			builder.SetRackType(sourceRack.RackType);
			builder.SetNamingType(sourceRack.NamingType);
			builder.SetSpace (sourceRack.RowSpace, sourceRack.ColumnSpace);
			builder.SetRackName("Copie de " + sourceRack.Name);
			builder.Save();
			builder.NotifyChange();
			for (byte c = 0 ; c < sourceRack.Columns ; c++) {
				for (byte r = 0 ; r < sourceRack.Rows ; r++) {
					if (sourceRack.Exist(c,r)) {
						RackItem item = builder.CreateRackItem(r,c);
						item.Save();
					} 
				}
			}
			// Same detach, reload and reattach sequence as CreateRack, so the copy becomes the
			// edited rack once SelectWorkingRack runs the handler.
			this.cmbRackList.SelectedIndexChanged -= new EventHandler(cmbRackList_SelectedIndexChanged);
			this.LoadRacksList();
			this.cmbRackList.SelectedIndexChanged += new EventHandler(cmbRackList_SelectedIndexChanged);
			this.SelectWorkingRack (builder.Rack);

			this.SetCursor(false);	
			m_application.ShowMessage( "MibeTo" , m_application.GetResourceString("DUPLICATE_RACK_SUCCESS") , MessageBoxIcon.Information, MessageBoxButtons.OK);
		}

		/// <summary>
		/// Sets the cursor.
		/// </summary>
		/// <param name="wait">if set to <c>true</c> [wait].</param>
		private void SetCursor(bool wait) {
			// DoEvents lets the new cursor be painted before the caller continues with long work.
			this.Cursor = (wait) ? Cursors.WaitCursor : Cursors.Default ;
			System.Windows.Forms.Application.DoEvents();
		}
		#endregion
		#endregion
	}
}
