using System;
using System.Drawing;
using Image = System.Drawing.Image;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;
using System.Web.Services;
using MibeTo.Controls;
using MibeTo.Framework.Core;
using MibeTo.Application.Layer;
using MibeTo.Application.Wizard;

namespace MibeTo.Application
{
	/// <summary>
	/// Définie la commande pour l'affichage du fenetre d'administration.
	/// </summary>
	public class AdministrationCommand : AbstractCommand
	{
		internal AdministrationCommand(IApplication application) : base(application) {}

		public override void Execute()
		{
			// The administration window needs an mibeto; without one the user is warned and
			// nothing opens.
			if (this.Application.ActiveCellar == null)
			{
				this.Application.ShowMessage(this.Application.GetResourceString("DEFAULT_MSG_CAPTION"),
					this.Application.GetResourceString("MSG_NULL_CELLAR"),
					MessageBoxIcon.Warning);
				return;
			}

			this.Application.SetCursor(true);

			IWindow window = this.Application.GetWindow(WindowType.Administration, null);
			if (window != null)
				window.Show();
			else
				this.Application.WriteDebug("AdministrationCommand : Pointeur AdministrationWindow == null");
			
			this.Application.SetCursor(false);
		}
	}

	/// <summary>
	/// Define the command named 'AnimateHelpCenter'.
	/// </summary>
	/// <remarks>
	/// This command animate the Explorer toolbar of the window to the url that point to the HelpCenter 
	/// on the web site.
	/// </remarks>
	public class AnimateHelpCenterCommand : AbstractCommand
	{
		#region Constructor
		/// <summary>
		/// Builds a new command with respective containing host
		/// </summary>
		/// <param name="application">Containing application host</param>
		internal AnimateHelpCenterCommand(IApplication application) : base(application) {}
		#endregion

		#region Public methods
		/// <summary>
		/// Executes the command, i.e. animate the Explorer toolbar to the url that point to the HelpCenter on the web site.
		/// </summary>
		public override void Execute()
		{
			this.Application.ActiveExplorer = ExplorerType.Help;
			this.Application.Animate(AnimationType.HelpCenter, false);
		}
		#endregion
	}

	/// <summary>
	/// Define the command named 'AnimateHome'.
	/// </summary>
	/// <remarks>
	/// This command animate the Explorer toolbar of the window to the home page.
	/// </remarks>
	public class AnimateHomeCommand : AbstractCommand
	{
		#region Constructor
		/// <summary>
		/// Builds a new command with respective containing host
		/// </summary>
		/// <param name="application">Containing application host</param>
		internal AnimateHomeCommand(IApplication application) : base(application) {}
		#endregion

		#region Public methods
		/// <summary>
		/// Executes the command, i.e. animate the Explorer toolbar to the home page.
		/// </summary>
		public override void Execute()
		{
			this.Application.ActiveExplorer = ExplorerType.Home;
			this.Application.Animate(AnimationType.Home, false);
		}
		#endregion
	}

	/// <summary>
	/// Define the command named 'LiveAnimate'.
	/// </summary>
	public class AnimateLiveCommand : AbstractCommand
	{
		#region Constructor
		/// <summary>
		/// Builds a new command with respective containing host
		/// </summary>
		/// <param name="application">Containing application host</param>
		internal AnimateLiveCommand(IApplication application) : base(application) {}
		#endregion

		#region Public methods
		public override void Execute()
		{
		}
		#endregion
	}

	/// <summary>
	/// Define the command named 'AnimateMyCellar'.
	/// </summary>
	/// <remarks>
	/// This command animate the Explorer toolbar of the window to the rack viewer.
	/// </remarks>
	public class AnimateMyCellarCommand : AbstractCommand
	{
		#region Constructor
		/// <summary>
		/// Builds a new command with respective containing host
		/// </summary>
		/// <param name="application">Containing application host</param>
		internal AnimateMyCellarCommand(IApplication application) : base(application) {}
		#endregion

		#region Public methods
		/// <summary>
		/// Executes the command, i.e. animate the Explorer toolbar to the rack viewer.
		/// </summary>
		public override void Execute()
		{
			this.Application.ActiveExplorer = ExplorerType.RackViewer;
			this.Application.Animate(AnimationType.Seen, false);
		}
		#endregion
	}

	/// <summary>
	/// Define the command named 'AnimateSearch'.
	/// </summary>
	/// <remarks>
	/// This command animate the Explorer toolbar of the window to the url that point to the Search tool
	/// on the web site.
	/// </remarks>
	public class AnimateSearchCommand : AbstractCommand
	{
		#region Constructor
		/// <summary>
		/// Builds a new command with respective containing host
		/// </summary>
		/// <param name="application">Containing application host</param>
		internal AnimateSearchCommand(IApplication application) : base(application) {}
		#endregion

