/*
 * Extends the WinForms DataGrid with mouse-driven events, a switch that stops painting, and a text
 * export. A double click on a row header raises RowSelected. A single click on a column header
 * records that column and raises PopupMenu, and a right click on the content moves the current row
 * and raises ContentPopupMenu. While Redraw is false, paint messages are swallowed. ExportToExcel
 * writes the visible columns of the first table style as quoted, semicolon-separated lines,
 * reading the rows through the DataTable's default view.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Text;
using System.Collections;

namespace MibeTo.Application.Component
{
	/// <summary>
	/// Summary description for TableDatagrid.
	/// </summary>
	public class TableDatagrid : DataGrid
	{
        private const string WORDS_ = "\"";
        private const string SEPARATOR = ";";
        private static readonly string END_LINE = Environment.NewLine;

        /// <summary>
        /// Stays -1 until a column header is clicked, then keeps the last clicked column for
        /// PopupMenu handlers.
        /// </summary>
        private int m_columnIndex = -1;
        private bool m_bRedraw = true;

		#region Constructors / Finalizers
		internal TableDatagrid() : 
			base()
		{

		}
		#endregion Constructors / Finalizers

		/// <summary>
		/// Must run after a table style has been added; otherwise only the caption is hidden.
		/// </summary>
		public void UserInit()
		{
			LoadGridStyle();
		}

		private void LoadGridStyle()
		{
			if (this.TableStyles.Count > 0) 
			{
				this.TableStyles[0].SelectionBackColor = System.Drawing.Color.Orange;
				this.TableStyles[0].HeaderBackColor = System.Drawing.Color.LightGray;
			}
            this.CaptionVisible = false;
		}

		#region Events

		#region Row Selection
		public event EventHandler RowSelected;

		protected virtual void OnRowSelected()
		{
			if (RowSelected != null)
			{
				RowSelected(this, EventArgs.Empty);
			}
		}
		#endregion

		#region PopUp Menu

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            //double click == selection
            if (e.Clicks > 1)
            {
                // The hit test turns the click position into a grid area, so only double clicks on
                // a row header raise RowSelected.
                DataGrid.HitTestInfo ht = HitTest(e.X, e.Y);
                if (ht.Type == DataGrid.HitTestType.RowHeader)
                {
                    OnRowSelected();
                }
            }
            //Click == Popup
            else if (e.Clicks == 1)
            {
                DataGrid.HitTestInfo ht = HitTest(e.X, e.Y);
                if (ht.Type == DataGrid.HitTestType.ColumnHeader)
                {
                    // Stored before the event is raised so handlers can read ColumnIndex.
                    m_columnIndex = ht.Column;
					OnPopupMenu();
				}

                if ( ht.Type == DataGrid.HitTestType.Cell  |  ht.Type == DataGrid.HitTestType.RowHeader && 
					
                       (e.Button & System.Windows.Forms.MouseButtons.Right) == System.Windows.Forms.MouseButtons.Right && ht.Row > -1)
                {
                    // Moves the current row first, so ContentPopupMenu handlers act on the row
                    // that was clicked.
                    this.CurrentRowIndex = ht.Row;
                    OnContentPopupMenu();
                }
            }
        }

		public int ColumnIndex
		{
			get { return m_columnIndex; }
		}

		public event EventHandler PopupMenu;

		private void OnPopupMenu()
		{
			if (PopupMenu != null)
			{
				PopupMenu(this, EventArgs.Empty);
			}
		}

		public event EventHandler ContentPopupMenu;

		private void OnContentPopupMenu()
		{
			if (ContentPopupMenu != null)
			{
				ContentPopupMenu(this, EventArgs.Empty);
			}
		}

		#endregion

		#endregion

		#region Redraw handle
		public bool Redraw
		{
			get { return m_bRedraw; }
			set { m_bRedraw = value; }
		}

		private const int WM_KEYDOWN = 0x0100;
		private const int WM_PAINT = 15;
		/// <summary>
		/// While Redraw is false, WM_PAINT gets a zero result and never reaches the base grid, so
		/// the grid does not draw itself.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_PAINT && Redraw == false)
			{
				m.Result = IntPtr.Zero;
			}
			else
			{
				base.WndProc (ref m);
			}
		}
		#endregion

		#region Excel Export
		/// <summary>
		/// Requires TableStyles[0] and a DataTable as DataSource. An existing file is deleted
		/// first, and if that fails a bilingual message is shown and nothing is written.
		/// </summary>
		public void ExportToExcel(string path)
		{
			bool bAccessGranted = true;
			if (File.Exists(path))
			{
				bAccessGranted = Utility.TryDelete(path);
			}

			if (bAccessGranted == false)
			{
				MessageBox.Show("Le fichier \"" + path + "\"  est vérrouillé par une autre application.\n\n\"" + path + "\" is locked by another application.", "Erreur / Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			
			int rows = 0;
			int columns = 0; 
			ArrayList booleanColumns = new ArrayList();
			StringBuilder content = new StringBuilder("");
	        
			columns = this.TableStyles[0].GridColumnStyles.Count;
			for (int i = 0; i < this.TableStyles[0].GridColumnStyles.Count; i++)
			{
				// Columns of width zero are hidden in the grid, so they are left out of the header
				// and, by the same test, out of every data line.
				if (this.TableStyles[0].GridColumnStyles[i].Width > 0 )
				{
					if (this.TableStyles[0].GridColumnStyles[i] is System.Windows.Forms.DataGridBoolColumn)
					{
						booleanColumns.Add(i);
					}

					content.Append(WORDS_ + this.TableStyles[0].GridColumnStyles[i].HeaderText + WORDS_ + SEPARATOR);
				}
			}
        
			content.Append(END_LINE);

			//data lines
	        
	
			rows = ((DataTable)this.DataSource).DefaultView.Count;
			// The count comes from DefaultView, so the export follows the view's current filter
			// and sort order.
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < columns ; j++)
				{
					if (this.TableStyles[0].GridColumnStyles[j].Width > 0 )
					{						
						if (booleanColumns.Contains(j))
						{
							// Boolean cells are written as Oui or Non. A visible text column Name
							// and a boolean Stock give the line "Merlot";"Oui"; with a separator
							// after every field.
							content.Append(WORDS_ + (Convert.ToBoolean(this[i, j].ToString()) ? "Oui" : "Non") + WORDS_ + SEPARATOR);
						}
						else
						{
							content.Append(WORDS_ + this[i, j].ToString() + WORDS_ + SEPARATOR);
						}
					}
				}
				content.Append(END_LINE);
			}
			
			// Overwrites the file in the system's default ANSI code page. Close in the finally
			// block releases the file even if Write fails.
			StreamWriter sw = new StreamWriter(path, false, Encoding.Default);
			try 
			{
				sw.Write(content.ToString());
			}
			finally
			{
				sw.Close();
			}
		}
		#endregion
	}
}
