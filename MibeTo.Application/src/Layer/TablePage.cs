/*
 * Shows the DataTable of a TableManager in a grid form, where the user sorts and filters it
 * through a right-click menu. The constructor builds the designer controls, then the grid and its
 * column styles, then the context menu. It also loads a saved grid layout from an XML file named
 * after the table, and OnClosing saves that layout back. Menu actions change the manager's shared
 * Sorts and Filters. The manager's events then come back here to rebind the grid, rewrite the
 * summary label and keep the filters submenu in step with the filter list. BeginUpdate/EndUpdate
 * let callers refresh the grid and keep the selected row, found again by its SysId value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

namespace MibeTo.Application.Layer
{
	/// <summary>
	/// Summary description for TablePage.
	/// </summary>
	public class TablePage : System.Windows.Forms.Form 
	{
		private System.Windows.Forms.Panel panel1;
		private MibeTo.Controls.OCButton btnClose;
		private IApplication m_application ;
		private System.Windows.Forms.Label lblChoose;
		internal System.Windows.Forms.Panel panCommandBars;
		private System.Windows.Forms.Label helpContent;
		private System.Windows.Forms.Label resumeFilters;

		private MibeTo.Application.Component.TableDatagrid m_grid = null ;
		private System.ComponentModel.Container components = null;
		private WineGridHelper m_gridHelper = null ;

		/// <summary>
		/// Constructeur
		/// </summary>
		internal TablePage( IApplication application, TableManager manager )
		{
			// Must run first, because CreateControls reads panel1's bounds and writes helpContent,
			// and both are built here.
			InitializeComponent();

			// Both fields are set before CreateControls, which uses them for resource strings and
			// for the DataSource columns.
			m_manager		= manager ;
			m_application	= application ;
			CreateControls();

			// The helper is created only after CreateControls has built m_grid. For a table named
			// "Wines" the layout file is Path + "GridWines.xml", the same path OnClosing saves to.
			m_gridHelper = new WineGridHelper( m_grid ) ;
			m_gridHelper.Load( m_application.Path+"Grid"+m_manager.DataSource.TableName+".xml" );

			ApplicationHelper.SetIcon( this ) ;
			this.Text = m_application.GetResourceString( "MNU_TEXT_ADVANCED_CELLAR" );
			m_grid.AlternatingBackColor = Color.WhiteSmoke ;
			// These handlers keep the filters submenu and the summary label in step with the
			// manager; OnClosing removes them.
			manager.Filters.ListChangedEx		+= new FilterEventHandler( OnListChangedEx ) ;
			manager.PropertyChanged		+= new EventHandler( OnPropertyChangedEx ) ;
			resumeFilters.Image = MibeTo.Controls.Helper.RessourceHelper.GetImage("MibeTo.Application.Resources.filterex.gif");
			resumeFilters.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			SetTableFilterSortLabel();
		}

		/// <summary>
		/// Cette méthode surcharge la méthode de fermeture de window.
		/// On se désabonne des événements et on sauvegarde la grille.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosing( System.ComponentModel.CancelEventArgs e )
		{
			// A new delegate for the same target and method compares equal, so these lines remove
			// the handlers added in the constructor.
			m_manager.PropertyChanged		-= new EventHandler( OnPropertyChangedEx ) ;
			m_manager.Filters.ListChangedEx		-= new FilterEventHandler( OnListChangedEx ) ;

			m_gridHelper.Save( m_application.Path+"Grid"+m_manager.DataSource.TableName+".xml" );
			base.OnClosing( e );
		}

		/// <summary>
		/// Création des controles.
		/// </summary>
		private void CreateControls()
		{
			//
			// boutons de commande
			//
			btnClose= new MibeTo.Controls.OCButton();

			// Places the button 110 px from the form's right edge and 6 px below panel1, and
			// anchors it bottom-right so it follows resizing.
			btnClose.Location = new System.Drawing.Point(this.Width-110, this.panel1.Top+this.panel1.Height+6);
			btnClose.Size = new System.Drawing.Size(90, 24);
			btnClose.Name = "btnClose";
			btnClose.TabIndex = 4;
			btnClose.Text = m_application.GetResourceString("BTN_CLOSE");
			btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom|System.Windows.Forms.AnchorStyles.Right;			
			btnClose.Image = MibeTo.Controls.Helper.RessourceHelper.GetImage("MibeTo.Application.Resources.close.gif");
			btnClose.Text = m_application.GetResourceString("BTN_CLOSE");
			btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom|System.Windows.Forms.AnchorStyles.Right;

			btnClose.Click += new EventHandler( OnCloseClick );
		
			this.Controls.Add(this.btnClose);
			this.helpContent.Text = m_application.GetResourceString("TABLE_HELP");	

			//
			// grille
			//
			m_grid = new MibeTo.Application.Component.TableDatagrid();
			m_grid.AllowNavigation = false ;
			m_grid.AllowSorting = false ;
			// The grid fills the panel less one pixel each way: with the designer size 632x368 it
			// becomes 631x367.
			m_grid.Size = new System.Drawing.Size( this.panel1.Width-1, this.panel1.Height-1 );
			m_grid.RowHeadersVisible = false;
			m_grid.ParentRowsVisible = false;
			m_grid.CaptionVisible = false;
			m_grid.BorderStyle = BorderStyle.None;
			m_grid.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom ;
			m_grid.RowSelected += new EventHandler( OnRowSelected );
			m_grid.PopupMenu	+= new EventHandler( OnPopupMenu );

			this.panel1.Controls.Add( m_grid );

			//
			// remplissage des colonnes
			//
			CreateColumns();

			// contextuel
			CreateMenuItems() ;

		}

		/// <summary>
		/// Création des colonnes
		/// </summary>
		private void CreateColumns()
		{
			// The DataGrid applies a table style only when MappingName equals the bound table's
			// name, so it is set to DataSource.TableName.
			DataGridTableStyle ts = new DataGridTableStyle();
			ts.MappingName = m_manager.DataSource.TableName ;
			ts.AlternatingBackColor =Color.WhiteSmoke;
			ts.AllowSorting = false ;

			for( int i=0;i<m_manager.DataSource.Columns.Count;i++ )
			{
				DataColumn dc = m_manager.DataSource.Columns[i] ;

				// Columns for which GridHelper returns no style are left out, so a grid column
				// index may differ from the DataTable column index. GetColumnName therefore
				// resolves names through this style.
				DataGridColumnStyle colStyle = GridHelper.GetColumnStyle( dc );

				if( colStyle != null )
					ts.GridColumnStyles.Add( colStyle );
			}

			m_grid.TableStyles.Clear() ;
			m_grid.TableStyles.Add( ts ) ;

			m_grid.UserInit() ;

			m_grid.BeginInit() ;
			// An empty data member binds the DataTable itself. OnPropertyChangedEx repeats this
			// call to rebind.
			m_grid.SetDataBinding( m_manager.DataSource, "" ) ;
			m_grid.EndInit() ;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) 
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblChoose = new System.Windows.Forms.Label();
			this.panCommandBars = new System.Windows.Forms.Panel();
			this.helpContent = new System.Windows.Forms.Label();
			this.resumeFilters = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Location = new System.Drawing.Point(8, 32);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(632, 368);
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
			this.helpContent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.helpContent.Location = new System.Drawing.Point(8, 408);
			this.helpContent.Name = "helpContent";
			this.helpContent.Size = new System.Drawing.Size(456, 23);
			this.helpContent.TabIndex = 6;
			this.helpContent.Text = "Valeur estimation :";
			this.helpContent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// resumeFilters
			// 
			this.resumeFilters.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.resumeFilters.Location = new System.Drawing.Point(8, 432);
			this.resumeFilters.Name = "resumeFilters";
			this.resumeFilters.Size = new System.Drawing.Size(456, 23);
			this.resumeFilters.TabIndex = 7;
			this.resumeFilters.Text = "#filtres";
			this.resumeFilters.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TablePage
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(648, 453);
			this.Controls.Add(this.resumeFilters);
			this.Controls.Add(this.helpContent);
			this.Controls.Add(this.panCommandBars);
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.MaximizeBox = false;
			this.MinimumSize = new System.Drawing.Size(632, 464);
			this.Name = "TablePage";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Table";
			this.ResumeLayout(false);

		}
		#endregion

		#region gestion boutons dialog

		/// <summary>
		/// Cette méthode est utilisée pour réagir au clic sur le bouton "fermer" .
		/// </summary>
		/// <param name="sender">objet qui a générer l'évenement.</param>
		/// <param name="e">array d'arguments associés à l'évenement</param>
		private void OnCloseClick(object sender, System.EventArgs e) 
		{
			Close() ; 
		}
		#endregion
		
		#region actions sur la table

		/// <summary>
		/// Affichage de la page des propriétés d'affichage
		/// </summary>
		internal void ShowPersonalizeDialog()
		{
			using ( PersonalizeWineGrid page = new PersonalizeWineGrid( m_application, m_grid ) )
				page.ShowDialog( this ) ;
		}
		#endregion

		#region Export Excel
		/// <summary>
		/// Export des données de la grille dans un fichier Excel
		/// </summary>
		/// <param name="filePath">Si null on demande à l'utilisateur, sinon on fixe.</param>
		internal void SendToExcel( string filePath )
		{
			bool canExecute = false ;

			// A null or empty path asks the user through a save dialog. If the dialog is
			// cancelled, canExecute stays false and nothing is exported.
			if( filePath == null || filePath == string.Empty )
			{
				using( SaveFileDialog dlg = new SaveFileDialog() )
				{
					dlg.Filter = "Fichiers Excel (*.csv)|*.csv" ;
					if( dlg.ShowDialog(this) == DialogResult.OK )
					{
						filePath = dlg.FileName ;
						canExecute = true ;
					}
				}

			}
			else
				canExecute = true ;

			if( canExecute )
			{
				this.Cursor = Cursors.WaitCursor ;
				// Lets the wait cursor paint before the export blocks the UI thread, and again
				// after it so the cursor can be restored.
				System.Windows.Forms.Application.DoEvents() ;

				m_grid.ExportToExcel( filePath );

				System.Windows.Forms.Application.DoEvents() ;
				this.Cursor = Cursors.Default ;

				m_application.ShowMessage( m_application.GetResourceString("DEFAULT_MSG_CAPTION"), 
											m_application.GetResourceString("GRID_EXCEL_OK"), 
											MessageBoxIcon.Information, 
											MessageBoxButtons.OK) ;
			}
		}

		#endregion

		#region Gestion menu contextuel 

		/// <summary>
		/// Built once by CreateMenuItems, with this item order: 0 name, 1 separator, 2 ascending, 3
		/// descending, 4 remove sort, 5 separator, 6 remove all sorts, 7 separator, 8 new filter, 9
		/// filters, 10 separator, 11 remove all filters. OnListChangedEx refers to index 9 and
		/// relies on this order.
		/// </summary>
		private System.Windows.Forms.ContextMenu theContextMenu = new System.Windows.Forms.ContextMenu();

		#region Modification du binding

		TableManager m_manager	= null ;
		/// <summary>
		/// Not clickable; PreparePopupMenu sets it to the quoted caption of the clicked column.
		/// </summary>
		private System.Windows.Forms.MenuItem m_name			= new System.Windows.Forms.MenuItem() ;
		private System.Windows.Forms.MenuItem m_sortAsc			= new System.Windows.Forms.MenuItem();
		private System.Windows.Forms.MenuItem m_sortDesc		= new System.Windows.Forms.MenuItem();
		private System.Windows.Forms.MenuItem m_sortRemove		= new System.Windows.Forms.MenuItem();
		private System.Windows.Forms.MenuItem m_sortRemoveAll	= new System.Windows.Forms.MenuItem();

		private System.Windows.Forms.MenuItem m_filterNew		= new System.Windows.Forms.MenuItem() ;
		/// <summary>
		/// Created in CreateMenuItems. Holds one item for each active filter; OnListChangedEx adds
		/// and removes these items.
		/// </summary>
		private System.Windows.Forms.MenuItem m_filters			= null ;
		private System.Windows.Forms.MenuItem m_filterRemove	= new System.Windows.Forms.MenuItem() ;
		private System.Windows.Forms.MenuItem m_filterRemoveAll	= new System.Windows.Forms.MenuItem() ;

		/// <summary>
		/// Création des éléments du menu contextuel
		/// </summary>
		private void CreateMenuItems()
		{
			theContextMenu.MenuItems.Add( m_name ) ;
			theContextMenu.MenuItems.Add( new System.Windows.Forms.MenuItem("-")) ;

			m_sortAsc.Text = m_application.GetResourceString("SORT_ASC") ;		
			m_sortDesc.Text = m_application.GetResourceString("SORT_DESC" ) ;
			m_sortRemove.Text = m_application.GetResourceString("SORT_REMOVE" ) ;
			m_sortRemoveAll.Text = m_application.GetResourceString("SORT_REMOVE_ALL" ) ;

			theContextMenu.MenuItems.Add( m_sortAsc );
			theContextMenu.MenuItems.Add( m_sortDesc );
			theContextMenu.MenuItems.Add( m_sortRemove );
			theContextMenu.MenuItems.Add( new System.Windows.Forms.MenuItem("-")) ;
			theContextMenu.MenuItems.Add( m_sortRemoveAll );

			m_sortAsc.Click			+= new EventHandler( OnSortAsc );
			m_sortDesc.Click		+= new EventHandler( OnSortDesc );
			m_sortRemove.Click		+= new EventHandler( OnRemoveSort );
			m_sortRemoveAll.Click	+= new EventHandler( OnRemoveAllSorts );

			theContextMenu.MenuItems.Add( new System.Windows.Forms.MenuItem("-")) ;
			m_filters = new System.Windows.Forms.MenuItem() ;
			m_filterNew.Text = m_application.GetResourceString("FILTER_ADD" ) ;
			m_filters.Text = m_application.GetResourceString("FILTERS" ) ;
			m_filterRemoveAll.Text = m_application.GetResourceString("FILTER_REMOVE_ALL" ) ;

			theContextMenu.MenuItems.Add( m_filterNew ) ;
			theContextMenu.MenuItems.Add( m_filters ) ;
			theContextMenu.MenuItems.Add( new System.Windows.Forms.MenuItem("-")) ;
			theContextMenu.MenuItems.Add( m_filterRemoveAll ) ;

			m_filterRemoveAll.Click		+= new EventHandler( OnRemoveAllFilters );

			// Every entry of the filter submenu is a FilterMenuItem, separators included, because
			// Find casts each child to that type.
			FilterTypeCollection coll = FilterFactory.Instance.AllFilters ;

			for( int f=0;f<coll.Count;f++ )
			{
				Component.FilterMenuItem mi = new Component.FilterMenuItem( "", coll[f] ) ;
				// A FilterType.Null entry becomes a separator with no click handler. Other types
				// take their text from the resource key "FILTER_" plus the enum name.
				if( coll[f] == FilterType.Null )
				{
					mi.Text = "-";
				}
				else
				{
					mi.Text = m_application.GetResourceString( "FILTER_"+coll[f].ToString() )+"..." ;
					mi.Click		+= new EventHandler( OnAddFilter );
				}
				m_filterNew.MenuItems.Add( mi ) ;
			}
		}

		/// <summary>
		/// Affichage du popup sur la grille.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnPopupMenu( object sender, EventArgs e )
		{
			PreparePopupMenu() ;

			// Converts the screen position of the mouse to grid coordinates, so the menu opens
			// where the click happened.
			Point pos = m_grid.PointToClient(new Point(Control.MousePosition.X, Control.MousePosition.Y)) ;

			theContextMenu.Show(m_grid, pos) ;
		}

		/// <summary>
		/// Retourne le nom de la colonne sur laquelle le menu a été ouverte.
		/// </summary>
		/// <returns></returns>
		private string GetColumnName()
		{
			// Uses the grid's current column in the single table style, which is why the style set
			// in CreateColumns must stay at index 0.
			return m_grid.TableStyles[0].GridColumnStyles[m_grid.ColumnIndex].MappingName ;
		}

		/// <summary>
		/// Remplissage du menu contextuel avec les bonnes valeurs et en bon état
		/// </summary>
		private void PreparePopupMenu()
		{		
			string column = GetColumnName() ;

			m_name.Text = "\"" + m_manager.DataSource.Columns[column].Caption + "\"" ;
	
			// If the column is sorted ascending, only Descending and Remove are enabled. If it has
			// any other sort type, Ascending and Remove are. If it is not sorted, Remove is
			// disabled and both directions are enabled.
			if( m_manager.Sorts.Contains( column ) )
			{
				m_sortRemove.Enabled = true ;
				SortingType type = m_manager.Sorts.GetSortingType( column ) ;
				if( type == SortingType.Asc )
				{
					m_sortAsc.Enabled = false ;
					m_sortDesc.Enabled = true ;
				}
				else
				{
					m_sortAsc.Enabled = true ;
					m_sortDesc.Enabled = false ;
				}
			}
			else
			{
				m_sortRemove.Enabled = false ;
				m_sortAsc.Enabled = true ;
				m_sortDesc.Enabled = true ;
			}

			if( m_manager.Sorts.Count > 0 )
				m_sortRemoveAll.Enabled = true;	
			else
				m_sortRemoveAll.Enabled = false ;

			if( m_manager.Filters.Count > 0 )
				m_filterRemoveAll.Enabled = true ;
			else
				m_filterRemoveAll.Enabled = false ;

			EnumFilters( column ) ;
		}

		/// <summary>
		/// Methode pour rendre inactif les filtres non existants
		/// </summary>
		/// <param name="columnName"></param>
		private void EnumFilters( string columnName )
		{
			//
			// No filter available
			//
			for( int i=0;i<m_filterNew.MenuItems.Count;i++ )
			{
				// Every filter choice is disabled first. Only the types supported by the column's
				// filter are enabled again below.
				m_filterNew.MenuItems[i].Enabled = false ;
			}
			m_filterNew.Enabled = false ;

			DataColumn column = m_manager.DataSource.Columns[ columnName ];
	
			if( column == null )
				return ;

			// The factory is asked for a filter only to read which types the column supports; the
			// filter is not stored here.
			IFilter filter = FilterFactory.Instance.Get( m_manager,column ) ;

			if( filter != null )
			{
				m_filterNew.Enabled = true ;
				FilterTypeCollection filters = filter.SupportedFilters ;
			
				for( int f = 0 ; f < filters.Count ; f++ )
				{
					// Each supported type needs a matching item built by CreateMenuItems from
					// AllFilters, since Find returns null otherwise. The column name is stored on
					// the item so that OnAddFilter knows the target column when it is clicked.
					Component.FilterMenuItem mi = Find( m_filterNew, filters[f] ) ;	
					mi.ColumnName = columnName ;
					mi.Enabled	  = true ;
				}
			}
		}

		/// <summary>
		/// Linear search of the direct children of parent for the first item of the given filter
		/// type, or null if there is none.
		/// </summary>
		private Component.FilterMenuItem Find( MenuItem parent, FilterType ft )
		{
			for( int i=0;i<parent.MenuItems.Count;i++ )
			{
				Component.FilterMenuItem mi =  (Component.FilterMenuItem) parent.MenuItems[i] ;
			
				if( mi.FilterType == ft )
					return mi ;
			}

			return null ;
		}

		#region Action des boutons

		private void OnRemoveSort( object sender, EventArgs e )
		{
			m_manager.Sorts.Remove( GetColumnName() ) ;
		}
		private void OnSortAsc( object sender, System.EventArgs e )
		{
			m_manager.BeginUpdate();
			// Any existing sort on the column is removed before the ascending one is added, so
			// this path leaves one sort for the column. Manager updates are batched between
			// Begin/EndUpdate, and Update then applies them.
			m_manager.Sorts.Remove( GetColumnName() ) ;
			Sorting sorting = new Sorting( m_manager, m_manager.DataSource.Columns[ GetColumnName() ] ) ;
			sorting.SortingType = SortingType.Asc ;
			m_manager.Sorts.Add( sorting ) ;
			m_manager.EndUpdate();
			m_manager.Update();
		}
		private void OnSortDesc( object sender, System.EventArgs e )
		{
			m_manager.BeginUpdate();
			m_manager.Sorts.Remove( GetColumnName() ) ;
			Sorting sorting = new Sorting( m_manager, m_manager.DataSource.Columns[ GetColumnName() ] ) ;
			sorting.SortingType = SortingType.Desc ;
			m_manager.Sorts.Add( sorting ) ;
			m_manager.EndUpdate();
			m_manager.Update();
		}

		private void OnRemoveAllSorts( object sender, System.EventArgs e )
		{
			m_manager.Sorts.Clear() ;
		}

		/// <summary>
		/// Creates a filter for the stored column with the chosen type and then opens the edit
		/// dialog. The filter joins the manager only if that dialog returns OK.
		/// </summary>
		private void OnAddFilter( object sender, EventArgs e )
		{
			Component.FilterMenuItem mi = (Component.FilterMenuItem) sender ;
			if( mi == null ) return ;

			DataColumn column = m_manager.DataSource.Columns[ mi.ColumnName ];
			if( column == null )
				return ;

			m_manager.BeginUpdate() ;
			IFilter filter = FilterFactory.Instance.Get( m_manager, column ) ;

			if( filter == null )
			{
				// EndUpdate is called on this early exit too, so every BeginUpdate in this method
				// has its matching EndUpdate.
				m_manager.EndUpdate() ;
				return ;			
			}

			filter.FilterType = mi.FilterType ;

			m_manager.EndUpdate() ;

			// editer le filtre
			ShowFilterPage( filter ) ;
		}
		#endregion

		#endregion

		#region Manipulation de la grille

		/// <summary>
		/// Holds the SysId of the row selected at BeginUpdate, as a string; empty means no row was
		/// selected.
		/// </summary>
		string sysId = string.Empty ;

		/// <summary>
		/// Interdit le rafraichissement de la grille
		/// </summary>
		public void BeginUpdate()
		{	
			// The DataSource must have a "SysId" column, because the selected row is identified by
			// this value and not by its position, which sorting or filtering may change.
			DataRow selected = GetActiveRow() ;
			if( selected == null )
				sysId = string.Empty ;
			else
				sysId = selected["SysId"].ToString() ;
		
			this.m_grid.SuspendLayout();
			m_grid.BeginInit() ;
		}

		/// <summary>
		/// Relance le rafraichissement de la grille
		/// </summary>
		public void EndUpdate()
		{
			this.m_grid.ResumeLayout() ;
			m_grid.EndInit() ;

			if( sysId != string.Empty )
			{
				// Linear search of the current view for the remembered SysId. It selects the first
				// match and stops there; if nothing matches, the selection is left as it is.
				for( int i=0 ; i < m_manager.DataSource.DefaultView.Count ; i++ )
				{
					if( m_manager.DataSource.DefaultView[i]["SysId"].ToString() == sysId )
					{
						m_grid.CurrentRowIndex = i ;
						m_grid.Select( i ) ;
						return ;
					}
				}
			}
		}

				
		#endregion



		#region Evènements de l'objet

		public event EventHandler RowSelected ;

		private void OnRowSelected( object sender, EventArgs e )
		{
			// Raised again with the page itself as sender, so subscribers need not know about the
			// inner grid.
			if( RowSelected != null ) RowSelected( this, EventArgs.Empty ) ;
		}

		/// <summary>
		/// Retourne le row actif
		/// </summary>
		/// <returns></returns>
		public DataRow GetActiveRow()
		{
			// Maps the grid's current row index to a DefaultView row. A current row index of -1
			// means no row is current, and null is returned.
			if( this.m_grid.CurrentRowIndex > -1 && this.m_grid.CurrentRowIndex < m_manager.DataSource.Rows.Count )
			{
				DataRowView rv = m_manager.DataSource.DefaultView[ m_grid.CurrentRowIndex ];
				return rv.Row ;
			}
			else
				return null ;
		}
		#endregion
		#endregion

		#region Filter
			
		/// <summary>
		/// Fonction d'affichage de la page de filtre
		/// </summary>
		/// <param name="filter"></param>
		private void ShowFilterPage( IFilter filter )
		{
			using( FilterPage page = new FilterPage( m_application, filter ) )
			{
				// Uses the Parent of the application as the dialog owner, which requires
				// m_application to be an OCApplication.
				DialogResult res = page.ShowDialog( ((OCApplication)m_application).Parent ) ;

				// OK adds the filter if it is not in the list yet. Cancel removes it if it is
				// already there. Any other result leaves the list unchanged.
				if( res == DialogResult.OK )
				{
					// ajout du filtre
					if( ! m_manager.Filters.Contains( filter ) )
						m_manager.Filters.Add( filter ) ;
				}
				else if( res == DialogResult.Cancel && m_manager.Filters.Contains( filter ) )
				{
					m_manager.Filters.Remove( filter ) ;
				}
			}
		}

		private void OnRemoveAllFilters( object sender, EventArgs e )
		{
			m_manager.Filters.Clear();
		}

		#region Filter Modification event


		private void OnListChangedEx( object sender, FilterEventArgs e )
		{
			// EventId 0 means the filter list was cleared, -1 means one filter was removed and 1
			// means one was added; any other id is ignored.
			if( e.EventId == 0 )
			{
				m_filters.MenuItems.Clear();

				// MenuItems[9] is m_filters, given the order set up in CreateMenuItems. It is
				// hidden and shown again each time its submenu changes.
				theContextMenu.MenuItems[9].Visible = false ;
				theContextMenu.MenuItems[9].Visible = true ;
				return ;
			}
			if( e.EventId == -1 )
			{
				for( int i=0;i<m_filters.MenuItems.Count;i++ )
				{
					Component.FilterMenuItem mi = (Component.FilterMenuItem) m_filters.MenuItems[i] ;

					// Removed filters are matched by reference to the filter each submenu item
					// carries.
					if( mi.Filter == e.Filter )
					{
						m_filters.MenuItems.RemoveAt( i ) ;

						theContextMenu.MenuItems[9].Visible = false ;
						theContextMenu.MenuItems[9].Visible = true ;
						return ;
					}
				}
				return ;
			}
			if( e.EventId == 1 )
			{
				Component.FilterMenuItem mi = new Component.FilterMenuItem( e.Filter ) ;

				// The item text is the FILTER_REMOVE resource, formatted with the column caption,
				// the localized filter type name and the filter value.
				mi.Text = Utility.Format( m_application.GetResourceString( "FILTER_REMOVE" ),
					e.Filter.Column.Caption,
					m_application.GetResourceString("FILTER_"+e.Filter.FilterType.ToString() ),
					e.Filter.Value.ToString());

				theContextMenu.MenuItems[9].Visible = false ;
				theContextMenu.MenuItems[9].Visible = true ;
				m_filters.MenuItems.Add( mi ) ;
				// Clicking this item removes the filter from the manager. The resulting -1 event
				// then deletes the item from the submenu.
				mi.Click		+= new EventHandler( OnRemoveFilterEx );
			}
		}

		private void OnRemoveFilterEx( object sender, EventArgs e )
		{
			Component.FilterMenuItem mi = (Component.FilterMenuItem) sender ;
			if( mi == null ) return ;

			m_manager.Filters.Remove( mi.Filter ) ;
		}
		#endregion


		#region Label Description des filtres/tris appliqués

		private void SetTableFilterSortLabel(){
			string filters = m_manager.Filters.ToString();
			string sorts = m_manager.Sorts.ToString();
			
			// The six leading spaces push the text to the right of the filter icon, which the
			// constructor aligns MiddleLeft on this label.
			this.resumeFilters.Text = "      "+Utility.Format(m_application.GetResourceString("TABLE_FILTERS_SORTS"),filters,sorts);
		}

		private void OnPropertyChangedEx( object sender, EventArgs e ){
			// Bound again: a re-sorted view keeps its row count, and the grid would go on showing
			// the rows (and the current cell's text) in their former order.
			m_grid.SetDataBinding( m_manager.DataSource, "" ) ;
			SetTableFilterSortLabel();
		}
		#endregion
		#endregion

	}
}