		#region Public methods
		/// <summary>
		/// Executes the command, i.e. animate the Explorer toolbar to the url that point to the search tool
		/// on the web site.
		/// </summary>
		public override void Execute()
		{
			this.Application.ActiveExplorer = ExplorerType.Search;
			this.Application.Animate(AnimationType.Search, false);
		}
		#endregion
	}

	#region CloseCellarCommand
	/// <summary>
	/// Présente une commande qui ferme la cave courante.
	/// </summary>
	public class CloseCellarCommand : AbstractCommand
	{
		internal CloseCellarCommand(IApplication application) : base(application)
		{
		}

		/// <summary>
		/// Exécute la commande, c'est à soit ferme la cave courante.
		/// </summary>
		public override void Execute()
		{
			// Closing is refused while a modal dialog is showing, so no open dialog is left
			// working on a cellar that has gone.
			if (this.Application.DisplayingModalDialog)
			{
				this.Application.ShowMessage(
					this.Application.GetResourceString("DEFAULT_MSG_CAPTION"),
					this.Application.GetResourceString("MSG_CLOSE_ALL_WINDOW"),
					MessageBoxIcon.Warning);
				return;
			}

			this.Application.Close();
		}
	}
	#endregion

	/// <summary>
	/// Présente la commande pour l'affichage du fenetre de configuration.
	/// </summary>
	public class ConfigurationCommand : AbstractCommand
	{
		internal ConfigurationCommand(IApplication application) : base(application) {}

		public override void Execute()
		{
			if (this.Application.DisplayingModalDialog)
			{
				this.Application.ShowMessage(this.Application.GetResourceString("DEFAULT_MSG_CAPTION"),
					this.Application.GetResourceString("MSG_CLOSE_ALL_WINDOW"),
					MessageBoxIcon.Warning);
				return;
			}

			IDialogWindow window = (IDialogWindow)this.Application.GetWindow(WindowType.Configuration, null);
			if (window != null)
				window.ShowDialog();
			else
				this.Application.WriteDebug("ConfigurationCommand : Pointeur ConfigWindow == null");
		}
	}

	/// <summary>
	/// Présente la commande pour créer une sauvegarde de la cave courante.
	/// </summary>
	public class CreateBackupCommand : AbstractCommand
	{
		internal CreateBackupCommand(IApplication application) : base(application) {}

		public override void Execute()
		{
			if (this.Application.DisplayingModalDialog)
			{
				this.Application.ShowMessage(this.Application.GetResourceString("DEFAULT_MSG_CAPTION"),
					this.Application.GetResourceString("MSG_CLOSE_ALL_WINDOW"),
					MessageBoxIcon.Warning);
				return;
			}

			if (this.Application.ActiveCellar == null)
			{
				this.Application.ShowMessage(this.Application.GetResourceString("DEFAULT_MSG_CAPTION"),
					this.Application.GetResourceString("MSG_NULL_CELLAR"),
					MessageBoxIcon.Warning);
				return;
			}

			this.Application.SetCursor(true);

			// The backup name is the application path, a "Backup\" folder, today's short date with
			// '/' removed, then the cellar name and ".oc". On a culture whose short date uses '/',
			// 25/12/2023 and cellar "Maison" give "Backup\25122023Maison.oc"; with another
			// separator such as '.' or '-' the separator stays in the name.
			string newName = this.Application.Path + "Backup\\" + DateTime.Now.ToShortDateString().Replace("/", "") + 
				this.Application.ActiveCellar.Name + ".oc";
			// The backup is written before the success message is built, so the message shows the
			// exact path passed here. Nothing here catches an exception from CreateBackup, so on
			// failure the cursor is left in its busy state.
			this.Application.ActiveCellar.CreateBackup(newName, true);
			this.Application.ShowMessage(this.Application.GetResourceString("DEFAULT_MSG_CAPTION"),
				Utility.Format(this.Application.GetResourceString("MSG_BACKUP_OK"), 
								this.Application.ActiveCellar.Name,
								newName), MessageBoxIcon.Information);

			this.Application.SetCursor(false);
		}
	}

	/// <summary>
	/// Présente la commande pour créer un raccourci vers la cave courante.
	/// </summary>
	public class CreateShortcutCommand : AbstractCommand
	{
		internal CreateShortcutCommand(IApplication application) : base(application) {}

