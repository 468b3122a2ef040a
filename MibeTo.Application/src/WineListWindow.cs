using System;
using System.Windows.Forms;
using MibeTo.Application.Layer;
using MibeTo.Controls;

namespace MibeTo.Application
{
	/// <summary>
	/// Fenêtre de la liste des vins : enveloppe une WineGridPage (recherche, totaux, menu des vins)
	/// en fille MDI de la fenêtre principale.
	/// </summary>
	public class WineListWindow : DefaultWindow, IWineListWindow
	{
		#region Private Members
		private WineGridPage m_form = null;
		private GridCommandBarManager m_manager = null;
		#endregion

		#region Constructor
		internal WineListWindow(IApplication application) : base(application, true)
		{
			EnsureFormCreated();

			// The page leaves the cellar's spies when it closes, so it closes while the cellar
			// is still open.
			((OCApplication)application).InternalBeginCloseCellar += new EventHandler(OnBeginCloseCellar);
		}
		#endregion

		#region Private Helpers
		private void EnsureFormCreated()
		{
			if (m_form == null)
			{
				m_form = new WineGridPage(this.Application);
				m_form.MdiParent = (Form)((OCApplication)this.Application).Parent;

				m_form.Load += new EventHandler(m_form_Load);
				m_form.Closed += new EventHandler(m_form_Closed);
				m_form.Activated += new EventHandler(m_form_Activated);
				m_form.TextChanged += new EventHandler(m_form_TextChanged);
				m_form.ListChanged += new EventHandler(m_form_ListChanged);
				m_form.ContextRequested += new EventHandler(m_form_ContextRequested);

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
			get { return WindowType.WineList; }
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
				m_form.Close();
				m_form.Dispose();
			}
		}
		#endregion

		#region IWineListWindow Members
		/// <summary>
		/// Vins affichés ; en donner d'autres les recopie dans la liste de la grille et lève
		/// DataSourceChanged.
		/// </summary>
		public BindingList Wines
		{
			get { return m_form.BindingList; }
			set { m_form.BindingList = value; }
		}

		public void ShowPersonalizeDialog()
		{
			m_form.ShowPersonalizeDialog();
		}

		/// <summary>
		/// Ecrit les vins affichés dans un fichier CSV ; sans chemin, il est demandé.
		/// </summary>
		public void ExportToExcel(string filePath)
		{
			m_form.SendToExcel(filePath);
		}

		/// <summary>
		/// Relance la recherche en cours et garde le vin choisi.
		/// </summary>
		public void Refresh()
		{
			m_form.ForceRefresh();
		}

		public event EventHandler DataSourceChanged;

		public event ContextMenuEventHandler Popup;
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

		private void m_form_Activated(object sender, EventArgs e)
		{
			FireActivate();
		}

		private void m_form_TextChanged(object sender, EventArgs e)
		{
			FireCaptionChange();
		}

		private void m_form_ListChanged(object sender, EventArgs e)
		{
			if (DataSourceChanged != null)
				DataSourceChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Le menu des vins s'ouvre : les abonnés y ajoutent leurs entrées pour le vin choisi.
		/// </summary>
		private void m_form_ContextRequested(object sender, EventArgs e)
		{
			if (Popup != null)
				Popup(this, new ContextMenuEventArgs(m_form.GetSelected(), m_form.GetContextMenu()));
		}

		private void m_manager_RequestExcel(object sender, EventArgs e)
		{
			ExportToExcel(null);
		}

		private void m_manager_RequestPersonalize(object sender, EventArgs e)
		{
			ShowPersonalizeDialog();
		}

		/// <summary>
		/// La liste montre les vins de la cave : elle se ferme quand la cave commence à se fermer,
		/// après que la disposition des fenêtres l'a notée.
		/// </summary>
		private void OnBeginCloseCellar(object sender, EventArgs e)
		{
			Close();
		}
		#endregion
	}
}
