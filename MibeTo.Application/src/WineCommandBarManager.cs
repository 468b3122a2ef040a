using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using MibeTo.Controls;
using MibeTo.Controls.Interface;
using MibeTo.Controls.Helper;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	/// <summary>
	/// Command bars of the wine window: save, apply and cancel, then the wine's own commands (new
	/// note, new purchase, rack slots, picture from the clipboard, template, on-line search and
	/// delete), each run through the window.
	/// </summary>
	public class WineCommandBarManager
	{
		private CommandBarManager m_commandBar;
		private IApplication m_application;
		private WineWindow m_window;
		private CommandBar m_fileCommandBar;
		private CommandBar m_wineCommandBar;
		private ButtonBarItem m_delete;

		internal WineCommandBarManager(IApplication application, System.Windows.Forms.Control parent, WineWindow window)
		{
			m_commandBar = new CommandBarManager(parent);
			m_application = application;
			m_window = window;
		}

		/// <summary>
		/// IsInit wraps the item additions and is cleared just before PerformLayout, so layout runs
		/// once after every button exists.
		/// </summary>
		internal void Perform()
		{
			m_commandBar.IsInit = true;

			m_fileCommandBar = new CommandBar("WINE_FILE");
			m_commandBar.AddCommandBar(m_fileCommandBar);
			AddButton(m_fileCommandBar, "SAVE", "save.gif", "CBAR_SAVE", true, new EventHandler(save_Click));
			AddButton(m_fileCommandBar, "APPLY", "apply.gif", "BTN_APPLY", true, new EventHandler(apply_Click));
			AddButton(m_fileCommandBar, "CANCEL", "wcancel.gif", "CBAR_CANCEL", true, new EventHandler(cancel_Click));

			m_wineCommandBar = new CommandBar("WINE");
			m_commandBar.AddCommandBar(m_wineCommandBar);
			AddButton(m_wineCommandBar, "NOTE", "staron.gif", "CBAR_NEW_NOTE", false, new EventHandler(note_Click));
			AddButton(m_wineCommandBar, "PURCHASE", "new.gif", "CBAR_NEW_PURCHASE", false, new EventHandler(purchase_Click));
			AddButton(m_wineCommandBar, "RACK", "sirack.gif", "CBAR_RACK_ITEMS", false, new EventHandler(rack_Click));
			AddButton(m_wineCommandBar, "CLIPBOARD", "general.gif", "CBAR_CLIPBOARD_IMAGE", false, new EventHandler(clipboard_Click));
			AddButton(m_wineCommandBar, "TEMPLATE", "cb.winewindow.gif", "CBAR_TEMPLATE", false, new EventHandler(template_Click));
			// The sniffer is left out when it is turned off, as on the general tab.
			if (m_application.AppSettings["global"]["disable_sniffer"] != "1")
			{
				AddButton(m_wineCommandBar, "SNIFFER", "cb.sniffer.gif", "MAIN_CB_SNIFFER_CAPTION", false, new EventHandler(sniffer_Click));
			}
			// A wine never saved is only dropped.
			m_delete = AddButton(m_wineCommandBar, "DELETE", "delete.gif",
				m_window.Wine.State == ObjectState.New ? "WIN_CMD_DELETE_NEW" : "WIN_CMD_DELETE", false, new EventHandler(delete_Click));

			m_commandBar.IsInit = false;
			m_commandBar.PerformLayout();
		}

		/// <summary>
		/// A button with its picture; the text is shown on the button (withText) or as its tip.
		/// </summary>
		private ButtonBarItem AddButton(CommandBar bar, string name, string image, string textKey, bool withText, EventHandler click)
		{
			ButtonBarItem item = new ButtonBarItem(name);
			item.Image = RessourceHelper.GetImage("MibeTo.Application.Resources." + image);
			if (withText)
				item.Text = m_application.GetResourceString(textKey);
			item.ToolTipText = m_application.GetResourceString(textKey);
			item.Click += click;
			bar.AddItem(item);
			return item;
		}

		public CommandBarManager CommandBarManager
		{
			get { return m_commandBar; }
		}

		#region Commands

		private void save_Click(object sender, EventArgs e)
		{
			m_window.Save();
		}

		private void apply_Click(object sender, EventArgs e)
		{
			m_window.Apply();
			// Once stored, the wine is deleted rather than dropped.
			if (m_window.Wine.State != ObjectState.New)
			{
				m_delete.ToolTipText = m_application.GetResourceString("WIN_CMD_DELETE");
			}
		}

		private void cancel_Click(object sender, EventArgs e)
		{
			m_window.Cancel();
		}

		private void note_Click(object sender, EventArgs e)
		{
			m_window.ShowChildDialog(WineChildWindowType.Notes);
		}

		private void purchase_Click(object sender, EventArgs e)
		{
			m_window.ShowChildDialog(WineChildWindowType.PurchaseSales);
		}

		private void rack_Click(object sender, EventArgs e)
		{
			m_window.ShowChildDialog(WineChildWindowType.RackItems);
		}

		private void sniffer_Click(object sender, EventArgs e)
		{
			m_window.ShowChildDialog(WineChildWindowType.Sniffer);
		}

		/// <summary>
		/// The picture in the clipboard becomes the wine's picture, through a JPEG file of the
		/// Cache folder.
		/// </summary>
		private void clipboard_Click(object sender, EventArgs e)
		{
			IDataObject data = Clipboard.GetDataObject();
			if (data == null || !data.GetDataPresent(DataFormats.Bitmap))
			{
				m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"),
					m_application.GetResourceString("WIN_CANNOT_LOAD_IMG"), MessageBoxIcon.Information);
				return;
			}

			string path = Utility.GetUniqueFileName(m_application.Path + "Cache\\", "Clipboard", ".jpg");
			using (System.Drawing.Image image = (System.Drawing.Image)data.GetData(DataFormats.Bitmap))
			{
				image.Save(path, ImageFormat.Jpeg);
			}
			m_window.SetWineImage(path);
			m_window.TabPage = TabPageType.Picture;
		}

		/// <summary>
		/// A template made of the wine's values, kept in the template library.
		/// </summary>
		private void template_Click(object sender, EventArgs e)
		{
			try
			{
				m_application.WineTemplates.Create(m_window.Wine);
			}
			catch (Exception ex)
			{
				EventLog.Write(ex);
				m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"),
					m_application.GetResourceString("MOD_ERROR"), MessageBoxIcon.Error);
				return;
			}
			m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"),
				m_application.GetResourceString("MOD_OK"), MessageBoxIcon.Information);
		}

		/// <summary>
		/// Deletes the wine with its slots, purchases, notes and blend once confirmed; a new wine
		/// is dropped.
		/// </summary>
		private void delete_Click(object sender, EventArgs e)
		{
			Wine wine = m_window.Wine;
			if (wine.State == ObjectState.New)
			{
				m_window.Cancel();
				return;
			}

			if (m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"),
				m_application.GetResourceString("WIN_CONFIRM_DELETE"), MessageBoxIcon.Warning, MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				// The changes are dropped and the window closed before the wine goes.
				m_window.Cancel();
				wine.Delete();
			}
		}

		#endregion
	}
}