		public override void Execute()
		{
			if (this.Application.ActiveCellar == null)
			{
				this.Application.ShowMessage(this.Application.GetResourceString("DEFAULT_MSG_CAPTION"),
					this.Application.GetResourceString("MSG_NULL_CELLAR"),
					MessageBoxIcon.Warning);
				return;
			}

			this.Application.SetCursor(true);

			try
			{
				// The shortcut goes on the user's desktop as "Raccourci vers <cellar name>.lnk".
				// An existing file with that name is deleted first so the new shortcut replaces
				// it.
				string filename = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\Raccourci vers " + this.Application.ActiveCellar.Name + ".lnk";
				if (File.Exists(filename))
					File.Delete(filename);

				//创建一个Shortcut快捷方式
				IWshRuntimeLibrary.WshShellClass wshShell = null;
                wshShell = new IWshRuntimeLibrary.WshShellClass();
				IWshRuntimeLibrary.IWshShortcut MyShortcut;
				MyShortcut = (IWshRuntimeLibrary.IWshShortcut)wshShell.CreateShortcut(filename);
				MyShortcut.TargetPath = System.Windows.Forms.Application.ExecutablePath;
				MyShortcut.Description = "Raccourci vers " + this.Application.ActiveCellar.Name;
				// The icon is index 0 of MibeTo.exe in the folder of the running executable,
				// so the icon depends on the executable keeping that name.
				MyShortcut.IconLocation = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\MibeTo.exe, 0";
				MyShortcut.WorkingDirectory = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
				// The cellar file path is quoted so that a path containing spaces still reaches
				// the executable as one argument when the shortcut is launched.
				MyShortcut.Arguments = "\"" + this.Application.ActiveCellar.FilePath + "\"";

				MyShortcut.Save();
				wshShell = null;

				this.Application.ShowMessage(this.Application.GetResourceString("DEFAULT_MSG_CAPTION"),
					this.Application.GetResourceString("SHORTCUT_OK"),
					MessageBoxIcon.Information);
			}
			catch (Exception e)
			{
				this.Application.ShowMessage(this.Application.GetResourceString("DEFAULT_MSG_CAPTION"),
					this.Application.GetResourceString("SHORTCUT_ERROR"),
					MessageBoxIcon.Error);
				this.Application.WriteDebug("CreateShortcutCommand : Erreur " + e.ToString());
			}
			finally
			{
				// Runs whether or not the shortcut was saved, so the COM wrapper for the shell
				// object is collected and finalized before the command returns.
				GC.Collect();
				GC.WaitForPendingFinalizers();
			}

			this.Application.SetCursor(false);
		}
	}

	/// <summary>
	/// Présente la commande pour se déconnecter de l'application live.
	/// </summary>
	public class DisconnectLiveCommand : AbstractCommand
	{
		internal DisconnectLiveCommand(IApplication application) : base(application) {}

		public override void Execute()
		{
			this.Application.SetCursor(true);

			// Disconnect and its message only happen when the live manager reports Connected; in
			// any other state the command just toggles the cursor.
			if (this.Application.LiveManager.State == MibeTo.Live.Framework.ConnectionState.Connected)
			{
				this.Application.LiveManager.Disconnect();
				this.Application.ShowMessage(this.Application.GetResourceString("DEFAULT_MSG_CAPTION"),
					this.Application.GetResourceString("MSG_LIVE_DISCONNECTED"),
					MessageBoxIcon.Information);
			}

			this.Application.SetCursor(false);
		}
	}

	/// <summary>
	/// Présente la commande qui permet de générer un legende si l'utilisateur n'en a pas encore générer un.
	/// </summary>
	public class EnsureHasLegendCommand : AbstractCommand
	{
		internal EnsureHasLegendCommand(IApplication application) : base(application) {}

		public override void Execute()
		{
			// Returns when at least one legend exists. The question is only asked when the list is
			// null or empty.
			if ((this.Application.Legends.Legends != null) && (this.Application.Legends.Legends.Count > 0))
				return;

			DialogResult result = this.Application.ShowMessage("MibeTo", 
				this.Application.GetResourceString("LGD_MSG"), 
				MessageBoxIcon.Information, 
				MessageBoxButtons.YesNo);

			// Only a Yes answer runs the legend window command.
			if (result == DialogResult.Yes)
				this.Application.Macros.LegendWindow.Execute();
		}
	}
	
	/// <summary>
	/// Présente une commande qui quitte l'application.
	/// </summary>
	public class ExitCommand : AbstractCommand
	{
		internal ExitCommand(IApplication application) : base(application)
		{
		}

		/// <summary>
		/// Exécute la commande, c'est à dire quitte l'application.
		/// </summary>
		public override void Execute()
		{
			if (this.Application.DisplayingModalDialog)
			{
				this.Application.ShowMessage(this.Application.GetResourceString("DEFAULT_MSG_CAPTION"),
					this.Application.GetResourceString("MSG_CLOSE_ALL_WINDOW"),
					MessageBoxIcon.Warning);
				return;
			}

			// The cellar is closed before the application quits.
			this.Application.Close();
			this.Application.Quit();
		}
	}
	
	/// <summary>
	/// Présente la commande pour affiche le fenetre de degustation.
	/// </summary>
	public class FoodCommand : AbstractCommand
	{
		internal FoodCommand(IApplication application) : base(application) {}

