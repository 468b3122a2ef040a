/*
 * Builds the application's MDI main window and keeps its title, status bar and saved bounds in
 * step with the application. The window docks a status bar, an explorer pane with its splitter and
 * a command bar panel, and takes its menu from a MainMenuManager. Toolbar buttons keep their
 * command name in Tag and pass it to the application's Run. The title and status text follow the
 * application's MibeTo and CloseCellar events. Bounds and maximized state are read from the
 * MainWindow settings section at construction and written back only when SavePosition is called.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MibeTo.Controls;
using MibeTo.Controls.Helper;
using MibeTo.Application.Component;
using StatusBarPanel = MibeTo.Application.Component.StatusBarPanel;

namespace MibeTo.Application.Layer
{
	/// <summary>
	/// Fenêtre principale : conteneur MDI avec le menu, les barres de commandes, le volet des
	/// explorateurs et la barre d'état
	/// </summary>
	public class OCMainWindow : Form
	{
		/// <summary>
		/// Settings section holding the keys X, Y, W, H and State, shared by RestorePosition and
		/// SavePosition.
		/// </summary>
		private const string SECTION = "MainWindow";

		private OCApplication m_application = null;
		private MainMenuManager m_mainMenuManager = null;
		private CommandBarManager m_commandBars = null;
		private Panel m_commandBarPanel = null;
		private ExplorerPane m_explorerPane = null;
		private Splitter m_splitter = null;
		private StatusBarPanel m_statusBar = null;

		internal OCMainWindow(OCApplication application)
		{
			m_application = application;

			this.Text = LanguageConstants.APP_TITLE;
			this.IsMdiContainer = true;
			// Manual placement lets the bounds applied by RestorePosition stand instead of a
			// default position.
			this.StartPosition = FormStartPosition.Manual;
			this.Size = new Size(1024, 740);
			this.KeyPreview = true;

			m_statusBar = new StatusBarPanel();
			m_statusBar.Dock = DockStyle.Bottom;
			m_statusBar.Height = 22;

			m_explorerPane = new ExplorerPane();
			m_explorerPane.Dock = DockStyle.Left;
			m_explorerPane.Width = AppConstants.EXPLORER_PANE_WIDTH;

			m_splitter = new Splitter();
			m_splitter.Dock = DockStyle.Left;

			m_commandBarPanel = new Panel();
			m_commandBarPanel.Dock = DockStyle.Top;
			m_commandBarPanel.Height = 26;

			// Docked controls are laid out from the last one added to the first. The status bar
			// takes the full bottom edge and the command bar panel the full top edge. The explorer
			// pane then takes the left edge between them, and the splitter sits just to its right.
			// Changing this order changes that layout.
			this.Controls.Add(m_splitter);
			this.Controls.Add(m_explorerPane);
			this.Controls.Add(m_commandBarPanel);
			this.Controls.Add(m_statusBar);

			m_mainMenuManager = new MainMenuManager(application, this);
			this.Menu = m_mainMenuManager.MainMenu;

			m_commandBars = new CommandBarManager(m_commandBarPanel);
			// Needs m_application and m_commandBars already set, since AddButton reads the
			// application's resource strings.
			CreateCommandBars();

			application.MibeTo += new EventHandler(OnMibeTo);
			application.CloseCellar += new EventHandler(OnCloseCellar);
			RestorePosition();
			// Starts with the no-cellar title and status text until a MibeTo event reports an
			// active cellar.
			UpdateStatus(null);
		}

		#region Properties

		internal ExplorerPane ExplorerPane
		{
			get { return m_explorerPane; }
		}

		internal MainMenuManager MainMenuManager
		{
			get { return m_mainMenuManager; }
		}

		internal CommandBarManager CommandBars
		{
			get { return m_commandBars; }
		}

		#endregion

		#region Explorers and command bars

		internal void SetExplorers(ExplorerManager explorers)
		{
			// The pane and the explorers menu are built from the same manager, so both list the
			// same explorers.
			m_explorerPane.SetExplorers(explorers);
			m_mainMenuManager.CreateExplorersMenu(explorers);
		}

		private void CreateCommandBars()
		{
			CommandBar bar = new CommandBar("MAIN");
			m_commandBars.AddCommandBar(bar);
			AddButton(bar, "NewCellarCommand", "new.gif", "MAIN_CB_NEWCELLAR_CAPTION");
			AddButton(bar, "OpenCommand", "open.gif", "BAR_MIBETO");
			AddButton(bar, "NewWine", "sinewwine.gif", "MAIN_CB_WINE_CAPTION");
			AddButton(bar, "AdminCommand", "cb.admin.gif", "MAIN_CB_ADMIN_CAPTION");
			AddButton(bar, "ShowRackCommand", "sirack.gif", "MNU_TOOLS_RACK");
			AddButton(bar, "FoodCommand", "sidish.gif", "BAR_FOOD");
			AddButton(bar, "AnimateHelpCenterCommand", "help.gif", "BAR_HELP");
			// Once IsInit is false, OnResize lays the bars out again on each later resize.
			m_commandBars.IsInit = false;
			m_commandBars.PerformLayout();
		}

		private void AddButton(CommandBar bar, string command, string image, string tipKey)
		{
			ButtonBarItem item = new ButtonBarItem(command);
			// The file name is appended to the resource prefix, so "new.gif" is loaded as
			// "MibeTo.Application.Resources.new.gif".
			item.Image = RessourceHelper.GetImage("MibeTo.Application.Resources." + image);
			item.ToolTipText = m_application.GetResourceString(tipKey);
			item.Tag = command;
			item.Click += new EventHandler(OnButtonClick);
			bar.AddItem(item);
		}

		private void OnButtonClick(object sender, EventArgs e)
		{
			string command = (string)((ButtonBarItem)sender).Tag;
			m_application.Run(command);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// The null check covers the Resize raised when the constructor sets Size, before the
			// manager exists. No layout is done while minimized.
			if (m_commandBars != null && !m_commandBars.IsInit && this.WindowState != FormWindowState.Minimized)
			{
				m_commandBars.PerformLayout();
			}
		}

		#endregion

		#region Status

		private void OnMibeTo(object sender, EventArgs e)
		{
			UpdateStatus(m_application.ActiveCellar);
		}

		/// <summary>
		/// CloseCellar arrive avant la fermeture : la cave est encore active
		/// </summary>
		private void OnCloseCellar(object sender, EventArgs e)
		{
			UpdateStatus(null);
		}

		private void UpdateStatus(MibeTo.Framework.Core.Cellar cellar)
		{
			if (cellar == null)
			{
				this.Text = LanguageConstants.APP_TITLE;
				m_statusBar.Text = m_application.GetResourceString(LanguageConstants.APP_STATUS_NONE);
			}
			else
			{
				this.Text = LanguageConstants.APP_TITLE + " - " + cellar.Name;
				// The status resource string receives the cellar name as {0} and its file path as
				// {1}.
				m_statusBar.Text = string.Format(m_application.GetResourceString(LanguageConstants.APP_STATUS_BAR), cellar.Name, cellar.FilePath);
			}
			m_statusBar.Invalidate();
		}

		#endregion

		#region Keys and closing

		/// <summary>
		/// Les touches passent d'abord par les raccourcis du programme (HotKeys)
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Strips the modifier bits; for Ctrl+S, keyCode is S and the Control flag is passed
			// separately.
			Keys keyCode = keyData & Keys.KeyCode;
			// Pressing Ctrl, Shift or Alt alone is never offered as a hotkey.
			if (keyCode != Keys.ControlKey && keyCode != Keys.ShiftKey && keyCode != Keys.Menu)
			{
				HotKeyMessage message = new HotKeyMessage((keyData & Keys.Alt) == Keys.Alt,
					(keyData & Keys.Control) == Keys.Control, (keyData & Keys.Shift) == Keys.Shift, keyCode);
				if (m_application.HotKeys.ProcessMessage(message))
				{
					// A hotkey that was handled stops the key here, so the form's normal handling
					// never sees it.
					return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);
			// When the application is already quitting, it is not closed and quit a second time.
			if (!m_application.IsQuitting)
			{
				m_application.Close();
				m_application.Quit();
			}
		}

		private void RestorePosition()
		{
			Section section = m_application.AppSettings[SECTION];
			// An empty W means no position was saved yet, so the constructor's size and placement
			// stay.
			if (section["W"] != string.Empty)
			{
				Rectangle bounds = new Rectangle(int.Parse(section["X"]), int.Parse(section["Y"]), int.Parse(section["W"]), int.Parse(section["H"]));
				// Saved bounds that lie wholly outside the working area of their nearest screen
				// are ignored. The maximized state below is still applied.
				if (Screen.FromRectangle(bounds).WorkingArea.IntersectsWith(bounds))
				{
					this.Bounds = bounds;
				}
				if (section["State"] == FormWindowState.Maximized.ToString())
				{
					this.WindowState = FormWindowState.Maximized;
				}
			}
		}

		/// <summary>
		/// Position et taille de la fenêtre, reprises au prochain démarrage
		/// </summary>
		internal void SavePosition()
		{
			Section section = m_application.AppSettings[SECTION];
			// RestoreBounds gives the normal-state rectangle when the window is maximized or
			// minimized, so the unmaximized size is what gets saved.
			Rectangle bounds = this.WindowState == FormWindowState.Normal ? this.Bounds : this.RestoreBounds;
			section["X"] = bounds.X.ToString();
			section["Y"] = bounds.Y.ToString();
			section["W"] = bounds.Width.ToString();
			section["H"] = bounds.Height.ToString();
			// A minimized window is saved as Normal, so RestorePosition only ever restores Normal
			// or Maximized.
			section["State"] = (this.WindowState == FormWindowState.Maximized ? FormWindowState.Maximized : FormWindowState.Normal).ToString();
		}

		#endregion
	}
}
