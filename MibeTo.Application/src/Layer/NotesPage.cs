/*
 * Shows the notes of one table in a grid inside a dialog, with per-column sort and filter menus
 * and a per-row menu that opens, deletes or prints the underlying Note. The TableManager owns the
 * data, the sorts and the filters; the form edits them through menu handlers and redraws when the
 * manager reports a change. The grid layout is loaded from an XML file after the grid is built and
 * saved back to the same file on close. Callers can wrap data reloads in BeginUpdate and EndUpdate
 * so the selected row is kept across re-sorting. Row menu clicks map the grid row to a Note
 * through its SysId.
 */
namespace MibeTo.Application.Layer
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;
	using MibeTo.Framework.Core;

	/// <summary>
	/// Summary description for NotesPage.
	/// </summary>
	public class NotesPage : Form
	{
		#region Private Members

		/// <summary>
		/// Created in InitializeComponent; CreateControls sizes the grid from its width and height,
		/// so it must exist before that call.
		/// </summary>
		private Panel panel1;
		private MibeTo.Controls.OCButton btnClose;
		private IApplication m_application;
		private Label lblChoose;
		internal System.Windows.Forms.Panel panCommandBars;
		/// <summary>
		/// Built in CreateControls, not in the designer code; it is null until the constructor has
		/// run that method.
		/// </summary>
		private MibeTo.Application.Component.TableDatagrid m_grid = null;
		private System.ComponentModel.Container components = null;
		private WineGridHelper m_gridHelper = null;
		/// <summary>
		/// Column menu, shown over the grid by OnPopupMenu; its entries are added in a fixed order,
		/// so index 9 is m_filters.
		/// </summary>
		private ContextMenu theContextMenu = new ContextMenu();
		/// <summary>
		/// Row menu: six fixed entries, then items that ContextRequested subscribers add on each
		/// popup.
		/// </summary>
		private ContextMenu theContextMenu2 = new ContextMenu();
		private TableManager m_manager = null;
		/// <summary>
		/// Holds the SysId of the row that was current when BeginUpdate ran, so EndUpdate can
		/// select it again; empty when no row was current.
		/// </summary>
		private string sysId = string.Empty;
		private Label helpContent;
		private MenuItem m_name = new MenuItem();
		private MenuItem m_sortAsc = new MenuItem();
		private MenuItem m_sortDesc = new MenuItem();
		private MenuItem m_sortRemove = new MenuItem();
		private MenuItem m_sortRemoveAll = new MenuItem();

		private MenuItem m_filterNew = new MenuItem();
		/// <summary>
		/// Submenu listing the active filters; created in CreateMenuItems and kept in step with the
		/// manager by OnListChangedEx.
		/// </summary>
		private MenuItem m_filters = null;
		private MenuItem m_filterRemove = new MenuItem();
		private MenuItem m_filterRemoveAll = new MenuItem();
		private Label resumeFilters;

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="application">Application object</param>
		internal NotesPage(IApplication application, TableManager manager)
		{
			// Must run first: CreateControls reads panel1 and sets helpContent, both created here.
			InitializeComponent();

            m_manager = manager;
			m_application = application;

			// Uses m_application and m_manager, so both fields are set just before this call.
			this.CreateControls();

			// Needs m_grid, which CreateControls has just built; the layout file name matches the
			// one OnClosing saves to, so a table named T reads and writes Path + "NotesT.xml".
			m_gridHelper = new WineGridHelper(m_grid);
			m_gridHelper.Load(m_application.Path + "Notes" + m_manager.DataSource.TableName + ".xml");

			ApplicationHelper.SetIcon(this);

			this.Text = m_application.GetResourceString("WIN_NOTES_TITLE");

			m_grid.AlternatingBackColor = Color.WhiteSmoke;

			// Both handlers stay subscribed until OnClosing removes them.
			manager.Filters.ListChangedEx +=new FilterEventHandler(OnListChangedEx);
			manager.PropertyChanged +=new EventHandler(OnPropertyChangedEx);

			resumeFilters.Image = MibeTo.Controls.Helper.RessourceHelper.GetImage("MibeTo.Application.Resources.filterex.gif");
			resumeFilters.ImageAlign = ContentAlignment.MiddleLeft;

			// Fills the summary label once at start; later it is refreshed from
			// OnPropertyChangedEx.
			SetTableFilterSortLabel();

			// Trims and rebuilds the row menu each time it opens.
			theContextMenu2.Popup += new EventHandler(OnPopup);
		}
 
		/// <summary>
		/// Pairs with EndUpdate: records the SysId of the current row before the grid is frozen for
		/// a data change.
		/// </summary>
		public void BeginUpdate()
		{
			DataRow row = this.GetActiveRow() as DataRow;
			if (row == null)
				this.sysId = string.Empty;
			else
				this.sysId = row["SysId"].ToString();

			m_grid.SuspendLayout();
			m_grid.BeginInit();
		}

		/// <summary>
		/// Searches the view in its new order for the row recorded by BeginUpdate; for example a
		/// row at index 3 that sorts to index 0 ends up selected at 0. If no row matches, or none
		/// was recorded, the selection is not changed.
		/// </summary>
		public void EndUpdate()
		{
			m_grid.ResumeLayout();
			m_grid.EndInit();

			if (sysId != string.Empty)
			{
				for (int i=0;i<m_manager.DataSource.DefaultView.Count;i++)
				{
					if (m_manager.DataSource.DefaultView[i]["SysId"].ToString() == sysId)
					{
						this.m_grid.CurrentRowIndex = i;
						this.m_grid.Select(i);
						return;
					}
				}
			}
		}

		/// <summary>
		/// Detaching the handlers stops the manager from calling into a closed form; the grid
		/// layout is then written to the file read in the constructor.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			m_manager.PropertyChanged -= new EventHandler(OnPropertyChangedEx);
			m_manager.Filters.ListChangedEx -= new FilterEventHandler(OnListChangedEx);

			m_gridHelper.Save(m_application.Path + "Notes" + m_manager.DataSource.TableName + ".xml");
			base.OnClosing (e);
		}

		/// <summary>
		/// Exposes the row menu so callers can add their own items to it, typically from a
		/// ContextRequested handler.
		/// </summary>
		internal ContextMenu GetContextMenu()
		{
			return this.theContextMenu2;
		}

		/// <summary>
		/// Builds the close button and the grid in code. The button sits 110 px in from the form's
		/// right edge and 6 px below panel1, at y = 32 + 360 + 6 = 398 with the designer sizes.
		/// </summary>
		private void CreateControls()
		{
			this.btnClose = new MibeTo.Controls.OCButton();
			this.btnClose.Location = new System.Drawing.Point(this.Width - 110, this.panel1.Top + this.panel1.Height + 6);
			this.btnClose.Size = new System.Drawing.Size(90, 24);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 4;
			this.btnClose.Text = m_application.GetResourceString("BTN_CLOSE");
			this.btnClose.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
			this.btnClose.Image = MibeTo.Controls.Helper.RessourceHelper.GetImage("MibeTo.Application.Resources.close.gif");
			this.btnClose.Text = m_application.GetResourceString("BTN_CLOSE");
			this.btnClose.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
			this.btnClose.Click += new EventHandler(OnCloseClick);
			this.Controls.Add(this.btnClose);
			// 
			// helpContent
			// 
			this.helpContent.Text = m_application.GetResourceString("TABLE_HELP");

			// 
			// m_grid
			// 
			this.m_grid = new MibeTo.Application.Component.TableDatagrid();
			this.m_grid.AllowNavigation = false;
			this.m_grid.AllowSorting = false;
			// One pixel smaller than panel1 in each direction (631 x 359 with the designer sizes)
			// so the panel border stays visible.
			this.m_grid.Size = new Size(this.panel1.Width - 1, this.panel1.Height - 1);
			this.m_grid.RowHeadersVisible = false;
			this.m_grid.ParentRowsVisible = false;
			this.m_grid.CaptionVisible = false;
			this.m_grid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_grid.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
			// The grid's three events are the entry points for row selection, the column menu and
			// the row menu.
			this.m_grid.RowSelected +=new EventHandler(OnRowSelected);
			this.m_grid.PopupMenu +=new EventHandler(OnPopupMenu);
			this.m_grid.ContentPopupMenu +=new EventHandler(OnContentPopupMenu);
			this.panel1.Controls.Add(this.m_grid);

			// Columns need m_manager's table and the menus need resource strings, so both run
			// after the grid exists.
			this.CreateColumns();
			this.CreateMenuItems();
		}

		/// <summary>
		/// Builds one table style holding a column style for each DataColumn that GridHelper maps;
		/// columns for which it returns null are not shown.
		/// </summary>
		private void CreateColumns()
		{
			// Setup datagrid
			DataGridTableStyle tableStyle = new DataGridTableStyle();
			// The style only applies when its MappingName equals the bound table's name.
			tableStyle.MappingName = m_manager.DataSource.TableName;
			tableStyle.AlternatingBackColor = Color.WhiteSmoke;
			tableStyle.AllowSorting = false;

			// Dynamically create grid columns
			for(int i = 0; i < m_manager.DataSource.Columns.Count; i++)
			{
				DataColumn col = m_manager.DataSource.Columns[i];

				DataGridColumnStyle columnStyle = GridHelper.GetColumnStyle(col);
				if (columnStyle != null)
					tableStyle.GridColumnStyles.Add(columnStyle);
			}

			// Apply the style to the datagrid.
			// We clear first to delete the id column that the datagrid automatically creates
			this.m_grid.TableStyles.Clear();
			this.m_grid.TableStyles.Add(tableStyle);
			
			this.m_grid.UserInit();
			this.m_grid.BeginInit();
			// Binding happens after the style is in place so the grid picks up the custom columns.
			this.m_grid.SetDataBinding(m_manager.DataSource, "");
			this.m_grid.EndInit();
		}
		#endregion

		#region Dispose

		/// <summary>
		/// Releases resources used by component.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblChoose = new System.Windows.Forms.Label();
			this.panCommandBars = new System.Windows.Forms.Panel();
			this.helpContent = new System.Windows.Forms.Label();
			this.resumeFilters = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Location = new System.Drawing.Point(8, 32);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(632, 360);
			this.panel1.TabIndex = 3;
			// 
			// lblChoose
			// 
			this.lblChoose.Location = new System.Drawing.Point(0, 0);
			this.lblChoose.Name = "lblChoose";
			this.lblChoose.TabIndex = 0;
			// 
			// panCommandBars
			// 
			this.panCommandBars.BackColor = System.Drawing.Color.Gray;
			this.panCommandBars.Dock = System.Windows.Forms.DockStyle.Top;
			this.panCommandBars.Location = new System.Drawing.Point(0, 0);
			this.panCommandBars.Name = "panCommandBars";
			this.panCommandBars.Size = new System.Drawing.Size(648, 26);
			this.panCommandBars.TabIndex = 4;
			// 
			// helpContent
			// 
			this.helpContent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.helpContent.Location = new System.Drawing.Point(8, 400);
			this.helpContent.Name = "helpContent";
			this.helpContent.Size = new System.Drawing.Size(456, 23);
			this.helpContent.TabIndex = 6;
			this.helpContent.Text = "Valeur estimation :";
			this.helpContent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// resumeFilters
			// 
			this.resumeFilters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.resumeFilters.Location = new System.Drawing.Point(8, 424);
			this.resumeFilters.Name = "resumeFilters";
			this.resumeFilters.Size = new System.Drawing.Size(456, 23);
			this.resumeFilters.TabIndex = 8;
			this.resumeFilters.Text = "#filtres";
			this.resumeFilters.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// NotesPage
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(648, 445);
			this.Controls.Add(this.resumeFilters);
			this.Controls.Add(this.helpContent);
			this.Controls.Add(this.panCommandBars);
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.MaximizeBox = false;
			this.MinimumSize = new System.Drawing.Size(632, 464);
			this.Name = "NotesPage";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Table";
			this.ResumeLayout(false);

		}
		#endregion

		#region Command events

		private void OnCloseClick(object sender, EventArgs e)
		{
			// Close the window
			this.Close();
		}
		#endregion

		/// <summary>
		/// Show customize dialog
		/// </summary>
		internal void ShowPersonalizeDialog()
		{
			using (PersonalizeWineGrid page = new PersonalizeWineGrid (m_application, this.m_grid))
			{
				page.ShowDialog(this);
			}
		}

		/// <summary>
		/// Send datagrid content to Excel
		/// </summary>
		internal void SendToExcel(string filePath)
		{
			// Set only when a target file is known, so cancelling the save dialog skips the
			// export.
			bool doIt = false;
			if (filePath == null || filePath == string.Empty)
			{
				// Ask the user where to save the file
				using (SaveFileDialog d = new SaveFileDialog())
				{
					d.Filter = "Fichiers Excel (*.csv)|*.csv";

					if (d.ShowDialog(this) == DialogResult.OK)
					{
						filePath = d.FileName;
						doIt = true;
					}
				}
			}
			else
				doIt = true;

			// The export runs once the file is known: given by the caller or picked in the dialog.
			if (doIt)
			{
				// Export
				this.Cursor = Cursors.WaitCursor;
				// Lets the wait cursor paint before the export, which blocks the UI thread.
				System.Windows.Forms.Application.DoEvents();

				m_grid.ExportToExcel(filePath);
				
				System.Windows.Forms.Application.DoEvents();
				this.Cursor = Cursors.Default;
				m_application.ShowMessage (m_application.GetResourceString("DEFAULT_MSG_CAPTION"), m_application.GetResourceString("GRID_EXCEL_OK"), 
					MessageBoxIcon.Information, MessageBoxButtons.OK);
			}
		}

		/// <summary>
		/// Raised with this form as sender each time the grid reports a row selection.
		/// </summary>
		public event EventHandler RowSelected;
		private void OnRowSelected(object sender, EventArgs e)
		{
			if (RowSelected != null)
				RowSelected(this, EventArgs.Empty);
		}

		/// <summary>
		/// Maps the grid's current index through DefaultView, so the returned row matches the
		/// displayed, sorted order; returns null when the grid has no current row (index -1).
		/// </summary>
		public DataRow GetActiveRow()
		{
			// Get the current row (current item)
			if (m_grid.CurrentRowIndex > -1 && m_grid.CurrentRowIndex < m_manager.DataSource.Rows.Count)
				return m_manager.DataSource.DefaultView[this.m_grid.CurrentRowIndex].Row;
			
			return null;
		}

		/// <summary>
		/// Finds the Note behind the active row by comparing its SysId with each note's SystemUID
		/// over every wine in the active cellar; returns null when there is no active row or no
		/// match.
		/// </summary>
		internal Note GetSelectedNote()
		{
			DataRow row = this.GetActiveRow();
			if (row == null)
				return null;

			string sysId = row["SysId"].ToString();
			Note selectedNote = null;

			ObjectCollection col = m_application.ActiveCellar.GetCollection(ObjectType.Wine);
			for (int i = 0; i < col.Count; i++)
			{
				Wine w = (Wine)col[i];
				for (int j = 0; j < w.Notes.Count; j++)
				{
					Note note = (Note)w.Notes[j];
					if (note.SystemUID == sysId)
					{
						selectedNote = note;
						break;
					}
				}
			}
	
			return selectedNote;
		}

		#region    Commands

		/// <summary>
		/// Builds both menus. In the column menu the filter-type submenu gets one FilterMenuItem
		/// per filter type, with FilterType.Unknown entries turned into separators; only the others
		/// get a click handler.
		/// </summary>
		private void CreateMenuItems ()
		{
			// Popup
			this.theContextMenu.MenuItems.Add (this.m_name);
			this.theContextMenu.MenuItems.Add (new MenuItem("-"));

			this.m_sortAsc.Text = m_application.GetResourceString ("SORT_ASC");
			this.m_sortDesc.Text = m_application.GetResourceString ("SORT_DESC");
			this.m_sortRemove.Text = m_application.GetResourceString ("SORT_REMOVE");
			this.m_sortRemoveAll.Text = m_application.GetResourceString ("SORT_REMOVE_ALL");
			this.theContextMenu.MenuItems.Add (this.m_sortAsc);
			this.theContextMenu.MenuItems.Add (this.m_sortDesc);
			this.theContextMenu.MenuItems.Add (this.m_sortRemove);
			this.theContextMenu.MenuItems.Add (new MenuItem("-"));
			this.theContextMenu.MenuItems.Add (this.m_sortRemoveAll);
			this.m_sortAsc.Click += new EventHandler(OnSortAsc);
			this.m_sortDesc.Click += new EventHandler(OnSortDesc);
			this.m_sortRemove.Click += new EventHandler(OnRemoveSort);
			this.m_sortRemoveAll.Click += new EventHandler(OnRemoveAllSorts);

			this.theContextMenu.MenuItems.Add (new MenuItem("-"));

			this.m_filters = new MenuItem();
			this.m_filterNew.Text = m_application.GetResourceString ("FILTER_ADD");
			this.m_filters.Text = m_application.GetResourceString ("FILTERS");
			this.m_filterRemoveAll.Text = m_application.GetResourceString ("FILTER_REMOVE_ALL");

			this.theContextMenu.MenuItems.Add (this.m_filterNew);
			this.theContextMenu.MenuItems.Add (this.m_filters);
			this.theContextMenu.MenuItems.Add (new MenuItem("-"));
			this.theContextMenu.MenuItems.Add (this.m_filterRemoveAll);

			this.m_filterRemoveAll.Click += new EventHandler(OnRemoveAllFilters);

			// Every supported filter type gets an item once here; EnumFilters later enables the
			// ones valid for the clicked column.
			FilterTypeCollection ftCol = FilterFactory.Instance.AllFilters;
			MibeTo.Application.Component.FilterMenuItem item;
			for(int i = 0; i < ftCol.Count; i++)
			{
				item = new MibeTo.Application.Component.FilterMenuItem(string.Empty, ftCol[i]);

				if (ftCol[i] == FilterType.Unknown)
					item.Text = "-";
				else
				{
					item.Text = m_application.GetResourceString("FILTER_" + ftCol[i].ToString())+ "...";
					item.Click += new EventHandler(OnAddFilter);
				}

				m_filterNew.MenuItems.Add(item);
			}


			// Grid context menu
			MenuItem openMenuNoteItem = new MenuItem(m_application.GetResourceString("SALES_MNU_OPEN"));
			MenuItem openNoteReport = new MenuItem(m_application.GetResourceString("WINE_CREATE_REPORT"));
			MenuItem openMenuWineItem = new MenuItem(m_application.GetResourceString("TRACK_MNU_OPEN_WINE"));
			MenuItem deleteMenuItem = new MenuItem(m_application.GetResourceString("SALES_MNU_DELETE"));

			// The six entries added here are the fixed part that OnPopup keeps.
			this.theContextMenu2.MenuItems.Add(openMenuNoteItem);
			this.theContextMenu2.MenuItems.Add(openMenuWineItem);
			this.theContextMenu2.MenuItems.Add(openNoteReport);
			this.theContextMenu2.MenuItems.Add(new MenuItem("-"));
			this.theContextMenu2.MenuItems.Add(deleteMenuItem);
			this.theContextMenu2.MenuItems.Add(new MenuItem("-"));
			
			// + the fixed menus

			openNoteReport.Click += new EventHandler(OnPrintNote);
			openMenuNoteItem.Click += new EventHandler(OnOpenNoteClick);
			deleteMenuItem.Click += new EventHandler(OnDeleteNoteClick);
			openMenuWineItem.Click += new EventHandler(OnOpenWineClick);
		}

		/// <summary>
		/// Refreshes the menu state for the clicked column, then shows it at the mouse position
		/// converted to grid coordinates.
		/// </summary>
		private void OnPopupMenu(object sender, EventArgs e)
		{
			this.PreparePopupMenu();

			// Show popup
			Point mousePos = m_grid.PointToClient(new Point(Control.MousePosition.X, Control.MousePosition.Y));
			this.theContextMenu.Show(m_grid, mousePos);
		}

		/// <summary>
		/// Uses the single table style added in CreateColumns; ColumnIndex counts only the
		/// displayed column styles, so columns skipped there are not counted.
		/// </summary>
		private string GetColumnName()
		{
			return this.m_grid.TableStyles[0].GridColumnStyles[this.m_grid.ColumnIndex].MappingName;
		}

		/// <summary>
		/// Sets the column caption as the menu header and enables each command only where it
		/// changes something: a column sorted ascending can only switch to descending or be
		/// removed, and any other sort type is handled as descending.
		/// </summary>
		private void PreparePopupMenu()
		{
			string colname = this.GetColumnName();

			this.m_name.Text = "\"" + m_manager.DataSource.Columns[colname].Caption + "\"";

			if (m_manager.Sorts.Contains(colname))
			{
				this.m_sortRemove.Enabled = true;

				SortingType type = m_manager.Sorts.GetSortingType(colname);
				if (type == SortingType.Asc)
				{
					this.m_sortAsc.Enabled = false;
					this.m_sortDesc.Enabled = true;
				}
				else
				{
					this.m_sortAsc.Enabled = true;			
					this.m_sortDesc.Enabled = false;
				}
			}
			else
			{
				this.m_sortRemove.Enabled = false;
				this.m_sortAsc.Enabled = true;
				this.m_sortDesc.Enabled = true;
			}

			// Remove All sorts
			if (m_manager.Sorts.Count > 0)
				this.m_sortRemoveAll.Enabled = true;
			else
				this.m_sortRemoveAll.Enabled = false;


			// Remove All filters
			if (m_manager.Filters.Count > 0)
				m_filterRemoveAll.Enabled = true;
			else
				m_filterRemoveAll.Enabled = false;


			// Check all 
			this.EnumFilters(colname);
		}

		/// <summary>
		/// Disables every filter-type item, then enables only those the column's filter supports,
		/// stamping each with the column name that OnAddFilter reads back.
		/// </summary>
		private void EnumFilters(string columnName)
		{
			for(int i = 0; i < m_filterNew.MenuItems.Count;	i++)
				m_filterNew.MenuItems[i].Enabled = false;

			m_filterNew.Enabled = false;

			DataColumn col = m_manager.DataSource.Columns[columnName];
			// A mapping name with no matching DataColumn leaves the whole filter submenu disabled.
			if (col == null)
				return;

			IFilter filter = FilterFactory.Instance.Get(m_manager, col); 
			if (filter != null)
			{
				m_filterNew.Enabled = true;

				FilterTypeCollection ftCol = filter.SupportedFilters;
				for(int i = 0; i < ftCol.Count; i++)
				{
					MibeTo.Application.Component.FilterMenuItem menuItem = this.Find(this.m_filterNew, ftCol[i]);
					menuItem.ColumnName = columnName;	// Very important : tells the selected column
					menuItem.Enabled = true;			// Makes it visible
				}
			}
		}

		/// <summary>
		/// Returns the child of parent whose FilterType is ft, or null when none matches.
		/// </summary>
		private MibeTo.Application.Component.FilterMenuItem Find(MenuItem parent, FilterType ft)
		{
			for (int j = 0; j < parent.MenuItems.Count; j++)
			{
				MibeTo.Application.Component.FilterMenuItem menu = (MibeTo.Application.Component.FilterMenuItem)parent.MenuItems[j];
				if (menu.FilterType == ft)
					return menu;
			}

			return null;
		}

		private void OnRemoveSort(object sender, EventArgs e)
		{
			m_manager.Sorts.Remove (this.GetColumnName());
		}

		/// <summary>
		/// Removing the column's sort before adding a new one keeps at most one Sorting per column;
		/// BeginUpdate and EndUpdate batch the two changes before Update applies them.
		/// </summary>
		private void OnSortAsc(object sender, EventArgs e)
		{
			m_manager.BeginUpdate();

			m_manager.Sorts.Remove (this.GetColumnName());

			Sorting sort = new Sorting(m_manager, m_manager.DataSource.Columns[this.GetColumnName()]);
			sort.SortingType = SortingType.Asc;
			m_manager.Sorts.Add(sort);

			m_manager.EndUpdate();
			m_manager.Update();
		}

		/// <summary>
		/// Same steps as OnSortAsc with a descending sort.
		/// </summary>
		private void OnSortDesc(object sender, EventArgs e)
		{
			m_manager.BeginUpdate();

			m_manager.Sorts.Remove (this.GetColumnName());

			Sorting sort = new Sorting(m_manager, m_manager.DataSource.Columns[this.GetColumnName()]);
			sort.SortingType = SortingType.Desc;
			m_manager.Sorts.Add(sort);

			m_manager.EndUpdate();
			m_manager.Update();
		}

		private void OnRemoveAllSorts(object sender, EventArgs e)
		{
			m_manager.Sorts.Clear();
		}

		/// <summary>
		/// Builds a fresh filter for the column recorded on the clicked item, gives it that item's
		/// filter type and lets the user set its value in FilterPage.
		/// </summary>
		private void OnAddFilter (object sender, EventArgs e)
		{
			MibeTo.Application.Component.FilterMenuItem mnu = (MibeTo.Application.Component.FilterMenuItem)sender;
			if (mnu == null)
				return;

			DataColumn col = m_manager.DataSource.Columns[mnu.ColumnName];
			if (col == null)
				return;

			IFilter filter = FilterFactory.Instance.Get(m_manager, col); 
			if (filter == null)
				return;

			filter.FilterType = mnu.FilterType;

			this.ShowFilterPage (filter);
		}

		/// <summary>
		/// OK adds the filter unless it is already listed, No removes it if listed, and any other
		/// result leaves the filter list unchanged; the dialog is owned by the application's parent
		/// window.
		/// </summary>
		private void ShowFilterPage (IFilter filter)
		{
			using (FilterPage p = new FilterPage(m_application, filter))
			{
				DialogResult res = p.ShowDialog(((OCApplication)m_application).Parent);
				if (res == DialogResult.OK)
				{
					if (!m_manager.Filters.Contains(filter))
						m_manager.Filters.Add(filter);
				}
				else if (res == DialogResult.No)
				{
					if (m_manager.Filters.Contains(filter))
						m_manager.Filters.Remove(filter);
				}
			}
		}

		private void OnRemoveAllFilters (object sender, EventArgs e)
		{
			m_manager.Filters.Clear();
		}

		/// <summary>
		/// Keeps the m_filters submenu in step with the manager's filter list. Clear empties it,
		/// Remove drops the item holding the same filter object, and Add appends an item whose
		/// label shows the column caption, the filter type and the value; any other event id is
		/// ignored.
		/// </summary>
		private void OnListChangedEx(object sender, FilterEventArgs e)
		{
			if (e.EventId == FilterEventArgs.EVT_CLEAR)
			{
				m_filters.MenuItems.Clear();
				// Index 9 is m_filters (header, separator, four sort items with one separator,
				// separator, new filter, then filters); it is hidden and shown again at once after
				// its items change, so it ends up visible.
				this.theContextMenu.MenuItems[9].Visible = false;	// To open
				this.theContextMenu.MenuItems[9].Visible = true;	// To close
			}
			else 
			{
                if (e.EventId == FilterEventArgs.EVT_REMOVE)
				{
					MibeTo.Application.Component.FilterMenuItem menu = null;
					for(int i = 0; i < m_filters.MenuItems.Count; i++)
					{
						menu = (MibeTo.Application.Component.FilterMenuItem)m_filters.MenuItems[i];
						if (menu.Filter == e.Filter)
						{
							m_filters.MenuItems.RemoveAt(i);

							this.theContextMenu.MenuItems[9].Visible = false;	// To open
							this.theContextMenu.MenuItems[9].Visible = true;	// To close
							return;
						}
					}
				}
                else if (e.EventId == FilterEventArgs.EVT_ADD)
				{
					MibeTo.Application.Component.FilterMenuItem menu	= new MibeTo.Application.Component.FilterMenuItem(e.Filter);
					menu.Text = Utility.Format (m_application.GetResourceString("FILTER_REMOVE"), 
						e.Filter.Column.Caption, m_application.GetResourceString("FILTER_" + e.Filter.FilterType.ToString()), e.Filter.Value.ToString());

					this.theContextMenu.MenuItems[9].Visible = false;	// To open
					this.theContextMenu.MenuItems[9].Visible = true;	// To close

					m_filters.MenuItems.Add(menu);
					// Clicking the item removes its filter from the manager, which raises
					// EVT_REMOVE and removes the item itself.
					menu.Click +=new EventHandler(OnRemoveFilterEx);
				}

			}
		}

		private void OnRemoveFilterEx(object sender, EventArgs e)
		{
			MibeTo.Application.Component.FilterMenuItem mnu = (MibeTo.Application.Component.FilterMenuItem)sender;
			if (mnu == null)
				return;

			m_manager.Filters.Remove(mnu.Filter);
		}

		#endregion


		#region Popup context menu

		/// <summary>
		/// Drops every item past the six fixed ones, so items added for the previous popup do not
		/// pile up, then lets subscribers add new ones.
		/// </summary>
		private void OnPopup(object sender, EventArgs e)
		{
			while(this.theContextMenu2.MenuItems.Count > 6)
				this.theContextMenu2.MenuItems.RemoveAt(6);

			this.OnContextRequested();
		}

		public event EventHandler ContextRequested;
		private void OnContextRequested()
		{
			if (ContextRequested != null)
				ContextRequested(this, EventArgs.Empty);
		}
		
		/// <summary>
		/// Shows the row menu at the mouse position converted to grid coordinates; the menu's Popup
		/// event then runs OnPopup.
		/// </summary>
		private void OnContentPopupMenu(object sender, EventArgs e)
		{
			Point mousePos = m_grid.PointToClient(new Point(Control.MousePosition.X, Control.MousePosition.Y));
			this.theContextMenu2.Show(m_grid, mousePos);
		}

		/// <summary>
		/// After the Yes answer, the delete is queued on the note's wine and applied at once.
		/// </summary>
		private void OnDeleteNoteClick (object sender, EventArgs e)
		{
			// Are you sure ?
			DialogResult res = m_application.ShowMessage ("MibeTo", m_application.GetResourceString("SALES_DELETE_DIALOG"), 
				MessageBoxIcon.Question, MessageBoxButtons.YesNo);
			if (res == DialogResult.Yes)
			{
				Note note = this.GetSelectedNote();
				if (note == null)
					return;

				note.Wine.NoteWorkqueue.Set (WorkqueueItemType.Deleted, note);
				note.Wine.NoteWorkqueue.Apply();
			}
		}

		/// <summary>
		/// The busy cursor covers both the note lookup and the modal note window.
		/// </summary>
		private void OnOpenNoteClick (object sender, EventArgs e)
		{
			m_application.SetCursor(true);

			Note note = this.GetSelectedNote();
			if (note != null)
			{
				INoteWindow win = (INoteWindow)m_application.GetWindow(WindowType.Note, note);
				win.ShowDialog();
			}
	
			m_application.SetCursor(false);
		}

		private void OnOpenWineClick (object sender, EventArgs e)
		{
			m_application.SetCursor(true);

			Note note = this.GetSelectedNote();
			if (note != null)
			{
				IWindow win = m_application.GetWindow(WindowType.WineCard, note.Wine);
				win.Show();
			}

			m_application.SetCursor(false);
		}

		/// <summary>
		/// Create a  pre-configured report
		/// </summary>
		private void OnPrintNote(object sender, EventArgs e)
		{
			Note note = this.GetSelectedNote();
			if (note == null)
				return;

			m_application.Animate (AnimationType.Work, true);
			m_application.SetCursor (true);

			IReport report = m_application.ReportEngine.GetSystemReport (PredefinedReport.Notes);

			if (report != null)
			{
				ArrayList notesList = new ArrayList();
				notesList.Add (note);

				// We ask our helper to define a unique temporary file name
				string tempFileName = Utility.GetUniqueFileName (m_application.Path + "Cache\\", "WineNotes", null);

				bool done = false;
				try
				{
					report.Create (notesList, tempFileName);
					done = true;
				}
				catch (Exception ex)
				{
					// Log this error
					EventLog.Write (ex);

					m_application.ShowMessage (m_application.GetResourceString("DEFAULT_MSG_CAPTION"), m_application.GetResourceString("MSG_REPORT_ERROR"), 
						MessageBoxIcon.Error, MessageBoxButtons.OK);
				}

				if (done)
				{
					this.ProcessShellWindow (tempFileName);
				}

				notesList = null;
			}

			m_application.SetCursor (false);
			m_application.StopAnimate();

		}

		/// <summary>
		/// Asks whether to open the generated file; only an answer of AlwaysActionType.Yes passes
		/// it on to the shell window.
		/// </summary>
		private void ProcessShellWindow (string fileName)
		{
			IConfirmDialogWindow Confirm = (IConfirmDialogWindow)m_application.GetWindow(WindowType.ConfirmDialog, new object[0]);
			Confirm.Name = "ShellWindow";
			Confirm.Text = m_application.GetResourceString("MSG_SHELL_REPORT");

			Confirm.ShowDialog();

			if (Confirm.AlwaysActionType == AlwaysActionType.Yes)
				this.ExecuteShellWindow (fileName);
		}
		
		private void ExecuteShellWindow(string destFileName)
		{
			IShellWindow win = (IShellWindow)m_application.GetWindow (WindowType.Shell, null);
			if (win != null)
				win.Start(destFileName);
		}
		#endregion

		#region Filter&sort label

		/// <summary>
		/// The label shows the filter list's text first and the sort list's text second, in that
		/// order, as the resource format's two arguments; the leading spaces keep the text clear of
		/// the filter image drawn at the left edge.
		/// </summary>
		private void SetTableFilterSortLabel()
		{
			string sortDescription = this.m_manager.Filters.ToString();
			string filterDescription = this.m_manager.Sorts.ToString();

			this.resumeFilters.Text = "      " + Utility.Format (m_application.GetResourceString("TABLE_FILTERS_SORTS"), sortDescription, filterDescription);
		}

		private void OnPropertyChangedEx(object sender, EventArgs e)
		{
			// Bound again: a re-sorted view keeps its row count, and the grid would go on showing
			// the rows (and the current cell's text) in their former order.
			this.m_grid.SetDataBinding(m_manager.DataSource, "");
			// Runs on every manager property change, so the summary always matches the current
			// filters and sorts.
			this.SetTableFilterSortLabel();
		}
		#endregion

	}
}
