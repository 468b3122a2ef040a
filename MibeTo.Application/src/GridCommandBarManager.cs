using System;
using MibeTo.Controls;
using MibeTo.Controls.Interface;
using MibeTo.Controls.Helper;

namespace MibeTo.Application
{
	/// <summary>
	/// Barre de commandes des fenêtres de grille (liste des vins, table, notes) : export vers
	/// Excel et choix des colonnes. Même construction que DefaultCommandBarManager ; la fenêtre
	/// hôte répond aux deux requêtes.
	/// </summary>
	public class GridCommandBarManager
	{
		private CommandBarManager m_commandBar;
		private IApplication m_application;
		private CommandBar m_gridCommandBar;
		private ICommandBarItem m_excel, m_personalize;

		public event EventHandler RequestExcel;
		public event EventHandler RequestPersonalize;

		internal GridCommandBarManager(IApplication application, System.Windows.Forms.Control parent)
		{
			m_commandBar = new CommandBarManager(parent);
			m_application = application;
		}

		/// <summary>
		/// Crée les deux boutons ; la mise en page n'a lieu qu'une fois, à la fin.
		/// </summary>
		internal void Perform()
		{
			m_commandBar.IsInit = true;
			m_gridCommandBar = new CommandBar("GRID");
			m_commandBar.AddCommandBar(m_gridCommandBar);

			m_excel = new ButtonBarItem("EXCEL");
			((ButtonBarItem) m_excel).Click += new EventHandler(excel_Click);
			((ButtonBarItem) m_excel).Image = RessourceHelper.GetImage("MibeTo.Application.Resources.save.gif");
			m_excel.ToolTipText = m_application.GetResourceString("CBAR_EXCEL");
			m_gridCommandBar.AddItem(m_excel);

			m_personalize = new ButtonBarItem("PERSO");
			((ButtonBarItem) m_personalize).Click += new EventHandler(personalize_Click);
			((ButtonBarItem) m_personalize).Image = RessourceHelper.GetImage("MibeTo.Application.Resources.admlist.gif");
			m_personalize.ToolTipText = m_application.GetResourceString("CBAR_PERSO");
			m_gridCommandBar.AddItem(m_personalize);

			m_commandBar.IsInit = false;
			m_commandBar.PerformLayout();
		}

		private void excel_Click(object sender, EventArgs e)
		{
			if (RequestExcel != null) RequestExcel(this, EventArgs.Empty);
		}

		private void personalize_Click(object sender, EventArgs e)
		{
			if (RequestPersonalize != null) RequestPersonalize(this, EventArgs.Empty);
		}

		public CommandBarManager CommandBarManager
		{
			get { return m_commandBar; }
		}
	}
}
