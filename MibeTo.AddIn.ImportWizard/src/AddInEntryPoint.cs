using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using MibeTo.Application;
using MibeTo.Framework.Core;
using MibeTo.Import.Framework;

namespace MibeTo.AddIn.ImportWizard
{
	/// <summary>
	/// Add-in that exposes the import wizard both as a registered command and as an extra item in
	/// the host's first main menu.
	/// </summary>
	public class AddInEntryPoint : IAddIn
	{
		// Constants
		private const int CM_EXECUTE_WIZARD = 200;
		private const String CM_EXECUTE_NAME = "Exécuter l'assistant...";
		private const String CM_MAIN_MENU = "Assistant importation de données externes";

		// Fields
		private IApplication m_application = null;

		public AddInEntryPoint()
		{
			// Explicitly initialize ExternalConnector singleton object
			Object foo = ExternalConnector.Instance;
		}

		#region IAddIn Members

		public void OnUnInitialize()
		{
		}

		public void OnCommand(int command)
		{
			if (command != CM_EXECUTE_WIZARD)
				return;

			// If no cellar opened, ask user to open its current cellar to import data in
			bool cellarClosed = m_application.ActiveCellar == null;
			// The re-check below is needed because the user may answer No, cancel the open dialog,
			// or fail to open a cellar.
			if (cellarClosed)
			{
				DialogResult res = m_application.ShowMessage("MibeTo",
					"L'assistant importation de données externes requiert qu'une cave soit ouverte." +
					"\n\nCliquez sur Oui pour sélectionner une cave existante." +
					"\nCliquez sur Non pour quitter l'assistant et revenir sous MibeTo." , 
					MessageBoxIcon.Question, MessageBoxButtons.YesNo );
				if (res == DialogResult.Yes)
				{
					m_application.Macros.MibeTo.Execute();
				}
			}

			// If no cellar opened, we skip wizard
			if (m_application.ActiveCellar == null)
				return;
			
			// Launch the wizard
			ProcessWizard();
		}

		private void ProcessWizard()
		{
			// The wizard is modal and is disposed as soon as it closes, so each command run builds
			// a fresh one bound to the cellar active at that moment.
			using(Wizard wizard = new Wizard(m_application.ActiveCellar))
			{
				wizard.ShowDialog();
			}
		}
		public void OnInitialize(IApplication application)
		{
			m_application = application;

			// add a menu, as MibeTo does not allow to register a sub-menu item from an addIn...
			HackMainMenu();
		}

		/// <summary>
		/// The main form is reached through the first item of the first command bar, so this relies
		/// on that bar and item existing.
		/// </summary>
		private void HackMainMenu()
		{
			// Get main form from the first item of the first command bar
			Form form  = m_application.MainCommandBars.GetBar(0).GetItem(0).GetControl().FindForm();
			if (form == null)
				return;
			// Get its main menu
			if (form.Menu == null)
				return;

			// Add a new item
			MenuItem subMenuImport = new MenuItem("Importer des données externes...");
			subMenuImport.Click += new System.EventHandler(OnImportMenuClick);
			// Inserted at index 2 of the first top-level menu, which must already hold at least
			// two items or Add throws.
			form.Menu.MenuItems[0].MenuItems.Add(2, subMenuImport);

		}

		public IApplication Application
		{
			get { return m_application; }
		}

		public void OnRegisterMenus(AddInMenus addInMenus)
		{
			addInMenus.SetMainMenuCaption(CM_MAIN_MENU);
			addInMenus.Register(CM_EXECUTE_WIZARD, CM_EXECUTE_NAME);
		}
		#endregion

		/// <summary>
		/// The menu item reuses the command path, so it gets the same mibeto prompt as the
		/// registered command.
		/// </summary>
		private void OnImportMenuClick(object sender, EventArgs e)
		{
			OnCommand(CM_EXECUTE_WIZARD);
		}

	}
}
