/*
 * Dialog that edits one tracker held by a TrackerBuilder. The constructor creates the controls,
 * loads the tracker's type, enabled flag and compare value into them, titles the box from the
 * wine's name and year, then sets localized texts. Save copies the controls back through the
 * builder's setters, calls the builder's Save, and then either sets DialogResult or closes. A
 * compare value of 9999 goes with the current-year checkbox, both when loading and when saving.
 * Picking a type in the combo refreshes the trackerValue label from the wine's fields.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using MibeTo;
using MibeTo.Controls.Helper;
using MibeTo.Framework;
using MibeTo.Framework.Core;




namespace MibeTo.Application.Layer
{
	public class TrackerInfoPage : System.Windows.Forms.Form
	{
		# region --- Attributes ---
		private MibeTo.Controls.OCButton btnCancel;
		private MibeTo.Controls.OCButton btnSave;
		  /// <summary>
		  /// Required designer variable.
		  /// </summary>
		  private System.ComponentModel.Container components = null;
		  private IApplication m_application = null;
		  private TrackerBuilder m_builder=null;
		internal System.Windows.Forms.Panel panCommands;
		# endregion // --- Attributes ---

		  # region --- Properties ---
		  /// <summary>
		  /// When true, Save and Cancel set DialogResult instead of calling Close; false unless set
		  /// from inside the assembly.
		  /// </summary>
		  internal bool showModal=false;
		# endregion // --- Properties ---
		# region --- Construction / Destruction	---
		private ComboBoxEnumHelper m_enum = new ComboBoxEnumHelper();
		
		/// <summary>
		/// InitializeComponent must run first, since every later step reads controls it creates.
		/// </summary>
		internal TrackerInfoPage(IApplication application,TrackerBuilder builder){
		
			InitializeComponent();
			ApplicationHelper.SetIcon(this);
			if(builder==null){
				throw new ArgumentNullException("builder");
			}
			m_builder=builder;
			this.m_application=application;
			btnSave.Image=RessourceHelper.GetImage("MibeTo.Application.Resources.save.gif");
			btnSave.Click+=new EventHandler(btnSave_Click);
			btnCancel.Image=RessourceHelper.GetImage("MibeTo.Application.Resources.wcancel.gif");
			btnCancel.Click+=new EventHandler(btnCancel_Click);
			// Binding can set chkCurrentYEar.Checked, which fires chkCurrentYEar_CheckedChanged
			// and reads m_application, so both fields must already be assigned.
			this.BindObjectToUI();
			// Resources
			this.SetResourceString();

		}
		
		private void SetResourceString(){
			btnSave.Text=m_application.GetResourceString("BTN_SAVE");
			btnCancel.Text=m_application.GetResourceString("BTN_CANCEL");
			label1.Text=m_application.GetResourceString("TRACK_INF_TYPE"); // type d'indicateur
			label3.Text=m_application.GetResourceString("TRACK_INF_ALERT"); // seuil d'alerte
			chkCurrentYEar.Text=m_application.GetResourceString("TRACK_INF_CURRENT_YEAR"); // année en cours
			chkEnabled.Text=m_application.GetResourceString("TRACK_INF_ACTIVE"); // actif
		}

		
		private void BindObjectToUI(){
			// Enum trackerType
			m_enum.PushTrackerType(this.cmbType,this.m_application);
			m_enum.SelectTrackerType(this.cmbType,this.m_builder.Tracker.TrackerType);
			// Checbox Enabled
			this.chkEnabled.Checked=this.m_builder.Tracker.Enabled;
			
			// For the 9999 case this text is replaced just below.
			this.txtCompareValue.Text=this.m_builder.Tracker.CompareValue.ToString();
			// Title
			this.groupBox1.Text=Utility.Format(m_application.GetResourceString("TRACK_INF_TITLE"),this.m_builder.Tracker.Wine.Name.Trim()); // Indicateurs sur %s

			// The year is added in parentheses only when positive, and the window caption copies
			// the finished group title.
			if(this.m_builder.Tracker.Wine.Year>0){ 
				this.groupBox1.Text+=" ("+m_builder.Tracker.Wine.Year.ToString()+")";
			}
			this.Text=this.groupBox1.Text;
			
			// 9999 is shown as the checked current-year box, with the textbox disabled and holding
			// the localized label instead of a number.
			if(this.m_builder.Tracker.CompareValue==9999){
				this.chkCurrentYEar.Checked=true;
				this.txtCompareValue.Enabled=false;
				this.txtCompareValue.Text=this.m_application.GetResourceString("TRACK_INF_CURRENT_YEAR");
			}
		}
		
		private void BindUIToObject(){
			// Checbox Enabled
			this.m_builder.SetEnabled(this.chkEnabled.Checked);
			
				if(this.chkCurrentYEar.Checked){
					this.m_builder.SetCompareValue(9999);
				}else{
					// The text is parsed as a ushort with 0 given as the default; MaxLength 4
					// limits entry to four characters.
					this.m_builder.SetCompareValue(Utility.TryParse(this.txtCompareValue.Text,(ushort)0));
				}
			// Enum trackerType
			this.m_builder.SetType(this.m_enum.GetTrackerType(this.cmbType));
			// Runs after all three setters, so the saved state includes enabled flag, compare
			// value and type.
			this.m_builder.Save();
		}
		
		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing ){
			if( disposing ){
				if (components != null){
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion // --- Construction / Destruction	---
		
		#region --- Events ---
	/// <summary>
	/// Declared here but created and placed in InitializeComponent.
	/// </summary>
	private System.Windows.Forms.GroupBox groupBox1;
	private System.Windows.Forms.CheckBox chkEnabled;
	private MibeTo.Controls.OCTextBox txtCompareValue;
	private MibeTo.Controls.OCComboBox cmbType;
	private System.Windows.Forms.Label label3;
	private System.Windows.Forms.CheckBox chkCurrentYEar;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.Label trackerValue;
		
		
		/// <summary>
		/// Writes nothing to the builder; in modal mode setting DialogResult ends the dialog.
		/// </summary>
		private void btnCancel_Click(object sender,System.EventArgs e){
			if(this.showModal){
				this.DialogResult=DialogResult.Cancel;
				return;
			}
			this.Close();
		}
		private void btnSave_Click(object sender, System.EventArgs e){
			Save();
		}
	private System.Windows.Forms.Label label2;
		
		/// <summary>
		/// Writes the builder before closing; modal callers receive DialogResult.Yes.
		/// </summary>
		internal void Save(){
			this.BindUIToObject();
			if(this.showModal){
				this.DialogResult=DialogResult.Yes;
				return;
			}
			this.Close();
		}
		# endregion // --- Events ---
		#region Code généré par le Concepteur Windows Form

		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnCancel = new MibeTo.Controls.OCButton();
			this.btnSave = new MibeTo.Controls.OCButton();
			this.panCommands = new System.Windows.Forms.Panel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.chkCurrentYEar = new System.Windows.Forms.CheckBox();
			this.chkEnabled = new System.Windows.Forms.CheckBox();
			this.txtCompareValue = new MibeTo.Controls.OCTextBox();
			this.cmbType = new MibeTo.Controls.OCComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.trackerValue = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.Color.Transparent;
			this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnCancel.Image = null;
			this.btnCancel.Location = new System.Drawing.Point(320, 192);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 23);
			this.btnCancel.TabIndex = 8;
			this.btnCancel.Text = "Annuler";
			// 
			// btnSave
			// 
			this.btnSave.BackColor = System.Drawing.Color.Transparent;
			this.btnSave.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnSave.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnSave.Image = null;
			this.btnSave.Location = new System.Drawing.Point(208, 192);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(96, 23);
			this.btnSave.TabIndex = 7;
			this.btnSave.Text = "Enregistrer";
			// 
			// panCommands
			// 
			this.panCommands.BackColor = System.Drawing.Color.Gray;
			this.panCommands.Dock = System.Windows.Forms.DockStyle.Top;
			this.panCommands.Location = new System.Drawing.Point(0, 0);
			this.panCommands.Name = "panCommands";
			this.panCommands.Size = new System.Drawing.Size(410, 26);
			this.panCommands.TabIndex = 13;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.trackerValue);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.chkCurrentYEar);
			this.groupBox1.Controls.Add(this.chkEnabled);
			this.groupBox1.Controls.Add(this.txtCompareValue);
			this.groupBox1.Controls.Add(this.cmbType);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Location = new System.Drawing.Point(8, 40);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(392, 144);
			this.groupBox1.TabIndex = 15;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "groupBox1";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(128, 23);
			this.label1.TabIndex = 14;
			this.label1.Text = "Type d\'indicateur";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chkCurrentYEar
			// 
			this.chkCurrentYEar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkCurrentYEar.Location = new System.Drawing.Point(264, 60);
			this.chkCurrentYEar.Name = "chkCurrentYEar";
			this.chkCurrentYEar.Size = new System.Drawing.Size(112, 24);
			this.chkCurrentYEar.TabIndex = 11;
			this.chkCurrentYEar.Text = "Année en cours";
			this.chkCurrentYEar.CheckedChanged += new System.EventHandler(this.chkCurrentYEar_CheckedChanged);
			// 
			// chkEnabled
			// 
			this.chkEnabled.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.chkEnabled.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkEnabled.Location = new System.Drawing.Point(24, 92);
			this.chkEnabled.Name = "chkEnabled";
			this.chkEnabled.Size = new System.Drawing.Size(280, 24);
			this.chkEnabled.TabIndex = 13;
			this.chkEnabled.Text = "Actif";
			// 
			// txtCompareValue
			// 
			this.txtCompareValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCompareValue.DetectUrl = false;
			this.txtCompareValue.Location = new System.Drawing.Point(160, 60);
			this.txtCompareValue.MaxLength = 4;
			this.txtCompareValue.Name = "txtCompareValue";
			this.txtCompareValue.Size = new System.Drawing.Size(96, 21);
			this.txtCompareValue.TabIndex = 8;
			this.txtCompareValue.Text = "";
			this.txtCompareValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// cmbType
			// 
			this.cmbType.Location = new System.Drawing.Point(160, 28);
			this.cmbType.Name = "cmbType";
			this.cmbType.Size = new System.Drawing.Size(128, 21);
			this.cmbType.TabIndex = 6;
			this.cmbType.SelectedIndexChanged += new System.EventHandler(this.OnChangeTrackerType);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(24, 60);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(128, 23);
			this.label3.TabIndex = 10;
			this.label3.Text = "Seuil d\'alerte";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(0, 0);
			this.label2.Name = "label2";
			this.label2.TabIndex = 0;
			// 
			// trackerValue
			// 
			this.trackerValue.Location = new System.Drawing.Point(304, 29);
			this.trackerValue.Name = "trackerValue";
			this.trackerValue.Size = new System.Drawing.Size(76, 23);
			this.trackerValue.TabIndex = 15;
			this.trackerValue.Text = "#value";
			// 
			// TrackerInfoPage
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(410, 224);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.panCommands);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnCancel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TrackerInfoPage";
			this.ShowInTaskbar = false;
			this.Text = "Indicateur...";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	
	/// <summary>
	/// Unchecking resets the textbox to "0" rather than restoring the earlier value.
	/// </summary>
	private void chkCurrentYEar_CheckedChanged(object sender, System.EventArgs e){
		if(this.chkCurrentYEar.Checked){
			// On fermés le champ nbre de bout ou le champ TEXTBOX 
			// On change la valeur par défaut en fonction du chk CurrentYear
			this.txtCompareValue.Enabled=false;
			this.txtCompareValue.Text=this.m_application.GetResourceString("TRACK_INF_CURRENT_YEAR"); // Année en cours
		}else{
			this.txtCompareValue.Enabled=true;
			this.txtCompareValue.Text="0";
		}
	}
	
	/// <summary>
	/// Reads the combo by position, so it depends on the order in which PushTrackerType fills it.
	/// </summary>
	private void CalcValue(){
	
		// Index 0 shows the wine's Grid_Bottles count.
		if(this.cmbType.SelectedIndex==0){ // Nombre/Min Bouteil
			this.trackerValue.Text=this.m_builder.Tracker.Wine.Grid_Bottles.ToString();
			return;
		}
		
		// Indices 1 and 2 show BestMin or ConsumeMin, or "-" when that value is zero or less.
		if(this.cmbType.SelectedIndex==1){ //Best/Min Year
			if(this.m_builder.Tracker.Wine.BestMin>0){
				this.trackerValue.Text=this.m_builder.Tracker.Wine.BestMin.ToString();
			}else{
				this.trackerValue.Text="-";
			}
			return;
		}
		if(this.cmbType.SelectedIndex==2){  //Consume/Min Year
			if(this.m_builder.Tracker.Wine.ConsumeMin>0){
				this.trackerValue.Text=this.m_builder.Tracker.Wine.ConsumeMin.ToString();
			}else{
				this.trackerValue.Text="-";
			}
			return;
		}
		// Any other index, including -1 when nothing is selected, clears the label.
		this.trackerValue.Text=string.Empty;
	}
	
	private void OnChangeTrackerType(object sender, System.EventArgs e){
		this.CalcValue();
	}


	}
}