		/// <summary>
		/// Exécute la commande, c'est à dire crée une fenetre de degustation et l'affiche.
		/// </summary>
		public override void Execute()
		{
			this.Application.SetCursor(true);

			// The busy cursor is already set at this point, so this early exit must reset it
			// before returning.
			if (this.Application.DisplayingModalDialog)
			{
				this.Application.ShowMessage(this.Application.GetResourceString("DEFAULT_MSG_CAPTION"),
					this.Application.GetResourceString("MSG_CLOSE_ALL_WINDOW"),
					MessageBoxIcon.Warning);
				this.Application.SetCursor(false);
				return;
			}

			IWindow window = (IFoodWindow)this.Application.GetWindow(WindowType.Food, null);
			if (window != null)
				window.Show();
			else
				this.Application.WriteDebug("FoodCommand : Pointeur FoodWindow == null");
			
			this.Application.SetCursor(false);
		}
	}

	/// <summary>
	/// Présente la commande pour le démarage de l'assistant pour la génération d'un rapport de type grille.
	/// </summary>
	public class GridReportWizardCommand : AbstractCommand
	{
		internal GridReportWizardCommand(IApplication application) : base(application) {}

		public override void Execute()
		{
			if (this.Application.DisplayingModalDialog)
			{
				this.Application.ShowMessage(this.Application.GetResourceString("DEFAULT_MSG_CAPTION"),
					this.Application.GetResourceString("MSG_CLOSE_ALL_WINDOW"),
					MessageBoxIcon.Warning);
				return;
			}

			IWizardeable wizardRessource = new GridReportWizard(this.Application);
			MibeTo.Application.Layer.WizardForm wizard = new MibeTo.Application.Layer.WizardForm(this.Application);
			wizard.Wizard = wizardRessource;

			try
			{
				// The wizard is modal and owned by the main form. Any exception it throws is
				// reported to the user and written to the debug log instead of escaping the
				// command.
				wizard.ShowDialog(((OCApplication)this.Application).Parent);
			}
			catch(Exception e)
			{
				this.Application.ShowMessage(this.Application.GetResourceString("DEFAULT_MSG_CAPTION"),
					this.Application.GetResourceString("MSG_ERROR"),
					MessageBoxIcon.Error);
				this.Application.WriteDebug("GWSWizardCommand : Erreur -> " + e.ToString());
			}
			finally
			{
				wizard = null;
				wizardRessource = null;
			}
		}
	}

	/// <summary>
	/// Présente la commande pour le démarage de l'assistant pour le compte GWS.
	/// </summary>
	public class GWSWizardCommand : AbstractCommand
	{
		internal GWSWizardCommand(IApplication application) : base(application) {}

		public override void Execute()
		{
			if (this.Application.DisplayingModalDialog)
			{
				this.Application.ShowMessage(this.Application.GetResourceString("DEFAULT_MSG_CAPTION"),
					this.Application.GetResourceString("MSG_CLOSE_ALL_WINDOW"),
					MessageBoxIcon.Warning);
				return;
			}

			IWizardeable wizardRessource = new GWSWizard(this.Application);
			MibeTo.Application.Layer.WizardForm wizard = new MibeTo.Application.Layer.WizardForm(this.Application);
			wizard.Wizard = wizardRessource;

			try
			{
				// The wizard is modal and owned by the main form. Exceptions are reported to the
				// user and logged instead of escaping the command.
				wizard.ShowDialog(((OCApplication)this.Application).Parent);
			}
			catch(Exception e)
			{
				this.Application.ShowMessage(this.Application.GetResourceString("DEFAULT_MSG_CAPTION"),
					this.Application.GetResourceString("MSG_ERROR"),
					MessageBoxIcon.Error);
				this.Application.WriteDebug("GWSWizardCommand : Erreur -> " + e.ToString());
			}
			finally
			{
				wizard = null;
				wizardRessource = null;
			}
		}
	}

	#region LegendCommand
	public class LegendCommand : AbstractCommand
	{
		internal LegendCommand(IApplication application) : base(application) {}

		public override void Execute()
		{
			this.Application.SetCursor(true);

			// The cursor was set to busy before this check, so the early exit resets it.
			if (this.Application.DisplayingModalDialog)
			{
				this.Application.ShowMessage(this.Application.GetResourceString("DEFAULT_MSG_CAPTION"),
					this.Application.GetResourceString("MSG_CLOSE_ALL_WINDOW"),
					MessageBoxIcon.Warning);
				this.Application.SetCursor(false);
				return;
			}

			IDialogWindow window = (IDialogWindow)this.Application.GetWindow(WindowType.Legend, null);
			if (window != null)
				window.ShowDialog();
			else
				this.Application.WriteDebug("LegendCommand : Pointeur legendWindow == null");
			
			this.Application.SetCursor(false);
		}
	}
	#endregion


	/// <summary>
	/// Définie la commande pour l'affichage du fenetre de la description de la cave.
	/// </summary>
	public class MyCellarPropertyCommand : AbstractCommand
	{
		internal MyCellarPropertyCommand(IApplication application) : base(application) {}

