using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using MibeTo.Controls;
using MibeTo.Controls.Interface;
using MibeTo.Controls.Helper;

namespace MibeTo.Application
{
	/// <summary>
	/// Barre de commandes de l'éditeur de scripts : nouveau script, ouvrir et enregistrer un
	/// fichier .ocs du dossier des scripts.
	/// </summary>
	public class ScriptCommandBarManager
	{
		private const string FILTER = "Scripts OCS (*.ocs)|*.ocs";

		private CommandBarManager m_commandBar;
		private IApplication m_application;
		private ScriptWindow m_window;
		private CommandBar m_fileCommandBar;
		private ICommandBarItem m_dNew, m_dOpen, m_dSave;

		internal ScriptCommandBarManager(IApplication application, System.Windows.Forms.Control parent, ScriptWindow window)
		{
			m_commandBar = new CommandBarManager(parent);
			m_application = application;
			m_window = window;
		}

		/// <summary>
		/// IsInit wraps the item additions, so layout runs once after the three buttons exist.
		/// </summary>
		internal void Perform()
		{
			m_commandBar.IsInit = true;
			m_fileCommandBar = new CommandBar("SCRIPT");
			m_commandBar.AddCommandBar(m_fileCommandBar);

			m_dNew = AddButton("NEW", "new.gif", "SCRIPT_NEW", new EventHandler(new_Click));
			m_dOpen = AddButton("OPEN", "open.gif", "SCRIPT_OPEN", new EventHandler(open_Click));
			m_dSave = AddButton("SAVE", "save.gif", "SCRIPT_SAVE", new EventHandler(save_Click));

			m_commandBar.IsInit = false;
			m_commandBar.PerformLayout();
		}

		private ICommandBarItem AddButton(string name, string image, string toolTipKey, EventHandler click)
		{
			ButtonBarItem item = new ButtonBarItem(name);
			item.Click += click;
			item.Image = RessourceHelper.GetImage("MibeTo.Application.Resources." + image);
			item.ToolTipText = m_application.GetResourceString(toolTipKey);
			m_fileCommandBar.AddItem(item);
			return item;
		}

		private string ScriptsFolder
		{
			get { return m_application.Path + "Scripts"; }
		}

		private void new_Click(object sender, EventArgs e)
		{
			// A new script is an empty Run body; ScriptHost wraps it in the class template.
			m_window.Script = string.Empty;
		}

		private void open_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = FILTER;
				dialog.InitialDirectory = ScriptsFolder;
				if (dialog.ShowDialog() == DialogResult.OK)
					m_window.Script = File.ReadAllText(dialog.FileName, Encoding.UTF8);
			}
		}

		private void save_Click(object sender, EventArgs e)
		{
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.Filter = FILTER;
				dialog.DefaultExt = "ocs";
				dialog.InitialDirectory = ScriptsFolder;
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					// Saved as UTF-8, the encoding ScriptManager reads scripts with.
					File.WriteAllText(dialog.FileName, m_window.Script, Encoding.UTF8);
					m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"),
						m_application.GetResourceString("SCRIPT_MSG_SAVED"), MessageBoxIcon.Information);
				}
			}
		}

		public CommandBarManager CommandBarManager
		{
			get { return m_commandBar; }
		}
	}
}
