/*
 * Wraps a NotesPage bound to a notes table as an MDI child of the main window. Size, position,
 * caption and state go straight to the page, and the page's events are relayed as window events. A
 * grid command bar on the page asks for CSV export or column personalization. The window closes
 * itself when the cellar begins to close, and stops listening for that once its page has closed.
 */
using System;
using System.Data;
using System.Windows.Forms;
using MibeTo.Application.Layer;
using MibeTo.Controls;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	/// <summary>
	/// Fenêtre des notes de dégustation : enveloppe une NotesPage sur la table des notes, en fille
	/// MDI de la fenêtre principale. Avec AutoOpen, la sélection d'une ligne ouvre sa note.
	/// </summary>
	public class NotesWindow : DefaultWindow, INotesWindow
	{
		#region Private Members
		private NotesPage m_form = null;
		private TableManager m_table = null;
		private GridCommandBarManager m_manager = null;
		/// <summary>
		/// Only stored and returned here.
		/// </summary>
		private string m_subType = "notes";
		/// <summary>
		/// On by default: selecting a row then opens its note as a modal dialog.
		/// </summary>
		private bool m_autoOpen = true;
		#endregion

		#region Constructor
		internal NotesWindow(IApplication application, TableManager table) : base(application, true)
		{
			// Null is refused before any page is built, so nothing is created or subscribed for a
			// missing table.
			if (table == null)
				throw new ArgumentNullException("table");

			m_table = table;
			// The page and command bar are built at once, so every property below can rely on
			// m_form and m_manager.
			EnsureFormCreated();

			((OCApplication)application).InternalBeginCloseCellar += new EventHandler(OnBeginCloseCellar);
		}
		#endregion

		#region Private Helpers
		private void EnsureFormCreated()
		{
			// Builds only once; later calls leave the existing page and its handlers in place.
			if (m_form == null)
			{
				m_form = new NotesPage(this.Application, m_table);
				m_form.MdiParent = (Form)((OCApplication)this.Application).Parent;

				m_form.Load += new EventHandler(m_form_Load);
				m_form.Closed += new EventHandler(m_form_Closed);
				m_form.Activated += new EventHandler(m_form_Activated);
				m_form.TextChanged += new EventHandler(m_form_TextChanged);
				m_form.RowSelected += new EventHandler(m_form_RowSelected);
				m_form.ContextRequested += new EventHandler(m_form_ContextRequested);

				// The command bar goes into the page's panCommandBars, so it must be built after
				// the page.
				m_manager = new GridCommandBarManager(this.Application, m_form.panCommandBars);
				m_manager.Perform();
				m_manager.RequestExcel += new EventHandler(m_manager_RequestExcel);
				m_manager.RequestPersonalize += new EventHandler(m_manager_RequestPersonalize);
			}
		}
		#endregion

		#region IWindow Members
		public override CommandBarManager CommandBars
		{
			get { return m_manager.CommandBarManager; }
		}

		public override WindowType Type
		{
			get { return WindowType.Notes; }
		}

		public override string Caption
		{
			get { return m_form.Text; }
			set { m_form.Text = value; }
		}

		public override System.Drawing.Point Location
		{
			get { return m_form.Location; }
			set
			{
				// A manual start position makes the page keep the given location when it is shown.
				m_form.StartPosition = FormStartPosition.Manual;
				m_form.Location = value;
			}
		}

		public override System.Drawing.Size Size
		{
			get { return m_form.Size; }
			set { m_form.Size = value; }
		}

		public override FormWindowState WindowState
		{
			get { return m_form.WindowState; }
			set { m_form.WindowState = value; }
		}

		public override void Show()
		{
			// The base class runs first; then the page is shown and given focus if it has none.
			base.Show();

			m_form.Show();
			if (m_form.Focused == false)
				m_form.Focus();
		}

		public override void Close()
		{
			base.Close();

			if (m_form != null)
			{
				// The page is closed and then disposed; m_form_Closed unhooks the cellar event
				// when the page reports that it closed.
				m_form.Close();
				m_form.Dispose();
			}
		}
		#endregion

		#region INotesWindow Members
		public TableManager Table
		{
			get { return m_table; }
		}

		public void ShowPersonalizeDialog()
		{
			m_form.ShowPersonalizeDialog();
		}

		/// <summary>
		/// Ecrit les notes affichées dans un fichier CSV ; sans chemin, il est demandé.
		/// </summary>
		public void ExportToExcel(string filePath)
		{
			// A null path makes the page ask for a file.
			m_form.SendToExcel(filePath);
		}

		public event EventHandler RowSelected;

		public DataRow GetSelectedRow()
		{
			return m_form.GetActiveRow();
		}

		public Note GetSelectedNote()
		{
			return m_form.GetSelectedNote();
		}

		public bool AutoOpen
		{
			get { return m_autoOpen; }
			set { m_autoOpen = value; }
		}

		public event ContextMenuEventHandler Popup;

		public string SubType
		{
			get { return m_subType; }
			set { m_subType = value; }
		}

		public void BeginUpdate()
		{
			m_form.BeginUpdate();
		}

		public void EndUpdate()
		{
			m_form.EndUpdate();
		}
		#endregion

		#region Event Delegates
		private void m_form_Load(object sender, EventArgs e)
		{
			FireLoad();
		}

		private void m_form_Closed(object sender, EventArgs e)
		{
			((OCApplication)Application).InternalBeginCloseCellar -= new EventHandler(OnBeginCloseCellar);
			Fire_Close();
		}

		/// <summary>
		/// La table montre des lignes de la cave : elle se ferme avec la cave.
		/// </summary>
		private void OnBeginCloseCellar(object sender, EventArgs e)
		{
			Close();
		}

		private void m_form_Activated(object sender, EventArgs e)
		{
			FireActivate();
		}

		private void m_form_TextChanged(object sender, EventArgs e)
		{
			FireCaptionChange();
		}

		/// <summary>
		/// Relaie la sélection ; avec AutoOpen, la note de la ligne s'ouvre dans sa boîte.
		/// </summary>
		private void m_form_RowSelected(object sender, EventArgs e)
		{
			// Subscribers hear of the selection first, whether or not a note opens afterwards.
			if (RowSelected != null)
				RowSelected(this, EventArgs.Empty);

			if (!m_autoOpen)
				return;

			// A row with no note opens nothing.
			Note note = GetSelectedNote();
			if (note != null)
			{
				INoteWindow window = (INoteWindow)Application.GetWindow(WindowType.Note, note);
				// ShowDialog is modal, so this handler returns only after the note dialog closes.
				if (window != null)
					window.ShowDialog();
			}
		}

		/// <summary>
		/// Le menu de la grille s'ouvre : les abonnés y ajoutent leurs entrées pour le vin de la
		/// note choisie.
		/// </summary>
		private void m_form_ContextRequested(object sender, EventArgs e)
		{
			// Without subscribers, the menu is left as the page built it.
			if (Popup == null)
				return;

			Note note = GetSelectedNote();
			// A row with no note sends a null wine along with the grid's menu.
			Popup(this, new ContextMenuEventArgs(note == null ? null : note.Wine, m_form.GetContextMenu()));
		}

		private void m_manager_RequestExcel(object sender, EventArgs e)
		{
			// Passing null makes the page ask for the file path.
			ExportToExcel(null);
		}

		private void m_manager_RequestPersonalize(object sender, EventArgs e)
		{
			ShowPersonalizeDialog();
		}
		#endregion
	}
}