		public override void Execute()
		{
			this.Application.SetCursor(true);

			IDialogWindow window = (IDialogWindow)this.Application.GetWindow(WindowType.CellarProperty, null);
			if (window != null)
				window.ShowDialog();
			else
				this.Application.WriteDebug("MyCellarPropertyCommand : Pointeur dialogWindow == null");
			
			this.Application.SetCursor(false);
		}
	}

	/// <summary>
	/// Définie la commande pour l'affichage du fenetre pour la création d'une nouvelle cave.
	/// </summary>
	public class NewCellarCommand : AbstractCommand
	{
		internal NewCellarCommand(IApplication application) : base(application) {}

		public override void Execute()
		{
			if (this.Application.DisplayingModalDialog)
			{
				this.Application.ShowMessage(this.Application.GetResourceString("DEFAULT_MSG_CAPTION"),
					this.Application.GetResourceString("MSG_CLOSE_ALL_WINDOW"),
					MessageBoxIcon.Warning);
				return;
			}

			// The user is asked whether to close the mibeto. If they answer No, the cellar
			// stays open and the next test skips the new-cellar dialog.
			if (this.Application.ActiveCellar != null)
			{
				DialogResult result = this.Application.ShowMessage(
						this.Application.GetResourceString("DEFAULT_MSG_CAPTION"),
						this.Application.GetResourceString("MSG_CLOSE_CELLAR"),
						MessageBoxIcon.Question,
						MessageBoxButtons.YesNo);

				if (result == DialogResult.Yes)
					this.Application.Close();
			}

			// This is reached both when there was no cellar and when the user agreed to close it
			// above.
			if (this.Application.ActiveCellar == null)
			{
				IDialogWindow window = (IDialogWindow)this.Application.GetWindow(WindowType.NewCellar, null);
				if (window != null)
					window.ShowDialog();
				else
					this.Application.WriteDebug("NewCellarCommand : Pointeur NewCellarWindow == null");
			}
		}
	}

	/// <summary>
	/// Définie la commande pour l'affichage du fenetre pour la création du nouveau vin.
	/// </summary>
	public class NewWinesCommand : AbstractCommand
	{
		internal NewWinesCommand(IApplication application) : base(application) {}

		public override void Execute()
		{
			if (this.Application.ActiveCellar == null)
			{
				this.Application.ShowMessage(
					this.Application.GetResourceString("DEFAULT_MSG_CAPTION"),
					this.Application.GetResourceString("MSG_NULL_CELLAR"),
					MessageBoxIcon.Warning);
				return;
			}

			// The checked list is cleared and filled again each time, so wines from an earlier run
			// do not stay in the list.
			ICheckedListBoxWindow dialog = (ICheckedListBoxWindow)this.Application.GetWindow(WindowType.CheckedListBox);
			dialog.Items.Clear();
			Utility.FillWineCheckedItems(dialog.Items, this.Application);

			if (dialog.ShowDialog() != DialogResult.OK) return;

			CheckedItemCollection items = dialog.Items.CheckedItems;
			// If OK is pressed with nothing checked, the command returns before the busy cursor is
			// set.
			if (items.Count == 0) return;

			this.Application.SetCursor(true);

			// Each checked wine is cloned and opened in its own wine window, so the source wines
			// are never edited.
			for (int i = 0; i < items.Count; i++)
			{
				Wine refWine = (Wine)items[i].Item;
				Wine newWine = refWine.Clone();

				IWindow window = this.Application.GetWindow(WindowType.Wine, newWine);
				window.Show();
				if (refWine.HasImage())
				{
					Image img = null;
					try
					{
						img = refWine.Image.GetImage();
						if (img != null)
						{
							// The image is written to a new file under Cache with a GUID name, so
							// several wines copied in one run never write to the same file. The
							// path is then handed to the wine window.
							// Built with the system's separator: the picture library writes the
							// name as given.
							string filepath = Path.Combine(this.Application.Path + "Cache", Guid.NewGuid().ToString() + ".jpg");
							img.Save(filepath, ImageFormat.Jpeg);
							img.Dispose();

							((IWineWindow)window).SetWineImage(filepath);
						}
						else
						{
							// The name is cleared and then set again, so the property is assigned
							// a different value each time even though the final name equals the
							// source name.
							newWine.Name = string.Empty;
							newWine.Name = refWine.Name;
						}
					}
					catch {}
					finally
					{
						// The image may already have been disposed above; disposing it here covers
						// the path where Save threw first.
						if (img != null)
							img.Dispose();
					}
				}
				else
				{
					newWine.Name = string.Empty;
					newWine.Name = refWine.Name;
				}
			}

			this.Application.SetCursor(false);
		}
	}

