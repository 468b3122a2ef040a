/*
 * Shows the notes of one wine in a scrolling panel through a NoteViewer, with a clickable label
 * above it and a right-click menu for open, print and delete or cancel delete. User actions only
 * raise this control's events, always with EventArgs.Empty, so handlers must read Selected to
 * learn which note is meant. The constructor has to build the designer controls and store the
 * application and wine before CreateControls runs, because that method uses all of them. Each
 * right-click first runs PrepareContext, and the delete item's text then decides whether a click
 * raises DeleteNote or CancelNote.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MibeTo.Controls.Helper;
using MibeTo.Controls;
using MibeTo.Framework.Core;

namespace MibeTo.Application.Component
{
	/// <summary>
	/// The viewer of wines note
	/// </summary>
	public class WWNote : System.Windows.Forms.UserControl
	{
        #region Nested Type OnXXXEvent

        /// <summary>
        /// Raised from the label, the viewer, the Open item and the delete item; none of them
        /// passes the note, which is read from Selected.
        /// </summary>
        public event EventHandler CreateNote;
        public event EventHandler SelectNote;
        public event EventHandler DeleteNote;
        public event EventHandler CancelNote; 
        #endregion

        #region Private Members
        
        /// <summary>
        /// Handed to the viewer in CreateControls and asked for the selected note's workqueue type
        /// in PrepareContext.
        /// </summary>
        private MibeTo.Framework.Core.Wine m_wine = null;
		private System.Windows.Forms.Label lblCreate;
		private System.Windows.Forms.Panel panContainer;

        /// <summary>
        /// Supplies every menu and label text; it must be set before CreateControls, which calls
        /// GetResourceString on it.
        /// </summary>
        private IApplication m_application = null; 
        // Delete item UI
        private System.Windows.Forms.ContextMenu m_contextMenu = new ContextMenu();
        /// <summary>
        /// These texts are replaced in CreateControls by resource strings.
        /// </summary>
        private System.Windows.Forms.MenuItem m_open = new MenuItem("Ouvrir");
        private System.Windows.Forms.MenuItem m_delete = new MenuItem("Supprimer");
        private System.Windows.Forms.MenuItem printMenu = new MenuItem("#Imprimer");
        private System.Windows.Forms.MenuItem m_sep = new MenuItem("-");
		private NoteViewer m_noteViewer = null;

        /// <summary>
        /// Replaced in CreateControls. m_delete_Click compares the menu item's current text with
        /// DELETE, so both must come from the same lookup for the comparison to match.
        /// </summary>
        private string CANCEL_DELETE = "Annuler la suppression";
        private string DELETE = "Supprimer"; 

		private System.ComponentModel.Container components = null;

		#endregion
	
        #region Event
        
        public event EventHandler Print;
		#endregion

        #region Constructor

        /// <summary>
		/// Constructor
		/// </summary>
		internal WWNote(IApplication application ,MibeTo.Framework.Core.Wine wine)
		{
			InitializeComponent();

			m_application = application;
			m_wine = wine;

			// Must run last, since it reads m_application, m_wine, lblCreate and panContainer.
			CreateControls();
		}

        #endregion Constructor

        #region On
        
        /// <summary>
        /// The null check lets the control raise the event when no handler is attached.
        /// </summary>
        protected virtual void OnDeleteNote()
        {
            if (DeleteNote != null)
            {
                DeleteNote(this, System.EventArgs.Empty);
            }
        }

        protected virtual void OnCreateNote()
        {
            if (CreateNote != null)
            {
                CreateNote(this, System.EventArgs.Empty);
            }
        }

        protected virtual void OnCancelNote()
        {
            if (CancelNote != null)
            {
                CancelNote(this, System.EventArgs.Empty);
            }
        }
        
        protected virtual void OnSelectNote()
        {
            if (SelectNote != null)
            {
                SelectNote(this, System.EventArgs.Empty);
            }
        }
        #endregion

        #region Controller Type Methodes

        /// <summary>
        /// Passes the request to the viewer; no other child here is resized.
        /// </summary>
        internal void RefreshChilds()
        {
            m_noteViewer.DetermineControlSize();
        } 
        #endregion
		
        #region Helper
       
        /// <summary>
        /// Returns whatever the viewer reports as selected; SelectNote handlers read it.
        /// </summary>
        public MibeTo.Framework.Core.Note Selected
        {
            get
            {
                return m_noteViewer.SelectedNote;
            }
        }

		protected virtual void OnPrint()
		{
			if(Print != null)
				Print(this, System.EventArgs.Empty);
		}

		#endregion

        #region View Type Methodes

        /// <summary>
        /// Create all child controls
        /// </summary>
        private void CreateControls()
        {
            this.lblCreate.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.close.gif");
            
            // The separator sits 3 px under the label: lblCreate spans y 4 to 27, so the line is
            // at y 30. It takes the control's width at construction, 456 from the designer.
            OCLine line = new OCLine();
            line.Size = new Size(this.Width, 1);
            line.Location = new Point(0, this.lblCreate.Bottom + 3);
            this.Controls.Add(line);


            m_noteViewer = new NoteViewer();
            m_noteViewer.Location = new Point(0, 0);
			// With the designer panel size of 440 by 414, the viewer is 415 wide and 414 high,
			// which leaves the panel 25 px of width.
			m_noteViewer.Size = new Size(panContainer.Width - 25, panContainer.Height);
            m_noteViewer.Selected += new EventHandler(m_noteViewer_Selected);
			m_noteViewer.RightClick +=new EventHandler(m_noteViewer_RightClick);
			panContainer.Controls.Add(m_noteViewer); 
             
            // The wine is given to the viewer only after its Selected and RightClick handlers are
            // attached and it is inside the panel.
            m_noteViewer.SetWine(m_wine);


            // Delete item UI
            this.m_contextMenu.MenuItems.Add(this.m_open);
            // Menu order is Open, Print, separator, Delete.
            this.m_contextMenu.MenuItems.Add(this.printMenu);
			this.m_contextMenu.MenuItems.Add(this.m_sep);
            this.m_contextMenu.MenuItems.Add(this.m_delete);

            this.m_open.Click +=new EventHandler(m_open_Click);
			// Goes through the two-argument OnPrint overload, which raises Print.
			this.printMenu.Click +=new EventHandler(OnPrint);
            this.m_delete.Click +=new EventHandler(m_delete_Click);

            this.m_open.Text = this.m_application.GetResourceString("SALES_MNU_OPEN");
            this.m_delete.Text = this.m_application.GetResourceString("SALES_MNU_DELETE");
			this.printMenu.Text = this.m_application.GetResourceString("WINE_CREATE_REPORT");

            // Uses the same key as m_delete.Text, so the text comparison in m_delete_Click holds
            // until PrepareContext swaps the text.
            this.DELETE = this.m_application.GetResourceString("SALES_MNU_DELETE");
            this.CANCEL_DELETE = this.m_application.GetResourceString("SALES_MNU_CANCEL_DELETE");

            // The leading spaces move the text past the image, which is aligned MiddleLeft.
            this.lblCreate.Text = "      " + m_application.GetResourceString("SALES_NEW");
         
        }

        #endregion

        #region Implementation

		 #region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblCreate = new System.Windows.Forms.Label();
			this.panContainer = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// lblCreate
			// 
			this.lblCreate.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblCreate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCreate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblCreate.Location = new System.Drawing.Point(4, 4);
			this.lblCreate.Name = "lblCreate";
			this.lblCreate.Size = new System.Drawing.Size(448, 23);
			this.lblCreate.TabIndex = 0;
			this.lblCreate.Text = "     #Cliquer ici pour créer une fiche";
			this.lblCreate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblCreate.Click += new System.EventHandler(this.lblCreate_Click);
			// 
			// panContainer
			// 
			this.panContainer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.panContainer.AutoScroll = true;
			this.panContainer.Location = new System.Drawing.Point(8, 40);
			this.panContainer.Name = "panContainer";
			this.panContainer.Size = new System.Drawing.Size(440, 414);
			this.panContainer.TabIndex = 14;
			// 
			// WWNote
			// 
			this.Controls.Add(this.panContainer);
			this.Controls.Add(this.lblCreate);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "WWNote";
			this.Size = new System.Drawing.Size(456, 462);
			this.ResumeLayout(false);

		}
		#endregion

        #region UI Events
		
        private void lblCreate_Click(object sender, System.EventArgs e)
        {
            this.OnCreateNote();
        }

        private void m_noteViewer_Selected(object sender, System.EventArgs e)
        {
            this.OnSelectNote();
        }

        private void m_open_Click(object sender, System.EventArgs e)
        {
            this.OnSelectNote();
        }

        private void m_delete_Click(object sender, System.EventArgs e)
        {
            // The text is set by PrepareContext just before the menu is shown, so it reflects the
            // note selected at the time of the right-click.
            if (m_delete.Text == DELETE)
                this.OnDeleteNote();
            else
                this.OnCancelNote();

        }
        private void PrepareContext()
        {
            // Runs before every context menu display, so the label matches the note that is
            // selected now. Only a Delete workqueue entry turns the item into "cancel delete".
            WorkqueueItemType status = m_wine.NoteWorkqueue.GetType(m_noteViewer.SelectedNote);

            if (status == WorkqueueItemType.Delete)
                m_delete.Text = CANCEL_DELETE;
            else
                m_delete.Text = DELETE;

        }
		#endregion
        
		private void m_noteViewer_RightClick(object sender, System.EventArgs e)
		{
			// Delete item UI
            PrepareContext();
			// The screen position of the mouse is converted to viewer client coordinates so the
			// menu opens under the cursor.
			m_contextMenu.Show(m_noteViewer,m_noteViewer.PointToClient(
				new Point(Control.MousePosition.X ,Control.MousePosition.Y)));
		}

		/// <summary>
		/// Matches the EventHandler signature so the Print menu item can reach the parameterless
		/// OnPrint.
		/// </summary>
		private void OnPrint(object sender, System.EventArgs e)
		{	
			OnPrint();
		}

        #endregion
	}
  
}
