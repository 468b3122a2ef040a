/*
 * A search panel that runs a text search over the active cellar and lists the hits. An entry can
 * be opened in a wine properties window by double-clicking it. The designer builds the labels and
 * the result panel, and the constructor adds the text box, search button, result list and
 * separator in code. The panel stays hidden until the first search. Enter, the button and
 * SetSearch all go through GoSearch. SetApplication must come before any search, Clear or help
 * click, because those call the application with no null check. OnPaint fills the whole control
 * with a vertical gradient, and the child labels are made transparent so it shows through.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using MibeTo.Controls;
using MibeTo.Controls.Helper;
using MibeTo.Framework.Core;

namespace MibeTo.Application.UI.Components
{
	/// <summary>
	/// Summary description for SearchExplorer.
	/// </summary>
	public class SearchExplorer : System.Windows.Forms.UserControl
	{
        // UI
		private MibeTo.Controls.OCTextBox m_textSearch;
		private MibeTo.Controls.OCButton m_search;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Panel panSearch;
		private System.Windows.Forms.Label lblSearchTitle;
		private System.Windows.Forms.Label lblOpenSearch;

		// Constructor
		internal SearchExplorer()
		{
            //
            // Required designer variable.
            //
            m_application = null;
            wineListBox = null;
            components = null;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // 
            lblTitle.Image = RessourceHelper.GetImage(RessourceHelper.EnumRessource.searchcenter);

            // Create the search Edit
            m_textSearch = new OCTextBox();
            // Placed under the tip label, which spans y 40 to 72.
            m_textSearch.Location = new Point(8, 78);
            m_textSearch.Name = "m_textSearch";
            m_textSearch.Size = new Size(208, 20);
            m_textSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(m_textSearch_KeyDown);


            m_search = new OCButton();
            m_search.Size = new Size(22, 21);
            m_search.Location = new Point(220, 78);
            m_search.Image = RessourceHelper.GetImage(RessourceHelper.EnumRessource.loupe);
            m_search.Click += new EventHandler(m_search_Click);
            base.Controls.Add(m_textSearch);
            base.Controls.Add(m_search);

            // Init2 search list Box
            wineListBox = new WineListBox();
            // The list starts just under the result title. With the title at y 8 and 16 high, that
            // is y 27.
            wineListBox.Location = new Point(0, lblSearchTitle.Top + lblSearchTitle.Height + 3);
            wineListBox.Width = panSearch.Width - 2;
            // With the designer's 152-high panel this is 122, so the list ends at y 149 inside the
            // bordered panel. The anchors keep it stretched when the panel resizes.
            wineListBox.Height = panSearch.Height - (14 + lblSearchTitle.Height);
            wineListBox.Anchor = (AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom) | AnchorStyles.Top;
            panSearch.Controls.Add(wineListBox);
            wineListBox.DoubleClick += new EventHandler(wineListBox_DoubleClick);


            OCLine ligne = new OCLine();
            ligne.Size = new Size(panSearch.Width, 1);
            // A one-pixel line at y 25, between the title and the list.
            ligne.Location = new Point(0, lblSearchTitle.Top + lblSearchTitle.Height + 1);
            panSearch.Controls.Add(ligne);

            lblSearchTitle.Width = panSearch.Width;
            // Hidden until GoSearch shows it.
            panSearch.Visible = false;

            //
            lblOpenSearch.Image = RessourceHelper.GetImage(RessourceHelper.EnumRessource.puceoc);
            lblOpenSearch.ImageAlign = ContentAlignment.MiddleLeft;
            lblOpenSearch.Click += new System.EventHandler(this.lblOpenSearch_Click);
            // 
            // redraw on resize
            // 
            SetStyle(ControlStyles.ResizeRedraw, true);

            // transparent
            lblOpenSearch.BackColor = Color.Transparent;
            lblSearchTitle.BackColor = Color.Transparent;
            lblTitle.BackColor = Color.Transparent;
            label1.BackColor = Color.Transparent;
            // Lets the gradient painted in OnPaint show behind these controls.
            panSearch.BackColor = Color.Transparent;
		}
		private IApplication m_application;
		private WineListBox wineListBox;
		// The Components
		private System.ComponentModel.Container components;

		private void SetStringResources()
		{
			// The leading spaces keep the text clear of the left-aligned image set on this label.
			// The three spaces on lblOpenSearch do the same for its bullet image.
			lblTitle.Text = "         " + m_application.GetResourceString("EXS_TITLE");
			label1.Text = m_application.GetResourceString("EXS_TIP");
			lblOpenSearch.Text = "   " + m_application.GetResourceString("EXS_HELP");
		}

		// set application
		internal void SetApplication(IApplication application)
		{
			m_application = application;
			SetStringResources();
		}


		// Clean up any resources being used
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		// Required method for Designer support - do not modify
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.lblTitle = new System.Windows.Forms.Label();
			this.panSearch = new System.Windows.Forms.Panel();
			this.lblSearchTitle = new System.Windows.Forms.Label();
			this.lblOpenSearch = new System.Windows.Forms.Label();
			this.panSearch.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(240, 32);
			this.label1.TabIndex = 0;
			this.label1.Text = "Rechercher dans mes vins les termes suivants :";
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTitle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblTitle.Location = new System.Drawing.Point(8, 0);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(240, 32);
			this.lblTitle.TabIndex = 2;
			this.lblTitle.Text = "         Moteur de recherche";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panSearch
			// 
			this.panSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right) 
				| System.Windows.Forms.AnchorStyles.Bottom))));
			this.panSearch.BackColor = System.Drawing.Color.White;
			this.panSearch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panSearch.Controls.Add(this.lblSearchTitle);
			this.panSearch.Location = new System.Drawing.Point(8, 128);
			this.panSearch.Name = "panSearch";
			this.panSearch.Size = new System.Drawing.Size(248, 152);
			this.panSearch.TabIndex = 3;
			// 
			// lblSearchTitle
			// 
			this.lblSearchTitle.BackColor = System.Drawing.Color.White;
			this.lblSearchTitle.Location = new System.Drawing.Point(5, 8);
			this.lblSearchTitle.Name = "lblSearchTitle";
			this.lblSearchTitle.Size = new System.Drawing.Size(224, 16);
			this.lblSearchTitle.TabIndex = 0;
			// 
			// lblOpenSearch
			// 
			this.lblOpenSearch.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblOpenSearch.Location = new System.Drawing.Point(8, 108);
			this.lblOpenSearch.Name = "lblOpenSearch";
			this.lblOpenSearch.Size = new System.Drawing.Size(240, 16);
			this.lblOpenSearch.TabIndex = 4;
			this.lblOpenSearch.Text = "   Aide sur la recherche";
			this.lblOpenSearch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SearchExplorer
			// 
			this.Controls.Add(this.lblOpenSearch);
			this.Controls.Add(this.panSearch);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.label1);
			this.Name = "SearchExplorer";
			this.Size = new System.Drawing.Size(264, 288);
			this.panSearch.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		//
		private void m_search_Click(object sender, System.EventArgs e)
		{
			GoSearch();					
		}

		// Do the search
		private void GoSearch()
		{
			// A busy cursor is shown for the whole search and list fill.
			m_application.SetCursor(true);

			panSearch.Visible = true;
			lblSearchTitle.Text = m_application.GetResourceString("EXS_SEARCHING");
			wineListBox.Items.Clear();
			// Each result is later treated as an IResult when double-clicked.
			WineResults res = m_application.ActiveCellar.Find(m_textSearch.Text);
			// The count fills the EXS_RESULT resource string through Utility.Format.
			lblSearchTitle.Text = Utility.Format(m_application.GetResourceString("EXS_RESULT"), new string[] { res.Count.ToString() });
			// BeginUpdate and EndUpdate stop the list from repainting once per added result.
			wineListBox.BeginUpdate();
			for (int i=0;i<res.Count;i++)
			{
				wineListBox.Items.Add(res[i]);
			}
			wineListBox.EndUpdate();
			m_application.SetCursor(false);			
		}

		// On wine double Click
		private void wineListBox_DoubleClick(object sender, System.EventArgs e)
		{
			// A double click with no selection does nothing.
			if (wineListBox.SelectedIndex>-1)
			{
				this.m_application.SetCursor(true);
				MibeTo.Framework.Interface.IResult res = (MibeTo.Framework.Interface.IResult) wineListBox.Items[wineListBox.SelectedIndex];
				// The window type is passed the result's wine. A null window is ignored.
				IWineWindow win = (IWineWindow) m_application.GetWindow(WindowType.WineProps, new object[] {res.Wine});
				if (win!=null)
				{
					win.Show();
				}
				this.m_application.SetCursor(false);
			}
		}

		// Clear result
		internal void Clear()
		{
			wineListBox.Items.Clear();
			m_textSearch.Text = String.Empty;
			// The result panel keeps its visibility. Only its list, text box and title text are
			// reset.
			lblSearchTitle.Text = m_application.GetResourceString("EXS_RESULT1");
		}

		// do the work search setting a string
		internal void SetSearch(string search)
		{
			m_textSearch.Text = search;
			GoSearch();
		}

		private void m_textSearch_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter searches, the same as the button.
			if (e.KeyCode == System.Windows.Forms.Keys.Enter)
			{
				GoSearch();
			}
		}

		//Show help on how to search
		private void lblOpenSearch_Click(object sender, System.EventArgs e)
		{
			this.m_application.SetCursor(true);
			IHelpWindow win = (IHelpWindow) m_application.GetWindow(WindowType.HelpCenter, null);
			if (win!=null)
			{
				win.Show();
				// Opens the search help page in the help window.
				win.Navigate("%help%search.rtf");
			}
			this.m_application.SetCursor(false);
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			// Width and height are reduced by one to fit the client area.
			Rectangle rect = new Rectangle(ClientRectangle.X,ClientRectangle.Y,ClientRectangle.Width-1,ClientRectangle.Height-1);
			System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(rect,AppConstants.START_COLOR,AppConstants.END_COLOR,System.Drawing.Drawing2D.LinearGradientMode.Vertical);
			try
			{
				e.Graphics.FillRectangle(brush,rect);
			}
			finally
			{
				if (brush!=null)
				{
					brush.Dispose();
				}
			}
		}

		/// <summary>
		/// Left empty because OnPaint fills the whole client area with the gradient.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}
	}
}