	/// <summary>
	/// Démarre le navigateur sur la page d'aide en ligne.
	/// </summary>
	public class OnlineSupportCommand : AbstractCommand
	{
		internal OnlineSupportCommand(IApplication application) : base(application)
		{
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		public override void Execute()
		{
			this.Application.SetCursor(true);

			INavigatorWindow window = (INavigatorWindow)this.Application.GetWindow(WindowType.Navigator);
			if (window != null)
			{
				// The help page path is appended directly to the configured base URL, so that URL
				// must end with '/'.
				window.SetUrl(((OCApplication)Application).Settings.Url + "1036/Windows/KbHome.aspx");
				window.Show();
			}

			this.Application.SetCursor(false);
		}
	}

	#region MibeToCommand
	/// <summary>
	/// Présente la commande pour ouvrir une nouvelle cave. La cave courante sera fermée.
	/// </summary>
	public class MibeToCommand : AbstractCommand
	{
		internal MibeToCommand(IApplication application) : base(application){}

		/// <summary>
		/// Exécute la commande, c'est à dire ferme la cave courante (s'il y en a une) et 
		/// ouvre la cave choisie par l'utilisateur.
		/// </summary>
		public override void Execute()
		{
			if (this.Application.DisplayingModalDialog)
			{
				this.Application.ShowMessage(this.Application.GetResourceString("DEFAULT_MSG_CAPTION"),
					this.Application.GetResourceString("MSG_CLOSE_ALL_WINDOW"),
					MessageBoxIcon.Warning);
				return;
			}

			// The current cellar is closed before the open dialog is shown, so it stays closed
			// even if the user cancels.
			this.Application.Close();

			IMibeToWindow wnd = (IMibeToWindow)this.Application.GetWindow(WindowType.MibeTo, null);
			if (wnd != null)
			{
				if ( wnd.ShowDialog() == DialogResult.OK)
					this.Application.Open(wnd.FileName);
			}
			else
				this.Application.WriteDebug("MibeToCommand : Pointeur OpenWindow == null");
		}
	}
	#endregion

	#region MibeToWithParamsCommand
	public class MibeToWithParamsCommand : AbstractCommand
	{
		private string m_filePath = null;

		internal MibeToWithParamsCommand(IApplication application, string filePath) : base(application)
		{
			m_filePath = filePath;
		}

		public override void Execute()
		{
			if (this.Application.DisplayingModalDialog)
			{
				this.Application.ShowMessage(this.Application.GetResourceString("DEFAULT_MSG_CAPTION"),
					this.Application.GetResourceString("MSG_CLOSE_ALL_WINDOW"),
					MessageBoxIcon.Warning);
				return;
			}

			// Close comes before Open so only one cellar is active at a time. The file path given
			// to the constructor is used as is.
			this.Application.Close();
			this.Application.Open(m_filePath);
		}
	}
	#endregion

	#region RefreshScriptsCommand
	public class RefreshScriptsCommand : AbstractCommand
	{
		internal RefreshScriptsCommand(IApplication application) : base(application) {}

		public override void Execute()
		{
			((OCApplication)this.Application).Scripts.Load(this.Application.Path + @"Scripts\",
				((OCApplication)this.Application).MainMenuManager.ScriptsConfig);
		}
	}
	#endregion

	#region RefreshWindowCommand
	public class RefreshWindowCommand : AbstractCommand
	{
		#region Constructor
		/// <summary>
		/// Builds a new command with respective containing host
		/// </summary>
		/// <param name="application">Containing application host</param>
		internal RefreshWindowCommand(IApplication application) : base(application){}
		#endregion

		#region Public Methods
		public override void Execute()
		{
            if (this.Application.ActiveCellar == null) return;
        }
        #endregion

        #region Private Methods
        private IWindow GetWindow(WindowType wt)
		{
			// Returns the first open window of the given type, or null when none is open.
			WindowsCollection wc = this.Application.Windows.GetWindows(wt);
			if (wc.Count > 0)
				return wc[0];

			return null;
		}
		#endregion
	}
	#endregion

	/// <summary>
	/// Démarre la fenetre pour le Script.
	/// </summary>
	public class ScriptCommand : AbstractCommand
	{
		internal ScriptCommand(IApplication application) : base(application) {}

		/// <summary>
		/// Exécute la commande, c'est à dire démarre la boite de dialogue pour la Script.
		/// </summary>
		public override void Execute()
		{
			this.Application.SetCursor(true);

			// The cursor was set to busy before this check, so the early exit resets it.
			if (this.Application.DisplayingModalDialog)
			{
				this.Application.ShowMessage(this.Application.GetResourceString("DEFAULT_MSG_CAPTION"),
					this.Application.GetResourceString("MSG_CLOSE_ALL_WINDOW"),
					MessageBoxIcon.Warning);
				this.Application.SetCursor(false);
				return;
			}

			IWindow window = (IScriptWindow)this.Application.GetWindow(WindowType.Script, null);
			if (window != null)
				window.Show();
			else
				this.Application.WriteDebug("criptCommand : Pointeur ScriptWindow == null");
			
			this.Application.SetCursor(false);
		}
	}

