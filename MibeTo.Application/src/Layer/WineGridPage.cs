/*
 * Shows the active cellar's wines in a read-only data grid, with a search combo box above it and
 * bottle-count and value labels below. Every refill (initial load, search, list assignment) clears
 * and refills the one m_wineList in place, rebinds the grid and then recomputes the labels. Search
 * history is read from a UTF-8 terms file under the application path at startup and written back
 * on close. The grid layout is loaded from and saved to WineGrid.xml. A context menu built once in
 * the constructor opens the selected wine in a wine window on a given tab, and can also print,
 * export, duplicate or delete it.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using MibeTo.Framework;
using MibeTo.Framework.Core;
using MibeTo.Framework.Interface;
using MibeTo.Controls;
using MibeTo.Controls.Helper;
using MibeTo.Application.Component;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Text;

namespace MibeTo.Application.Layer
{
	public class WineGridPage : System.Windows.Forms.Form
	{
        /// <summary>
        /// Row count of dataGridColumns, and CreateColumns walks every row. Any row that
        /// CreateColumnsArray leaves unset makes CreateColumns throw when it calls ToString on the
        /// null name.
        /// </summary>
        private const int COLUMNS = 28;
        /// <summary>
        /// Formatted with the application Path put directly in front, so Path must end with a
        /// separator: a Path of "data/" gives "data/terms.txt".
        /// </summary>
        private const string FILE_NAME = "{0}terms.txt";

        private Panel panel1;
        private OCButton btnClose;
        private IApplication m_application;
        private Label lblChoose;
        internal Panel panCommandBars;
        private OCAutoCompleteComboBox txtSearch;
        private OCButton btnSearch;
        /// <summary>
        /// Each row pairs a Wine property name, used as the column MappingName and as the suffix of
        /// the "GRID_" header resource key, with a column width in pixels stored as a string.
        /// </summary>
        private string[,] dataGridColumns;
        /// <summary>
        /// Registered with the active cellar in the constructor and unregistered in OnClosing, so
        /// the pair must stay balanced.
        /// </summary>
        private DefaultSpy m_wineSpy = new DefaultSpy(ObjectType.Wine);
        private WineDatagrid m_grid = null;
        private Label lblBottlesCount;
        private Label lblTotal;
        private OCButton allWines;
        private OCButton deleteFr;
        /// <summary>
        /// The only list ever bound to the grid. It is cleared and refilled rather than replaced,
        /// so the grid, GetSelected and CalcValues always work on the same instance.
        /// </summary>
        private BindingList m_wineList = new BindingList();
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Applies the saved column layout from WineGrid.xml after the columns exist, and writes it
        /// back in OnClosing.
        /// </summary>
        private WineGridHelper m_gridHelper = null;
        /// <summary>
        /// Maps each localized shortcut label to the query string Search actually runs.
        /// StringDictionary compares keys case-insensitively, and Add throws if two labels resolve
        /// to the same text.
        /// </summary>
        private StringDictionary shortcuts = new StringDictionary();

        [DllImport("user32.dll")]
        private static extern int LockWindowUpdate(int hwndLock);

		/// <summary>
		/// Order matters here: InitializeComponent creates panel1 and txtSearch, which
		/// CreateControls positions against. The spy is registered before any data is read.
		/// </summary>
		internal WineGridPage(IApplication application)
        {
            InitializeComponent();
            
            this.m_application = application;
            m_application.ActiveCellar.RegisterSpy(this.m_wineSpy);                
            this.m_wineSpy.Change += new EventHandler(this.m_wineSpy_Change);
		    
            // Must run before CreateControls, because CreateControls calls CreateColumns, which
            // reads this array.
            CreateColumnsArray();
            CreateControls();
            CreateMenuItems();	
            
            // Created only after CreateControls has built m_grid and its columns, so the loaded
            // layout is applied on top of the default widths.
            this.m_gridHelper = new WineGridHelper(m_grid);
            this.m_gridHelper.Load(m_application.Path + "WineGrid.xml");
            
            ApplicationHelper.SetIcon(this);
            this.Text = this.m_application.GetResourceString("WIN_GRID_TITLE");
            this.txtSearch.KeyDown += new KeyEventHandler(this.txtSearch_KeyDown);

            // The same four labels are put into the combo box by AddCoreShortcuts. Here each label
            // is tied to its query: the all-wine label maps to "*", and the two date shortcuts map
            // to a letter followed by the current year.
            this.shortcuts.Add(this.m_application.GetResourceString("FS_ALL_WINE"), "*");
            this.shortcuts.Add(this.m_application.GetResourceString("FS_ALL_CELLAR"), "-0");
            this.shortcuts.Add(this.m_application.GetResourceString("FS_CONSUME"), "B" + System.DateTime.Now.Year.ToString());
            this.shortcuts.Add(this.m_application.GetResourceString("FS_BEST"), "A" + System.DateTime.Now.Year.ToString());

            // Saved terms come first and are deduplicated case-insensitively by AddOrUpdate. The
            // shortcut labels are then added directly; they cannot repeat a saved term because
            // SaveSearchTerms never writes them.
            LoadSearchTerms();
            AddCoreShortcuts();
        }

        /// <summary>
        /// Reads the terms file line by line and adds each non-blank trimmed line through
        /// AddOrUpdate. A missing file leaves the history empty. Any read error ends loading
        /// silently and keeps the lines read so far.
        /// </summary>
        private void LoadSearchTerms()
        {
            string fileName = String.Format(FILE_NAME, this.m_application.Path);
            if (!File.Exists(fileName))
                return;


            StreamReader reader = null;

            try
            {
                reader = new StreamReader(fileName, System.Text.Encoding.UTF8);
                string lineValue = null;
                while ((lineValue = reader.ReadLine()) != null)
                {
                    if (lineValue.Trim() != String.Empty)
                        this.AddOrUpdate(lineValue.Trim());
                }
            }
            catch
            {
            }
            finally
            {
                // Closes the reader whether the loop ended normally or by an exception.
                if (reader != null)
                {
                    reader.Close();
                    reader = null;
                }
            }
        }

        /// <summary>
        /// Rewrites the terms file from the combo box items. The old file is deleted first; if that
        /// fails, the method returns without writing, so the old file stays as it was. Write errors
        /// are swallowed.
        /// </summary>
        private void SaveSearchTerms()
        {
            string fileName = String.Format(FILE_NAME, this.m_application.Path);
            bool isDeleted = true;

            if (File.Exists(fileName))
            {
                try
                {
                    File.Delete(fileName);

                }
                catch
                {
                    isDeleted = false;
                }
            }

            if (!isDeleted)
                return;

            StreamWriter writer = null;

            try
            {
                // The file was just deleted, so opening it in append mode still starts an empty
                // file.
                writer = new StreamWriter(fileName, true, System.Text.Encoding.UTF8);

                for (int i = 0; i < txtSearch.Items.Count; i++)
                {
                    string t = txtSearch.Items[i].ToString().Trim();
                    // Blank items and shortcut labels are not written. Because the key check
                    // ignores case, a label typed in another case is skipped too.
                    if (t != String.Empty && !this.shortcuts.ContainsKey(t))
                    {
                        writer.WriteLine(t);
                    }
                }
            }
            catch
            {

            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                    writer = null;
                }
            }
        }

        /// <summary>
        /// Adds terms to the combo box only when no item matches it ignoring case; an existing item
        /// is left untouched. With "Bordeaux" present, "BORDEAUX" is not added. txtSearch is
        /// Sorted, so a new item lands in alphabetical position.
        /// </summary>
        internal void AddOrUpdate(string terms)
        {
            bool exist = false;
            for (int i = 0; i < txtSearch.Items.Count; i++)
            {
                if (terms.ToLower() == txtSearch.Items[i].ToString().ToLower())
                {
                    exist = true;
                    break;
                }
            }

            if (!exist)
            {
                this.txtSearch.Items.Add(terms);
            }
        }

		/// <summary>
		/// Fills all 28 rows. Names must match Wine property names for the grid to bind them, and
		/// each name also picks a "GRID_" header resource.
		/// </summary>
		private void CreateColumnsArray()
		{
			this.dataGridColumns = new string[COLUMNS, 2];
			this.dataGridColumns[0, 0] = "Name";
			this.dataGridColumns[0, 1] = "150";
			this.dataGridColumns[1, 0] = "Year";
			this.dataGridColumns[1, 1] = "40";
			this.dataGridColumns[2, 0] = "Reference";
			this.dataGridColumns[2, 1] = "80";
			this.dataGridColumns[3, 0] = "BuyPrice";
			this.dataGridColumns[3, 1] = "60";
			this.dataGridColumns[4, 0] = "EvaluatePrice";
			this.dataGridColumns[4, 1] = "60";
			this.dataGridColumns[5, 0] = "GeneralNote";
			this.dataGridColumns[5, 1] = "50";
			this.dataGridColumns[6, 0] = "Country";
			this.dataGridColumns[6, 1] = "80";
			this.dataGridColumns[7, 0] = "Area";
			this.dataGridColumns[7, 1] = "80";
            this.dataGridColumns[8, 0] = "Grid_Cepage";
			this.dataGridColumns[8, 1] = "80";
			this.dataGridColumns[9, 0] = "Appellation";
			this.dataGridColumns[9, 1] = "80";
			this.dataGridColumns[10, 0] = "BottleType";
			this.dataGridColumns[10, 1] = "80";
			this.dataGridColumns[11, 0] = "ConsumeMin";
			this.dataGridColumns[11, 1] = "80";
			this.dataGridColumns[12, 0] = "ConsumeMax";
			this.dataGridColumns[12, 1] = "80";
			this.dataGridColumns[13, 0] = "BestMin";
			this.dataGridColumns[13, 1] = "80";
			this.dataGridColumns[14, 0] = "BestMax";
			this.dataGridColumns[14, 1] = "80";
			this.dataGridColumns[15, 0] = "Comment";
			this.dataGridColumns[15, 1] = "100";
			this.dataGridColumns[16, 0] = "Degree";
			this.dataGridColumns[16, 1] = "60";
			this.dataGridColumns[17, 0] = "Temperature";
			this.dataGridColumns[17, 1] = "80";
			// CreateColumns gives this column a custom renderer and a fixed width of 100, so the
			// width stored here is not used.
			this.dataGridColumns[18, 0] = "WineColorString";
			this.dataGridColumns[18, 1] = "80";
			this.dataGridColumns[19, 0] = "Grid_Bottles";
			this.dataGridColumns[19, 1] = "90";
			this.dataGridColumns[20, 0] = "Grid_TotalEvaluatePrice";
			this.dataGridColumns[20, 1] = "120";
			this.dataGridColumns[21, 0] = "Grid_TotalBuyPrice";
			this.dataGridColumns[21, 1] = "90";
			this.dataGridColumns[22, 0] = "Classification";
			this.dataGridColumns[22, 1] = "90";
			this.dataGridColumns[23, 0] = "Cuvee";
			this.dataGridColumns[23, 1] = "90";
			this.dataGridColumns[24, 0] = "Grid_RackItems";
			this.dataGridColumns[24, 1] = "90";
			this.dataGridColumns[25, 0] = "Category";
			this.dataGridColumns[25, 1] = "90";
            this.dataGridColumns[26, 0] = "Owner";
            this.dataGridColumns[26, 1] = "90";
            this.dataGridColumns[27, 0] = "TemperatureMax";
            this.dataGridColumns[27, 1] = "90";
		}
		/// <summary>
		/// Persists state before base.OnClosing raises Closing: grid layout first, then the spy is
		/// unregistered, then the search history is saved.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
            this.m_gridHelper.Save(m_application.Path + "WineGrid.xml");
            m_application.ActiveCellar.UnRegisterSpy(this.m_wineSpy);
            this.SaveSearchTerms();
			base.OnClosing(e);
		}

        private void m_wineSpy_Change(object sender, EventArgs e)
        {
        }

		/// <summary>
		/// Expects InitializeComponent to have run, since every position is computed from panel1
		/// and txtSearch. It also wires the context menu's Popup; theContextMenu already exists
		/// because it is a field initializer.
		/// </summary>
		private void CreateControls()
		{
			// close button

            btnClose = new OCButton();
            // Places the button 6 px below panel1: with panel1 at Top 32 and Height 360, Y is 398.
            // The bottom-right anchor keeps it in that corner when the form is resized.
            btnClose.Location = new Point(this.Width - 110, panel1.Top + panel1.Height + 6);
            btnClose.Size = new Size(90, 24);
            btnClose.Name = "btnClose";
            btnClose.TabIndex = 4;
            btnClose.Text = m_application.GetResourceString("BTN_CLOSE");
            btnClose.Anchor = AnchorStyles.Right|AnchorStyles.Bottom;
			this.btnClose.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.close.gif");
            btnClose.Text = m_application.GetResourceString("BTN_CLOSE");
            btnClose.Anchor = AnchorStyles.Right|AnchorStyles.Bottom;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            
			this.Controls.Add(btnClose);
            
            // btnSearch
            this.btnSearch.Text = m_application.GetResourceString("BTN_SEARCH");

            // my cellar button
            this.allWines.Text = m_application.GetResourceString("WIN_GRIL_ALL");

            // btnSearch

            btnSearch.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.Wine.viewrack.gif");
 
            // Grid and datasource

            OCLine  line = new OCLine();
            line.Size = new Size(panel1.Width, 1);
            line.Anchor = AnchorStyles.Left|AnchorStyles.Top|AnchorStyles.Right;
            // Puts the separator 8 px under the search box (Top 8 + Height 21 + 8 = 37); the grid
            // starts one pixel lower, at 38.
            line.Location = new Point(0, txtSearch.Top + txtSearch.Height + 8);
            panel1.Controls.Add(line);

            m_grid = new WineDatagrid();
            this.m_grid.AllowNavigation = false;
            this.m_grid.Location = new System.Drawing.Point(0, line.Top + 1);
            // Leaves 40 px of panel height for the search row: a 360 px panel gives a 320 px grid.
            this.m_grid.Size = new System.Drawing.Size(panel1.Width - 1, panel1.Height - 6 - 34);
            this.m_grid.RowHeadersVisible = false;
            this.m_grid.ParentRowsVisible = false;
            this.m_grid.CaptionVisible = false;
            this.m_grid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            // A selection event opens the wine's window, and a row change pushes the wine to every
            // open rack window.
            this.m_grid.BaseObjectSelect += new BaseObjectEventHandler(m_grid_BaseObjectSelect);
            m_grid.Anchor = AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
            this.m_grid.RowChanged += new System.EventHandler(this.m_grid_RowChanged);
			
            panel1.Controls.Add(m_grid);
        
			// Columns must exist before the list is bound, so the table style is in place when
			// binding happens.
			this.CreateColumns();
			this.CreateDataSource();
			this.theContextMenu.Popup += new System.EventHandler(this.OnMenuPopup);
			this.m_grid.PopupMenu += new System.EventHandler(this.OnGridPopupMenu);

            this.deleteFr.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.deletefr.gif");
            ToolTipHelper.Set(this.deleteFr, new OCToolTip(m_application.GetResourceString("FS_CLEAR"), null, null));
        }

		private void CreateColumns()
		{
			System.Windows.Forms.DataGridTableStyle columnStyle = new System.Windows.Forms.DataGridTableStyle();
			// For a plain list the grid looks up the table style whose MappingName equals the
			// list's type name, so this must stay equal to the name of m_wineList's class.
			columnStyle.MappingName = "BindingList";
			for(int j = 0; j < COLUMNS; j++)
			{
                // The colour column is drawn by WineColorGridColumn; all other columns are text
                // columns.
                if (this.dataGridColumns[j, 0] != "WineColorString")
                {
                    System.Windows.Forms.DataGridColumnStyle tbSt = null;
                    tbSt = new System.Windows.Forms.DataGridTextBoxColumn();

                    // Only the two totals get the "n" number format, with thousands separators and
                    // the culture's default decimals.
                    if (this.dataGridColumns[j, 0] == "Grid_TotalEvaluatePrice" | this.dataGridColumns[j, 0] == "Grid_TotalBuyPrice")
                    {
                        ((System.Windows.Forms.DataGridTextBoxColumn)tbSt).Format = "n";
                    }
                    tbSt.NullText = string.Empty;
                    tbSt.ReadOnly = true;
                    tbSt.MappingName = dataGridColumns[j, 0];
                    tbSt.Width = System.Convert.ToInt32(dataGridColumns[j, 1]);
                    tbSt.HeaderText = m_application.GetResourceString("GRID_" + this.dataGridColumns[j, 0].ToString());
                    columnStyle.GridColumnStyles.Add(tbSt);
                }
                else
                {
                    System.Windows.Forms.DataGridColumnStyle tbSt = new WineColorGridColumn(this.m_application);
                    tbSt.NullText = string.Empty;
                    tbSt.ReadOnly = true;
                    tbSt.MappingName = "WineColorString";
                    tbSt.Width = 100;
                    tbSt.HeaderText = m_application.GetResourceString("GRID_" + this.dataGridColumns[j, 0].ToString());
                    columnStyle.GridColumnStyles.Add(tbSt);
                }
			}
			// Replaces any existing style so the grid has exactly one, then lets the grid finish
			// its own setup.
			this.m_grid.TableStyles.Clear();
			this.m_grid.TableStyles.Add(columnStyle);
            this.m_grid.UserInit();
		}

		/// <summary>
		/// Loads every wine of the active cellar into m_wineList, sorts it by Name ascending, binds
		/// it and updates the labels. A null collection leaves the grid bound to an empty list.
		/// </summary>
		private void CreateDataSource()
		{
            this.m_grid.BeginInit();

            m_wineList.Clear();
            ObjectCollection collection = m_application.ActiveCellar.GetCollection(ObjectType.Wine);
			if(collection != null)
			{
                for (int i = 0; i < collection.Count; i++)
                {
                    m_wineList.Add((Wine)collection[i]);
                }
			}

            // Find with ignoreCase false needs the property to be named exactly "Name".
            m_wineList.ApplySort(TypeDescriptor.GetProperties(typeof(Wine)).Find("Name", false),
                                    System.ComponentModel.ListSortDirection.Ascending);

            this.m_grid.SetDataBinding(m_wineList, "");

            this.m_grid.EndInit();

            this.CalcValues();
		}
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(this.components != null)
					this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The button captions, the form title and both label texts set here are
		/// replaced at runtime from resources or by CalcValues. allWines starts hidden.
		/// </summary>
		private void InitializeComponent()
		{
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtSearch = new MibeTo.Controls.OCAutoCompleteComboBox();
            this.btnSearch = new MibeTo.Controls.OCButton();
            this.allWines = new MibeTo.Controls.OCButton();
            this.lblChoose = new System.Windows.Forms.Label();
            this.panCommandBars = new System.Windows.Forms.Panel();
            this.lblBottlesCount = new System.Windows.Forms.Label();
            this.lblTotal = new System.Windows.Forms.Label();
            this.deleteFr = new MibeTo.Controls.OCButton();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.deleteFr);
            this.panel1.Controls.Add(this.txtSearch);
            this.panel1.Controls.Add(this.btnSearch);
            this.panel1.Controls.Add(this.allWines);
            this.panel1.Location = new System.Drawing.Point(8, 32);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(632, 360);
            this.panel1.TabIndex = 3;
            // 
            // txtSearch
            // 
            this.txtSearch.Location = new System.Drawing.Point(8, 8);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(432, 21);
            this.txtSearch.Sorted = true;
            this.txtSearch.TabIndex = 1;
            // 
            // btnSearch
            // 
            this.btnSearch.BackColor = System.Drawing.Color.Transparent;
            this.btnSearch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSearch.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnSearch.Image = null;
            this.btnSearch.Location = new System.Drawing.Point(480, 7);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(99, 24);
            this.btnSearch.TabIndex = 3;
            this.btnSearch.Text = "Rechercher";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // allWines
            // 
            this.allWines.BackColor = System.Drawing.Color.Transparent;
            this.allWines.Cursor = System.Windows.Forms.Cursors.Hand;
            this.allWines.DialogResult = System.Windows.Forms.DialogResult.None;
            this.allWines.Image = null;
            this.allWines.Location = new System.Drawing.Point(496, 5);
            this.allWines.Name = "allWines";
            this.allWines.Size = new System.Drawing.Size(104, 24);
            this.allWines.TabIndex = 5;
            this.allWines.Text = "Tous mes vins";
            this.allWines.Visible = false;
            this.allWines.Click += new System.EventHandler(this.allWines_Click);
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
            // lblBottlesCount
            // 
            this.lblBottlesCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblBottlesCount.Location = new System.Drawing.Point(8, 400);
            this.lblBottlesCount.Name = "lblBottlesCount";
            this.lblBottlesCount.Size = new System.Drawing.Size(216, 23);
            this.lblBottlesCount.TabIndex = 5;
            this.lblBottlesCount.Text = "Nombre de bouteilles en cave";
            this.lblBottlesCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTotal
            // 
            this.lblTotal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTotal.Location = new System.Drawing.Point(256, 400);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(248, 23);
            this.lblTotal.TabIndex = 6;
            this.lblTotal.Text = "Valeur estimation :";
            this.lblTotal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deleteFr
            // 
            this.deleteFr.BackColor = System.Drawing.Color.Transparent;
            this.deleteFr.Cursor = System.Windows.Forms.Cursors.Hand;
            this.deleteFr.DialogResult = System.Windows.Forms.DialogResult.None;
            this.deleteFr.Image = null;
            this.deleteFr.Location = new System.Drawing.Point(448, 7);
            this.deleteFr.Name = "deleteFr";
            this.deleteFr.Size = new System.Drawing.Size(24, 24);
            this.deleteFr.TabIndex = 6;
            this.deleteFr.Click += new System.EventHandler(this.OnDeleteShortcutsClick);
            // 
            // WineGridPage
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(648, 437);
            this.Controls.Add(this.lblTotal);
            this.Controls.Add(this.lblBottlesCount);
            this.Controls.Add(this.panCommandBars);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(632, 464);
            this.Name = "WineGridPage";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Ma cave";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		
        /// <summary>
        /// Closing goes through OnClosing, which saves the layout and search history.
        /// </summary>
        private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

        /// <summary>
        /// Opens the wine window for the selected row. The index is checked against both -1 and the
        /// list count, because the grid's current row can lag behind a refilled list. Here the
        /// window is shown before its tab is set.
        /// </summary>
        private void m_grid_BaseObjectSelect(object sender, BaseObjectEventArgs e)
		{
            if (this.m_grid.CurrentRowIndex > -1)
            {
                if (m_wineList.Count > this.m_grid.CurrentRowIndex)
                {
                    Wine w = (Wine)m_wineList[m_grid.CurrentRowIndex];

                    if (w != null)
                    {
                        m_application.SetCursor(true);

                        IWineWindow window = (IWineWindow)m_application.GetWindow(WindowType.Wine, w);
                        if (window != null)
                        {
                            window.Show();
                            window.TabPage = TabPageType.Default;
                        }

                        m_application.SetCursor(false);
                    }
                }
            }
		}

		/// <summary>
		/// Modal; the dialog gets the grid itself and is disposed as soon as it closes.
		/// </summary>
		internal void ShowPersonalizeDialog()
		{
            using (PersonalizeWineGrid personalizeDialog = new PersonalizeWineGrid(m_application, m_grid))
            {
                personalizeDialog.ShowDialog(this);
            }
		}

		/// <summary>
		/// The getter returns the live list. The setter copies the given items into m_wineList
		/// instead of adopting the passed list, and ignores null. After the copy it updates the
		/// labels, raises ListChanged and clears the search box.
		/// </summary>
		internal BindingList BindingList
		{
            get
            {
                return m_wineList;
            }
			set
            {
                if (value != null)
                {
                    this.m_grid.BeginInit();
                    // Unbound while refilled: Mono's grid moves to row 0 on the Reset before it
                    // counts the new rows, and fails when the list was empty.
                    this.m_grid.SetDataBinding(null, "");

                    this.m_wineList.Clear();
                    for (int i = 0; i < value.Count; i++)
                    {
                        m_wineList.Add(value[i]);
                    }

                    this.m_grid.SetDataBinding(m_wineList, "");
                    this.m_grid.EndInit();

                    this.m_wineList.NotifyEx();

                    this.CalcValues();
                    this.OnListChanged();
                    this.txtSearch.Text = string.Empty;
                }
			}
		}

		/// <summary>
		/// A null or empty filePath opens a save dialog, and cancelling it does nothing. With a
		/// path, the grid exports and a confirmation message follows. DoEvents lets the wait cursor
		/// appear before the export blocks the UI thread.
		/// </summary>
		internal void SendToExcel(string filePath)
		{
			bool isOk = false;

			if(filePath == null || filePath == String.Empty)
			{
				using(SaveFileDialog dialog = new SaveFileDialog())
				{
					dialog.Filter = "Fichiers Excel (*.csv)|*.csv";
					if (dialog.ShowDialog(this) == DialogResult.OK)
					{
						filePath = dialog.FileName;
						isOk = true;
					}
				}
			}
			else
				isOk = true;
			if(isOk)
			{
				this.Cursor = Cursors.WaitCursor;
                System.Windows.Forms.Application.DoEvents();

				m_grid.ExportToExcel(filePath);

                System.Windows.Forms.Application.DoEvents();
				this.Cursor = Cursors.Default;

                m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"), m_application.GetResourceString("GRID_EXCEL_OK"),
                        MessageBoxIcon.Information, MessageBoxButtons.OK);
			}
		}

        private void btnSearch_Click(object sender, EventArgs e)
        {
            Search(this.txtSearch.Text.Trim());
        }

        /// <summary>
        /// Resolves the query, runs it against the active cellar and refills the grid. Empty text
        /// becomes "*" and is shown in the box. A shortcut label is swapped for its query before
        /// being added to the history, so the history gets "*" rather than the all-wine label.
        /// </summary>
        private void Search(string text)
        {
            if (text == String.Empty)
            {
                text = "*";
                this.txtSearch.Text = text;
            }
            if (this.shortcuts.ContainsKey(text))
            {
                text = this.shortcuts[text];
            }

            this.AddOrUpdate(text);
            this.Cursor = Cursors.WaitCursor;
            System.Windows.Forms.Application.DoEvents();

            // Find runs before the grid is unbound, so the old rows stay visible while it works.
            WineResults searchResults = m_application.ActiveCellar.Find(text);

            this.m_grid.BeginInit();
            // Unbound during the refill for the same reason as in the BindingList setter.
            this.m_grid.SetDataBinding(null, "");

            if (m_wineList == null)
            {
                m_wineList = new BindingList();
            }
            else
            {
                m_wineList.Clear();
            }

            for (int i = 0; i < searchResults.Count; i++)
            {
                m_wineList.Add(searchResults[i].Wine);
            }

            this.m_grid.SetDataBinding(m_wineList, "");
            this.m_grid.EndInit();
            this.m_wineList.NotifyEx();
            this.CalcValues();
            this.OnListChanged();
            System.Windows.Forms.Application.DoEvents();
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Enter runs the same trimmed search as the button.
        /// </summary>
        private void txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.Search(this.txtSearch.Text.Trim());
            }
        }

        /// <summary>
        /// Recomputes both footer labels from m_wineList. Per wine, the bottle count is Bottles
        /// when ManualManagement is set and otherwise the rack item count, and value adds
        /// EvaluatePrice times that count. A manual wine at 12.5 with 4 bottles adds 50 and 4; a
        /// rack-managed wine at 10 with 3 rack items adds 30 and 3.
        /// </summary>
        private void CalcValues()
        {
            // recalc caption
            float bottles = 0;
            float price = 0.0f;
            float total = 0.0f;
            if (m_wineList != null)
            {
                for (int i = 0; i < m_wineList.Count; i++)
                {
                    Wine wine = (Wine)m_wineList[i];

                    if (wine.ManualManagement)
                    {
                        price += (wine.EvaluatePrice * wine.Bottles);
                        bottles += wine.Bottles;
                    }
                    else
                    {
                        price += (wine.EvaluatePrice * wine.RackItems.Count);
                        bottles += wine.RackItems.Count;
                    }


                    // The purchase total adds up every purchase Amount, whatever the bottle count.
                    for (int j = 0; j < wine.Purchases.Count; j++)
                    {
                        PurchaseSales  pc = (PurchaseSales )wine.Purchases[j];
                        total += pc.Amount;
                    }
                }
            }

            // The template receives the bottle total with no decimals and the number of wines
            // listed.
            this.lblBottlesCount.Text = 
                Utility.Format(this.m_application.GetResourceString("WIN_GRID_BOTTLES"), 
                    bottles.ToString("n0"), 
                    this.m_wineList.Count.ToString());
            
            this.lblTotal.Text = 
                Utility.Format(this.m_application.GetResourceString("WIN_GRID_PRICE"), 
                    price.ToString("n"), Utility.CurrencySymbol, 
                    total.ToString("n"), Utility.CurrencySymbol);
        }

        /// <summary>
        /// Re-runs the current search and reselects the previously selected wine if it is still in
        /// the results. IndexOf returns -1 when it is gone, which leaves the grid's own selection
        /// as it is.
        /// </summary>
        internal void ForceRefresh()
        {
            Wine selectedWine = null;
            if (this.m_grid.CurrentRowIndex > -1)
            {
                if (m_wineList.Count > this.m_grid.CurrentRowIndex)
                {
                    selectedWine = m_wineList[this.m_grid.CurrentRowIndex];
                }
            }

            // The box may hold a shortcut label or be empty; Search maps both exactly as for a
            // user search.
            this.Search(this.txtSearch.Text.Trim());

            if (selectedWine != null)
            {
                int i = m_wineList.IndexOf(selectedWine);
                if (i == -1)
                {
                    return;
                }

                m_grid.CurrentCell = new DataGridCell(i, 0);
                m_grid.CurrentRowIndex = i;
            }
        }

        /// <summary>
        /// Tells every open rack window which wine is selected. The same bounds checks as in the
        /// selection handler guard against a stale row index.
        /// </summary>
        private void m_grid_RowChanged(object sender, EventArgs e)
        {
            if (this.m_grid.CurrentRowIndex > -1)
            {
                if (m_wineList.Count > this.m_grid.CurrentRowIndex)
                {
                    Wine w = (Wine)m_wineList[this.m_grid.CurrentRowIndex];

                    if (w != null)
                    {
                        WindowsCollection col = this.m_application.Windows.GetWindows(WindowType.Rack);
                        if (col != null && col.Count > 0)
                        {
                            for (int i = 0; i < col.Count; i++)
                            {
                                ((IRackWindow)col[i]).ActiveWine(w);
                            }
                        }
                    }
                }
            }
        }

        private void allWines_Click(object sender, EventArgs e)
        {
            ShowMyCellar();
        }

        /// <summary>
        /// Clears the search box and shows all wines of the active cellar through the BindingList
        /// setter, which copies them and raises ListChanged.
        /// </summary>
        private void ShowMyCellar()
        {
            this.txtSearch.Text = "";
            ObjectCollection wines = m_application.ActiveCellar.GetCollection(ObjectType.Wine);
            if (wines != null)
            {
                BindingList wineList = new BindingList();
                for (int i = 0; i < wines.Count; i++)
                {
                    wineList.Add((Wine)wines[i]);
                }

                this.BindingList = wineList;
            }
        }

        /// <summary>
        /// Raised after each refill through Search or the BindingList setter.
        /// </summary>
        public event EventHandler ListChanged;
        private void OnListChanged()
        {
            if (this.ListChanged != null)
                this.ListChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raised on every context menu popup, after the menu is trimmed back to its fixed items.
        /// </summary>
        public event EventHandler ContextRequested;
        private void OnContextRequested()
        {
            if (this.ContextRequested != null)
                this.ContextRequested(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns the wine at the grid's current row, or null when no row is current (index -1).
        /// Every menu handler depends on this null to do nothing.
        /// </summary>
        internal Wine GetSelected()
        {
            if (m_grid.CurrentRowIndex > -1)
            {
                return m_wineList[m_grid.CurrentRowIndex];
            }
            return null;
        }

        /// <summary>
        /// Built once by CreateMenuItems and reused for every popup.
        /// </summary>
        ContextMenu theContextMenu = new ContextMenu();
        System.Windows.Forms.MenuItem m_oRack = null;
        System.Windows.Forms.MenuItem m_oNote = null;
        System.Windows.Forms.MenuItem m_oSales = null;
        System.Windows.Forms.MenuItem m_oSniffer = null;
        System.Windows.Forms.MenuItem m_new = null;
        System.Windows.Forms.MenuItem m_mOpenGeneral = null;
        System.Windows.Forms.MenuItem m_open = null;
        System.Windows.Forms.MenuItem m_mOpenRack = null;
        System.Windows.Forms.MenuItem m_mOpenNote = null;
        System.Windows.Forms.MenuItem m_mOpenSales = null;
        System.Windows.Forms.MenuItem m_mOpenImage = null;
        System.Windows.Forms.MenuItem m_print = null;
        System.Windows.Forms.MenuItem m_export = null;
        System.Windows.Forms.MenuItem m_newFrom = null;
        System.Windows.Forms.MenuItem m_delete = null;
        /// <summary>
        /// Equals the number of items CreateMenuItems adds: property, separator, open, new,
        /// separator, print, export, separator, duplicate, delete, separator = 11.
        /// </summary>
        private const int MENU_ITEMS_COUNT = 11;
        MenuItem m_menuProperty = null;

        /// <summary>
        /// Returns the same instance that is shown; items added beyond the first 11 are removed on
        /// the next popup.
        /// </summary>
        internal System.Windows.Forms.ContextMenu GetContextMenu()
        {
            return theContextMenu;
        }

        /// <summary>
        /// Trims before raising ContextRequested, so items added by handlers on each popup do not
        /// pile up.
        /// </summary>
        private void OnMenuPopup(object sender, EventArgs e)
        {
            PrepareContextMenu();

            OnContextRequested();
        }

        /// <summary>
        /// Two items share OnViewWine: the property item and the first entry of the open submenu.
        /// The four entries of the second submenu each open a wine window on a tab and then a child
        /// dialog.
        /// </summary>
        private void CreateMenuItems()
        {
            #region Creation

            // MAIN
            m_menuProperty = new System.Windows.Forms.MenuItem("Propriétés");

            m_open = new System.Windows.Forms.MenuItem(m_application.GetResourceString("RACK_MENU_OPEN"));
            m_new = new System.Windows.Forms.MenuItem(m_application.GetResourceString("RACK_MENU_OPTIONS"));

            m_oRack = new System.Windows.Forms.MenuItem(m_application.GetResourceString("RACK_MENU_OPT1"));
            m_oNote = new System.Windows.Forms.MenuItem(m_application.GetResourceString("RACK_MENU_OPT2"));
            m_oSales = new System.Windows.Forms.MenuItem(m_application.GetResourceString("RACK_MENU_OPT3"));
            m_oSniffer = new System.Windows.Forms.MenuItem(m_application.GetResourceString("RACK_MENU_OPT4"));

            m_new.MenuItems.Add(m_oRack);
            m_new.MenuItems.Add(m_oNote);
            m_new.MenuItems.Add(m_oSales);
            m_new.MenuItems.Add(m_oSniffer);

            // EVENTS
            m_menuProperty.Click += new EventHandler(OnViewWine);
            m_oRack.Click += new EventHandler(OnViewRackItems);
            m_oNote.Click += new EventHandler(OnViewNotes);
            m_oSales.Click += new EventHandler(OnViewSales);
            m_oSniffer.Click += new EventHandler(OnSniff);

            m_mOpenGeneral = new System.Windows.Forms.MenuItem(m_application.GetResourceString("RACK_MENU_OPEN1"));
            m_mOpenRack = new System.Windows.Forms.MenuItem(m_application.GetResourceString("RACK_MENU_OPEN2"));
            m_mOpenNote = new System.Windows.Forms.MenuItem(m_application.GetResourceString("RACK_MENU_OPEN3"));
            m_mOpenSales = new System.Windows.Forms.MenuItem(m_application.GetResourceString("RACK_MENU_OPEN4"));
            m_mOpenImage = new System.Windows.Forms.MenuItem(m_application.GetResourceString("RACK_MENU_OPEN5"));

            m_newFrom = new System.Windows.Forms.MenuItem(m_application.GetResourceString("MNU_DUPLICATE"));
            m_delete = new System.Windows.Forms.MenuItem(m_application.GetResourceString("BTN_DELETE"));

            m_open.MenuItems.Add(m_mOpenGeneral);
            m_open.MenuItems.Add(m_mOpenRack);
            m_open.MenuItems.Add(m_mOpenNote);
            m_open.MenuItems.Add(m_mOpenSales);
            m_open.MenuItems.Add(m_mOpenImage);


            // EVENTS
            m_mOpenGeneral.Click += new EventHandler(OnViewWine);
            m_mOpenRack.Click += new EventHandler(OnOpenRack);
            m_mOpenImage.Click += new EventHandler(OnOpenImage);
            m_mOpenSales.Click += new EventHandler(OnOpenSales);
            m_mOpenNote.Click += new EventHandler(OnOpenNote);

            // ADD
            theContextMenu.MenuItems.Add(m_menuProperty);
            theContextMenu.MenuItems.Add("-");
            theContextMenu.MenuItems.Add(m_open);
            theContextMenu.MenuItems.Add(m_new);
            theContextMenu.MenuItems.Add("-");
            m_print = new System.Windows.Forms.MenuItem(m_application.GetResourceString("RACK_MENU_PRINT"));
            m_export = new System.Windows.Forms.MenuItem(m_application.GetResourceString("RACK_MENU_EXPORT"));

            m_export.Click += new EventHandler(OnExport);
            m_print.Click += new EventHandler(OnPrint);
            m_newFrom.Click += new EventHandler(OnDuplicate);
            m_delete.Click += new EventHandler(OnDelete);

            theContextMenu.MenuItems.Add(m_print);
            theContextMenu.MenuItems.Add(m_export);
            theContextMenu.MenuItems.Add("-");

            theContextMenu.MenuItems.Add(m_newFrom);
            theContextMenu.MenuItems.Add(m_delete);
            theContextMenu.MenuItems.Add("-");

            #endregion
        }

        /// <summary>
        /// Removes anything past the fixed items, then captions the property item with the selected
        /// wine's trimmed name, or "Ouvrir" when the name is blank. With no selection the previous
        /// caption stays.
        /// </summary>
        private void PrepareContextMenu()
        {
            while (theContextMenu.MenuItems.Count > MENU_ITEMS_COUNT)
                theContextMenu.MenuItems.RemoveAt(MENU_ITEMS_COUNT);

            Wine wine = GetSelected();
            if (wine != null)
            {
                if (wine.Name.Trim() != string.Empty)
                {
                    this.m_menuProperty.Text = wine.Name.Trim();
                }
                else
                {
                    this.m_menuProperty.Text = "Ouvrir";
                }

            }
        }

        /// <summary>
        /// Converts the screen mouse position to grid coordinates so the menu appears at the
        /// cursor. Show raises Popup, which runs OnMenuPopup.
        /// </summary>
        private void OnGridPopupMenu(object sender, EventArgs e)
        {
            Point p = m_grid.PointToClient(new Point(Control.MousePosition.X, Control.MousePosition.Y));
            theContextMenu.Show(m_grid, p);
        }
        
        /// <summary>
        /// Sets the tab before showing the window and keeps the busy cursor on while the window is
        /// fetched. It returns the window, or null when none is given, so callers can open a child
        /// dialog in it.
        /// </summary>
        private IWineWindow OpenWineWindow(Wine w, TabPageType tab)
        {
            m_application.SetCursor(true);
            
            IWineWindow wineWindow = (IWineWindow)m_application.GetWindow(WindowType.Wine, w);
            if (wineWindow != null)
            {
                wineWindow.TabPage = tab;
                wineWindow.Show();
            }
            
            m_application.SetCursor(false);

            return wineWindow;
        }

        private void OnViewWine(object sender, EventArgs e)
        {
            this.OpenWineWindow(GetSelected(), TabPageType.Default);
        }

        /// <summary>
        /// Each of these handlers opens the window on the matching tab and then the matching child
        /// dialog; the sniffer dialog uses the default tab.
        /// </summary>
        private void OnViewRackItems(object sender, EventArgs e)
        {
            IWineWindow w = this.OpenWineWindow(GetSelected(), TabPageType.Rack);
            if (w != null)
            {
                w.ShowChildDialog(WineChildWindowType.RackItems);
            }
        }

        private void OnViewNotes(object sender, EventArgs e)
        {
            IWineWindow w = this.OpenWineWindow(GetSelected(), TabPageType.Notes);
            if (w != null)
            {
                w.ShowChildDialog(WineChildWindowType.Notes);
            }
        }

        private void OnViewSales(object sender, EventArgs e)
        {
            IWineWindow w = this.OpenWineWindow(GetSelected(), TabPageType.Sales);
            if (w != null)
            {
                w.ShowChildDialog(WineChildWindowType.PurchaseSales);
            }
        }

        private void OnSniff(object sender, EventArgs e)
        {
            IWineWindow w = this.OpenWineWindow(GetSelected(), TabPageType.Default);
            if (w != null)
            {
                w.ShowChildDialog(WineChildWindowType.Sniffer);
            }
        }

        /// <summary>
        /// These handlers only pick which tab the wine window opens on.
        /// </summary>
        private void OnOpenRack(object sender, EventArgs e)
        {
            this.OpenWineWindow(GetSelected(), TabPageType.Rack);
        }
        
        private void OnOpenImage(object sender, EventArgs e)
        {
            this.OpenWineWindow(GetSelected(), TabPageType.Picture);
        }

        private void OnOpenSales(object sender, EventArgs e)
        {
            this.OpenWineWindow(GetSelected(), TabPageType.Sales);
        }

        private void OnOpenNote(object sender, EventArgs e)
        {
            this.OpenWineWindow(GetSelected(), TabPageType.Notes);
        }

        /// <summary>
        /// Exports only the selected wine through its own cellar, using the wine name as the
        /// default file name. A failure is logged and reported instead of being thrown.
        /// </summary>
        private void OnExport(object sender, System.EventArgs e)
        {
            Wine w = GetSelected();
            if (w == null)
                return;

            using (SaveFileDialog saveDlg = new SaveFileDialog())
            {
                saveDlg.Filter = "Fichiers vinoXml (*.vinoXml)|*.vinoXml";
                saveDlg.FileName = w.Name + ".vinoXml";
                if (saveDlg.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        w.Cellar.SaveAs(saveDlg.FileName, w, FileType.VinoXml);
                        m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"),
                            m_application.GetResourceString("WINE_EXPORT_MSG"), MessageBoxIcon.Information, MessageBoxButtons.OK);
                    }
                    catch (Exception ex)
                    {
                        EventLog.Write(ex);
                        m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"),
                            m_application.GetResourceString("MSG_EXPORT_ERROR"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the predefined wine report for the selected wine into a file in the Cache folder
        /// under Path. Only after a successful build does it offer to open the file. The animation
        /// and busy cursor are switched off at the end in both cases.
        /// </summary>
        private void OnPrint(object sender, System.EventArgs e)
        {
            Wine selected = GetSelected();
            if (selected == null)
                return;

            this.m_application.Animate(AnimationType.Work, true);

            m_application.SetCursor(true);

            // Je recupere le rapport adequat
            IReport report = m_application.ReportEngine.GetSystemReport(PredefinedReport.Wine);
            if (report != null)
            {
                Wine w = selected;

                // je genere le rapport
                ArrayList al = new ArrayList();
                al.Add(w);
                // The helper gets the Cache folder under Path and the wine's name, so a new file
                // name is produced for each print.
                String fileName = Utility.GetUniqueFileName(m_application.Path + "Cache\\", selected.Name, null);

                bool generated = false;
                try
                {
                    report.Create(al, fileName);
                    generated = true;
                }
                catch (Exception ex)
                {
                    EventLog.Write(ex);
                    this.m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"),
                        m_application.GetResourceString("MSG_REPORT_ERROR"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                }

                if (generated)
                {
                    ProcessShellWindow(fileName);
                }

                al = null;
            }

            m_application.SetCursor(false);

            this.m_application.StopAnimate();
        }

        /// <summary>
        /// Asks the user through the confirm dialog window and opens the report only when the
        /// answer is AlwaysActionType.Yes.
        /// </summary>
        private void ProcessShellWindow(string fileName)
        {
            IConfirmDialogWindow confirm = (IConfirmDialogWindow)this.m_application.GetWindow(WindowType.ConfirmDialog, new object[0]);
            confirm.Name = "ShellWindow";
            confirm.Text = m_application.GetResourceString("MSG_SHELL_REPORT");
            confirm.ShowDialog();

            if (confirm.AlwaysActionType == AlwaysActionType.Yes)
            {
                this.ExecuteShellWindow(fileName);
            }
        } 

        private void ExecuteShellWindow(string destFileName)
        {
            IShellWindow shell = (IShellWindow)this.m_application.GetWindow(WindowType.Shell, null);
            if (shell != null)
            {
                shell.Start(destFileName);
            }
        }

        /// <summary>
        /// Opens a clone of the selected wine in a new wine window; the grid's list is not changed
        /// here.
        /// </summary>
        private void OnDuplicate(object sender, System.EventArgs e)
        {
            Wine w = GetSelected();
            if (w != null)
            {
                Wine newWine = w.Clone();

                this.m_application.SetCursor(true);
                IWineWindow wine = (IWineWindow)this.m_application.GetWindow(WindowType.Wine, newWine);
                if (wine != null)
                {
                    wine.Show();
                }
                this.m_application.SetCursor(false);
            }
        }

        /// <summary>
        /// Empties the history and the box, then restores the four shortcut labels. Because
        /// SaveSearchTerms rewrites the file from the remaining items on close, the cleared terms
        /// are also gone from the file.
        /// </summary>
        private void OnDeleteShortcutsClick(object sender, EventArgs e)
        {
            txtSearch.Items.Clear();
            txtSearch.Text = string.Empty;

            this.AddCoreShortcuts();            
        }

        /// <summary>
        /// Adds the labels without the duplicate check that AddOrUpdate performs.
        /// </summary>
        private void AddCoreShortcuts()
        {
            this.txtSearch.Items.Add(m_application.GetResourceString("FS_CONSUME"));
            this.txtSearch.Items.Add(m_application.GetResourceString("FS_BEST"));
            this.txtSearch.Items.Add(m_application.GetResourceString("FS_ALL_WINE"));
            this.txtSearch.Items.Add(m_application.GetResourceString("FS_ALL_CELLAR"));
        }

        /// <summary>
        /// After a Yes, closes the first open wine window whose Wine compares equal (==) to the
        /// selection, then deletes the wine.
        /// </summary>
        private void OnDelete(object sender, System.EventArgs e)
        {
            Wine wine = GetSelected();

            if(wine == null)
                return;

            // ask for confirmation
            if (m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"), 
                m_application.GetResourceString("WIN_CONFIRM_DELETE"), MessageBoxIcon.Warning, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                WindowsCollection col = this.m_application.Windows.GetWindows(WindowType.Wine);
                for (int i = 0; i < col.Count; i++)
                {
                    if(((IWineWindow)col[i]).Wine == wine)
                    {
                        col[i].Close();
                        break;
                    }
                }

                wine.Delete();
            }
        }
	}
}
