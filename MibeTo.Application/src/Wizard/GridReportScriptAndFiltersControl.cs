/*
 * Wizard page for a grid report: the report name, the column to sort by, and whether to create a
 * script. The constructor localises the labels, then Bind copies the wrapper's name and selected
 * columns into the controls. After that, leaving the name box writes a trimmed name back, and
 * changing the drop-down writes SortBy. GenerateScript only exposes the checkbox and is never
 * written to the wrapper here.
 */
namespace MibeTo.Application.Wizard
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;

	using MibeTo.Live.Framework;
	using MibeTo.Controls;
	using MibeTo.Live;

	internal class GridReportScriptAndFiltersControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label label1;
		private OCTextBox reportName;
		private System.Windows.Forms.CheckBox createScript;
		private System.Windows.Forms.Label nameLabel;
		private OCComboBox columnsDropDown;

		private GridReportWrapper grw;

		private System.ComponentModel.Container components = null;

		#region Constructors
		public GridReportScriptAndFiltersControl(GridReportWrapper wrapper)
		{
			// Needed for Win Form Designer support
			InitializeComponent();

			if(wrapper == null)
				throw new ArgumentNullException("wrapper");

			this.grw = wrapper;

			// Both steps use controls created by InitializeComponent, so they must come after it.
			SetStringResources(grw.Application);
			Bind();
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Item 0 is a localised empty entry, so each column i sits at drop-down index i + 1.
		/// </summary>
		void Bind()
		{
			reportName.Text = grw.Name;
			
			// remplissage de la liste des colonnes :
			columnsDropDown.Items.Clear();
			GridColumnPrefCollection columns = grw.SelectedColumns;

			// specifie le rendu :
			columnsDropDown.Items.Add(grw.Application.GetResourceString("STAT_EMPTY"));

			for(int i=0; i<columns.Count; i++)
			{
				columnsDropDown.Items.Add(columns[i]);

				// retablissement de la sélection d'affichage.
				if(columns[i].Name == grw.SortBy)
					columnsDropDown.SelectedIndex = i + 1;
			}

			// specifie la ligne tri :
			columnsDropDown.SelectedIndexChanged += new EventHandler(OnSelectSortBy);
		}
		#endregion

		#region Properties
		public bool GenerateScript
		{
			get {return createScript.Checked;}
			set {createScript.Checked = value;}
		}
		#endregion

		#region Localisations
		void SetStringResources(IApplication application)
		{
			nameLabel.Text			= application.GetResourceString("GRID_REPORT_NAME");
			label1.Text				= application.GetResourceString("GRID_REPORT_SORT");
			createScript.Text		= application.GetResourceString("GRID_REPORT_SCRIPT");
		}

		#endregion

		#region Protected methods
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null ) components.Dispose();
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.createScript = new System.Windows.Forms.CheckBox();
			this.reportName = new MibeTo.Controls.OCTextBox();
			this.nameLabel = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.columnsDropDown = new MibeTo.Controls.OCComboBox();
			this.SuspendLayout();
			// 
			// createScript
			// 
			this.createScript.Location = new System.Drawing.Point(40, 104);
			this.createScript.Name = "createScript";
			this.createScript.Size = new System.Drawing.Size(360, 24);
			this.createScript.TabIndex = 5;
			this.createScript.Text = "#créer un script";
			// 
			// reportName
			// 
			this.reportName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.reportName.DetectUrl = false;
			this.reportName.Location = new System.Drawing.Point(16, 64);
			this.reportName.MaxLength = 60;
			this.reportName.Name = "reportName";
			this.reportName.Size = new System.Drawing.Size(384, 20);
			this.reportName.TabIndex = 3;
			this.reportName.Text = "";
			this.reportName.Leave += new System.EventHandler(this.OnSetReportName);
			// 
			// nameLabel
			// 
			this.nameLabel.Location = new System.Drawing.Point(16, 8);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(400, 48);
			this.nameLabel.TabIndex = 9;
			this.nameLabel.Text = "#name";
			this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 152);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 23);
			this.label1.TabIndex = 10;
			this.label1.Text = "#filtrer sur la colonne";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// columnsDropDown
			// 
			this.columnsDropDown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.columnsDropDown.Location = new System.Drawing.Point(152, 152);
			this.columnsDropDown.Name = "columnsDropDown";
			this.columnsDropDown.Size = new System.Drawing.Size(248, 21);
			this.columnsDropDown.TabIndex = 21;
			// 
			// GridReportScriptAndFiltersControl
			// 
			this.Controls.Add(this.columnsDropDown);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.reportName);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.createScript);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "GridReportScriptAndFiltersControl";
			this.Size = new System.Drawing.Size(432, 248);
			this.ResumeLayout(false);
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Index 0 is the empty entry and -1 is no selection; both clear SortBy to an empty string.
		/// Any other index holds a GridColumnPref.
		/// </summary>
		private void OnSelectSortBy(object sender, EventArgs e)
		{
			// le point vide
			if(columnsDropDown.SelectedIndex < 1)
			{
				grw.SortBy = string.Empty;
				return;
			}

			// suivant
			GridColumnPref column = (GridColumnPref)columnsDropDown.SelectedItem;
			grw.SortBy = column.Name;
		}
		#endregion

		private void OnSetReportName(object sender, EventArgs e)
		{
			// Runs on Leave, so the name is only saved once focus moves away from the box.
			grw.Name = this.reportName.Text.Trim();
		}
	}
}