	public class ShowConfigMessageCommand : AbstractCommand
	{
		internal ShowConfigMessageCommand(IApplication application) : base(application) {}

		public override void Execute()
		{
			this.Application.ShowMessage(this.Application.GetResourceString("DEFAULT_MSG_CAPTION"),
				this.Application.GetResourceString("MSG_CONFIG_SUCCESS"),
				MessageBoxIcon.Information);
		}
	}

	#region Show Global Wine Stocks Command
	/// <summary>
	/// Provides a command which shows the main windows of Global Wine Stocks.
	/// </summary>
	public class ShowGlobalWineStocksCommand : AbstractCommand
	{
		#region Constructor
		/// <summary>
		/// Builds a new command with respective containing host
		/// </summary>
		/// <param name="application">Containing application host</param>
		internal ShowGlobalWineStocksCommand(IApplication application) : base(application){}
		#endregion

		#region Public Methods
		public override void Execute()
		{
			// The wrapper is looked up under the "GWS" key; when it is missing, the command only
			// writes a debug line.
			GWSWrapper wrapper = (GWSWrapper)this.Application.ObjectTree["GWS"];
			if (wrapper == null)
			{
				this.Application.WriteDebug("ShowGlobalWineStocksCommand : GWSWrapper = NULL");
				return;
			}

			// When there is no account or it is not activated, the wizard is run first. The same
			// test is then repeated, so the window only opens if the wizard left an activated
			// account.
			if ((wrapper.Account == null) || (wrapper.Account.IsActivate == false))
				this.Application.Commands["GWSWizard"].Execute();

			if ((wrapper.Account == null) || (wrapper.Account.IsActivate == false))
				return;

			this.Application.SetCursor(true);

			IWindow window = this.Application.GetWindow(WindowType.GlobalWineStocks);
			if (window != null)
				window.Show();
			else
				this.Application.WriteDebug("ShowGlobalWineStocksCommand : Pointeur TableWindow == null");

			this.Application.SetCursor(false);
		}
		#endregion
	}
	#endregion

	#region ShowListCommand
	/// <summary>
	/// Présente la commande pour l'affichage de la fenetre de liste.
	/// </summary>
	public class ShowListCommand : AbstractCommand
	{
		internal ShowListCommand(IApplication application) : base(application) {}

		public override void Execute()
		{
			this.Application.SetCursor(true);

			IListWindow dialog = (IListWindow)this.Application.GetWindow(WindowType.List, null);
			if (dialog != null)
				dialog.ShowDialog();
			else
				this.Application.WriteDebug("ShowListCommand : Pointeur ListWindow == null");
			
			this.Application.SetCursor(false);
		}
	}
	#endregion

	#region ShowLiveLoggonCommand
	public class ShowLiveLoggonCommand : AbstractCommand
	{
		internal ShowLiveLoggonCommand(IApplication application) : base(application) {}

		public override void Execute()
		{
			// Only asks for a login when not already connected; when connected, it only shows a
			// message.
			if (this.Application.LiveManager.State != MibeTo.Live.Framework.ConnectionState.Connected)
			{
				this.Application.SetCursor(true);

				ILiveConnectionWindow dialog = (ILiveConnectionWindow)this.Application.GetWindow(WindowType.LiveConnectionDialog, null);
				if (dialog != null)
				{
					// Connect is only called when the dialog returns OK, with the login and
					// password typed into it.
					if (dialog.ShowDialog() == DialogResult.OK)
						((LiveManager)this.Application.LiveManager).Connect(dialog.Login, dialog.Password);
				}
				else
					this.Application.WriteDebug("ShowLiveLoggonCommand : Pointeur liveWindow == null");

				this.Application.SetCursor(false);
				return;
			}

            this.Application.ShowMessage(this.Application.GetResourceString("DEFAULT_MSG_CAPTION"),
                this.Application.GetResourceString("MSG_LIVE_CONNECTED"),
                MessageBoxIcon.Information);
		}
	}
	#endregion

	#region ShowLiveServices
	public class ShowLiveServicesCommand : AbstractCommand
	{
		internal ShowLiveServicesCommand(IApplication application) : base(application) {}
		
		public override void Execute()
		{
			// If not connected, the logon command runs first. The state is checked again
			// afterwards, so the services dialog only opens when that logon succeeded.
			if (this.Application.LiveManager.State != MibeTo.Live.Framework.ConnectionState.Connected)
				this.Application.Commands["LiveLoggonCommand"].Execute();

			if (this.Application.LiveManager.State == MibeTo.Live.Framework.ConnectionState.Connected)
			{
				this.Application.SetCursor(true);

				ILiveAddRemoveServiceWindow dialog = (ILiveAddRemoveServiceWindow)this.Application.GetWindow(WindowType.LiveAddRemoveServices, null);
				if (dialog != null)
					dialog.ShowDialog();
				else
					this.Application.WriteDebug("ShowLiveServicesCommand : Pointeur liveWindow == null");

				this.Application.SetCursor(false);
			}
		}
	}
	#endregion

