/*
 * DataGrid that turns mouse input into application events. A double click on a cell, or a second
 * press on the current cell's text box, raises BaseObjectSelect. A single click on a cell raises
 * RowChanged. A right click that can select a cell raises PopupMenu. UserInit should run once a
 * table style exists, so that styling and the text box hooks apply. ExportToExcel writes the
 * visible columns of the bound BindingList as quoted, semicolon-separated text.
 */
namespace MibeTo.Application.Component
{
  using System;
  using System.Collections;
  using System.Drawing;
  using System.Text;
  using System.Windows.Forms;
  using System.IO;

  using MibeTo.Framework.Core;
	using MibeTo.Framework.Interface;

	public class WineDatagrid : DataGrid
	{
    #region Private constants
    /// <summary>
    /// Each exported field is wrapped in this quote and followed by SEPARATOR, so every line, the
    /// header included, ends with a trailing semicolon.
    /// </summary>
    private const string WORDS_ = "\"";
    private const string SEPARATOR = ";";

    private static readonly string END_LINE = Environment.NewLine;
    #endregion

    /// <summary>
    /// Evènement levé quand on double-clique sur une cellule
    /// </summary>
    public event BaseObjectEventHandler BaseObjectSelect;

    public bool m_isRowFullSelect = false;
    /// <summary>
    /// Vertical scroll value stored by SaveScrollPosition for Restore; it is 0 until the first
    /// save.
    /// </summary>
    private int m_scrollValue = 0;
    /// <summary>
    /// When the last single click on a cell came (Environment.TickCount)
    /// </summary>
    private int m_lastCellClick = 0;
    private const int WM_KEYDOWN = 0x100;

		#region Constructor
    internal WineDatagrid()
    {
    }
		#endregion

		#region Raise events
    /// <summary>
    /// Méthode protégée d'évènement pour sélectionner un item
    /// </summary>
    /// <param name="e"></param>
    protected virtual void OnBaseObjectSelect(BaseObjectEventArgs e)
    {
      // With no subscriber the event is null, and invoking it would throw.
      if (BaseObjectSelect != null)
      {
        BaseObjectSelect(this, e);
      }
    }
		#endregion

    /// <summary>
    /// Chargement du grid principal
    /// </summary>
    public void UserInit()
    {
      // Only the first table style is styled and hooked, here and in the loop below.
      LoadGridStyle();

      // The current cell shows a text box over it, which takes the clicks that follow: a second
      // click there opens the wine as a double click on the cell does.
      if (this.TableStyles.Count > 0)
      {
        foreach (DataGridColumnStyle column in this.TableStyles[0].GridColumnStyles)
        {
          if (column is DataGridTextBoxColumn)
            ((DataGridTextBoxColumn)column).TextBox.MouseDown += new MouseEventHandler(OnCellTextMouseDown);
        }
      }
    }

    private void OnCellTextMouseDown(object sender, MouseEventArgs e)
    {
      // A second press counts if the text box reports several clicks, or if the last cell click
      // recorded by OnMouseDown is within the system double-click time. With a 500 ms setting, a
      // cell click at tick 10000 and a press at 10300 give 300 <= 500, so the wine is selected.
      if (e.Button == MouseButtons.Left && (e.Clicks > 1 || Environment.TickCount - m_lastCellClick <= SystemInformation.DoubleClickTime))
      {
        // Clearing the stamp keeps a following press from counting as another double click.
        m_lastCellClick = 0;
        OnBaseObjectSelect(new BaseObjectEventArgs(null));
      }
    }

    /// <summary>
    /// Load the datagrid style
    /// </summary>
    private void LoadGridStyle()
    {
      if (this.TableStyles.Count > 0)
      {
        this.TableStyles[0].SelectionBackColor = Color.Orange;
        this.TableStyles[0].HeaderBackColor = Color.LightGray;
      }

      this.CaptionVisible = false;
    }

	  #region Scroll Position
		/// <summary>
    /// On sauve la position de la scrollbar
		/// </summary>
		public void SaveScrollPosition()
    {
      // Restore reads this value back later.
      m_scrollValue = this.VertScrollBar.Value;
    }

		/// <summary>
		/// On restaure la position de la scrollbar
		/// </summary>
    public void Restore()
    {
      // If the saved value is above the current maximum, the scroll bar is left where it is. A
      // saved 120 against a maximum of 80 changes nothing.
      if (m_scrollValue <= this.VertScrollBar.Maximum)
      {
        this.VertScrollBar.Value = m_scrollValue;
      }
    }
    #endregion