	#region ShowMapBuilderCommand
	/// <summary>
	/// Présente la commande qui permettra d'afficher l'éditeur de faïance.
	/// </summary>
	public class ShowMapBuilderCommand : AbstractCommand
	{
        #region Constructors
        internal ShowMapBuilderCommand(IApplication application)
            : base(application)
        { }
        #endregion

        #region Public Methods
        /// <summary>
		/// Exécute la commande, c'est à dire démarre la boite de dialogue pour l'éditeur de faïance.
		/// </summary>
		public override void Execute()
		{
			this.Application.SetCursor(true);

			IMapBuilderWindow dialog = (IMapBuilderWindow)this.Application.GetWindow(WindowType.MapBuilder, null);
			if (dialog != null)
				dialog.ShowDialog();
			else
				this.Application.WriteDebug("ShowMapBuilderCommand : Pointeur window == null");
			
			this.Application.SetCursor(false);
		}
		#endregion
	}
	#endregion

	#region ShowMapCommand
	/// <summary>
	/// Présente la commande qui permettra d'afficher la faïance.
	/// </summary>
	public class ShowMapCommand : AbstractCommand
	{
		private const ObjectType MapCollectionType = ObjectType.Map;

		internal ShowMapCommand(IApplication application) : base(application) {}

		/// <summary>
		/// Exécute la commande, c'est à dire démarre la boite de dialogue pour la faïance.
		/// </summary>
		public override void Execute()
		{
			if (this.Application.ActiveCellar == null)
			{
				this.Application.ShowMessage(this.Application.GetResourceString("DEFAULT_MSG_CAPTION"),
					this.Application.GetResourceString("MSG_NULL_CELLAR"),
					MessageBoxIcon.Warning);
				return;
			}

			this.Application.SetCursor(true);

			IWindow window = this.Application.GetWindow(WindowType.Map, null);
			if (window != null)
			{
				// The map collection is taken from the active cellar, which was checked above.
				// When the collection holds one or more maps, the first map is shown; when
				// it is empty, the window opens without setting a map.
				ObjectCollection maps = this.Application.ActiveCellar.GetCollection(MapCollectionType);
				if (maps.Count > 0)
					((IMapWindow)window).Map = (Map)maps[0];

                window.Show();
			}
			else
				this.Application.WriteDebug("ShowMapCommand : Pointeur MapWindow == null");
			
			this.Application.SetCursor(false);
		}
	}
	#endregion

	#region ShowNotesCommand
	/// <summary>
	/// Definie la commande qui permettra la création d'une fenetre de notes.
	/// </summary>
	public class ShowNotesCommand : AbstractCommand
	{
		internal ShowNotesCommand(IApplication application) : base(application) {}

		/// <summary>
		/// Exécute la commande, c'est à dire créer une fenetre de notes vide.
		/// </summary>
		public override void Execute()
		{
			this.Application.SetCursor(true);
			
			// Each call builds a new notes table, so every notes window starts with its own
			// default table.
			TableManager table = new TableManager(this.Application);
			GridHelper.CreateDefaultNotesTable(table, "DefaultNotes");

			IWindow window = this.Application.GetWindow(WindowType.Notes, table);
			if (window != null)
				window.Show();
			else
				this.Application.WriteDebug("ShowNotesCommand : Pointeur NotesWindow == null");

			this.Application.SetCursor(false);
		}
	}
	#endregion

	#region ShowRackBuilder
	public class ShowRackBuilderCommand : AbstractCommand
	{
		internal ShowRackBuilderCommand(IApplication application) : base(application) {}

		public override void Execute()
		{
			this.Application.SetCursor(true);

			IRackBuilderWindow window = (IRackBuilderWindow)this.Application.GetWindow(WindowType.RackBuilder, null);
			if (window != null)
				window.ShowDialog();
			else
				this.Application.WriteDebug("ShowRackBuilderCommand : Pointeur RackWindow == null");
			
			this.Application.SetCursor(false);
		}
	}
	#endregion

	#region ShowRackCommand
	/// <summary>
	/// Présente la commande pour l'affichage du fenetre rack.
	/// </summary>
	public class ShowRackCommand : AbstractCommand
	{
		internal ShowRackCommand(IApplication application) : base(application) {}

		public override void Execute()
		{
			this.Application.SetCursor(true);

			IRackWindow window = (IRackWindow)this.Application.GetWindow(WindowType.Rack, null);
			if (window != null)
			{
				// The rack is set to null before showing, so a reused window does not keep the
				// rack it showed before.
				window.Rack = null;
				window.Show();
			}
			else
				this.Application.WriteDebug("ShowRackCommand : Pointeur RackWindow == null");
			
			this.Application.SetCursor(false);
		}
	}
	#endregion

}