    /// <summary>
    /// MouseDown
    /// </summary>
    /// <param name="e"></param>
    protected override void OnMouseDown(MouseEventArgs e)
		{
			// The base grid handles selection before any event below is raised.
			base.OnMouseDown (e);
			
			#region Double Click
			// Double clicks outside cells, such as on headers, raise nothing.
			if (e.Clicks > 1)
			{
				DataGrid.HitTestInfo hti = this.HitTest(e.X, e.Y);
				if (hti.Type == DataGrid.HitTestType.Cell)
				{
					OnBaseObjectSelect(new BaseObjectEventArgs(null));
				}
			}
			#endregion

      #region Simple Click
			else if (e.Clicks == 1)
			{
        DataGrid.HitTestInfo hti = this.HitTest(e.X, e.Y);
        if (hti.Type == DataGrid.HitTestType.Cell)
        {
          // This stamp is what OnCellTextMouseDown compares against.
          m_lastCellClick = Environment.TickCount;
          // RowChanged fires on every single click on a cell, even within the same row.
          FireRowChanged();
        }

				#region Right Click
				if ((e.Button & MouseButtons.Right) == MouseButtons.Right)
				{
          hti = this.HitTest(e.X, e.Y);
					if (hti.Row > -1)
					{
						if (hti.Column > -1)
						{
							bool hasError = false;

							try
							{
								// Try to select the exact cell first. If that throws, fall back to
								// the row. If both throw, no menu is shown.
								this.CurrentCell = new DataGridCell(hti.Row, hti.Column);
							}
							catch 
							{
								try 
								{
									this.CurrentRowIndex = hti.Row;
								} 
								catch
								{
									hasError = true;
								}
							}

							if (!hasError)
							{
								OnPopupMenu();
							}
						}
					}
				}

				#endregion
			}
			#endregion
		}

		#region PopupMenu Event
		public event EventHandler PopupMenu;

		private void OnPopupMenu()
		{
			if (PopupMenu != null)
			{
				PopupMenu(this, EventArgs.Empty);
			}
		}
		#endregion

    #region RowChanged Event
    public event EventHandler RowChanged;

    private void FireRowChanged()
    {
      if (RowChanged != null)
      {
        RowChanged(this, EventArgs.Empty);
      }
    }
		#endregion

    /// <summary>
    /// Exporte les data en Excel compatible CSV
    /// </summary>
    /// <param name="path">Chemin du fichier</param>
    public void ExportToExcel(string path)
		{
      bool canOverWrite = true;
      // An existing file must be deleted first. If that fails, the file is treated as locked and
      // the message below is shown.
      if (File.Exists(path))
      {
        canOverWrite = Utility.TryDelete(path);
      }

      if (canOverWrite)
      {
        // DataSource must be a BindingList, or the cast throws. A null source exports the header
        // alone.
        BindingList bl = (BindingList)this.DataSource;
        int count = 0;
        int columnCount = 0;

        if (bl != null)
          count = bl.Count;

        ArrayList booleanColumn = new ArrayList();
        StringBuilder sb = new StringBuilder();
        
        columnCount = this.TableStyles[0].GridColumnStyles.Count;
        for (int i = 0 ; i < this.TableStyles[0].GridColumnStyles.Count ; i++)
        {
          // Columns of width 0 are skipped in the header and in the rows alike, so fields line up.
          // With Name (width 100), Id (width 0) and a bool Bio (width 50), the header is
          // "Name";"Bio"; and a row reads "Chablis";"Oui";.
          if (this.TableStyles[0].GridColumnStyles[i].Width > 0)
          {
            if (this.TableStyles[0].GridColumnStyles[i] is DataGridBoolColumn)
            {
              booleanColumn.Add(i);
            }
            sb.Append(WORDS_ + this.TableStyles[0].GridColumnStyles[i].HeaderText + WORDS_ + SEPARATOR);
          }
        }
        sb.Append(END_LINE);


        for (int j = 0 ; j < count ; j++)
        {
          for (int i = 0 ; i < columnCount ; i++)
          {
            if (this.TableStyles[0].GridColumnStyles[i].Width > 0)
            {
              if (booleanColumn.Contains(i))
              {
                // The cell text is parsed as a Boolean and written as Oui or Non.
                sb.Append(WORDS_ + (Convert.ToBoolean(this[j, i].ToString()) ? "Oui" : "Non") + WORDS_ + SEPARATOR);
                continue;
                
              }

              sb.Append(WORDS_ + this[j, i].ToString() + WORDS_ + SEPARATOR);
            }
          }

          sb.Append(END_LINE);
        }


        // The file is overwritten, not appended, using the system's default ANSI code page.
        using (StreamWriter outfile = new StreamWriter(path, false, System.Text.Encoding.Default))
        {
          outfile.Write(sb.ToString());
        }
      }
      else
      {
        string msg = "Le fichier \"" + path + "\"  est vérrouillé par une autre application.\n\n" +
          "\"" + path + "\" is locked by another application.";

        MessageBox.Show(msg, "Erreur / Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
		}
	}
}
