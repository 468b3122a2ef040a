/*
 * Registers three system-report entries in the report center. Two of them gather objects, either
 * every rack of the active cellar or the wine of each open wine window, and pass them to Print.
 * Print builds a predefined report into a file under the application's Reports folder and opens it
 * through the shell window. The third entry runs the grid report wizard command. Both print
 * entries first check that a cellar is open and show an information message otherwise.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	/// <summary>
	/// Remplit le centre des rapports : impression de tous les casiers, des vins ouverts dans
	/// leurs fenêtres, et rapport en grille des vins (assistant)
	/// </summary>
	public sealed class RKReportCenter : DefaultRootKit
	{
		internal RKReportCenter()
		{
		}

		public override void OnInitialize(IApplication application)
		{
			base.OnInitialize(application);
			// Each entry is registered with its localized caption, and its handler runs when the
			// user picks it.
			application.RegisterReportCenterItem(ReportItemType.SystemReport,
				application.GetResourceString(LanguageConstants.RK_CENTER_PRINT_ALL_RACKS), new EventHandler(OnPrintAllRacks));
			application.RegisterReportCenterItem(ReportItemType.SystemReport,
				application.GetResourceString(LanguageConstants.RK_CENTER_PRINT_ALL_OPEN_WINES), new EventHandler(OnPrintAllOpenWines));
			application.RegisterReportCenterItem(ReportItemType.SystemReport,
				application.GetResourceString(LanguageConstants.RK_CENTER_PRINT_WINES_GRID), new EventHandler(OnPrintWinesGrid));
		}

		private void OnPrintAllRacks(object sender, EventArgs e)
		{
			if (!HasCellar()) return;
			// Racks are copied into an ArrayList because Print takes an IList.
			ArrayList racks = new ArrayList();
			ObjectCollection collection = Application.ActiveCellar.GetCollection(ObjectType.Rack);
			for (int i = 0; i < collection.Count; i++)
			{
				racks.Add(collection[i]);
			}
			Print(PredefinedReport.Rack, racks, Application.ActiveCellar.Name);
		}

		private void OnPrintAllOpenWines(object sender, EventArgs e)
		{
			if (!HasCellar()) return;
			ArrayList wines = new ArrayList();
			// Only wines that have an open window are printed; with no such window, Print shows
			// the no-report message instead.
			WindowsCollection windows = Application.Windows.GetWindows(WindowType.Wine);
			for (int i = 0; i < windows.Count; i++)
			{
				wines.Add(((IWineWindow)windows[i]).Wine);
			}
			Print(PredefinedReport.Wine, wines, Application.ActiveCellar.Name);
		}

		private void OnPrintWinesGrid(object sender, EventArgs e)
		{
			Application.Run("ShowGridReportWizard");
		}

		private bool HasCellar()
		{
			if (Application.ActiveCellar == null)
			{
				Application.ShowMessage(Application.GetResourceString("DEFAULT_MSG_CAPTION"),
					Application.GetResourceString("MSG_NULL_CELLAR"), MessageBoxIcon.Information);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Écrit le rapport dans le dossier des rapports puis l'ouvre
		/// </summary>
		private void Print(PredefinedReport type, IList datasource, string name)
		{
			if (datasource.Count == 0)
			{
				Application.ShowMessage(Application.GetResourceString("DEFAULT_MSG_CAPTION"),
					Application.GetResourceString("MNU_RPT_NONE"), MessageBoxIcon.Information);
				return;
			}
			IReport report = Application.ReportEngine.GetSystemReport(type);
			// The file is named after the cellar and placed in the Reports folder under the
			// application path.
			string fileName = Utility.GetUniqueFileName(Application.Path + "Reports\\", name, null);
			// The wait cursor is set before Create, and the finally block resets it even when
			// Create throws.
			Application.SetCursor(true);
			try
			{
				report.Create(datasource, fileName);
			}
			catch (Exception ex)
			{
				// On failure the error is logged and shown, and nothing is opened.
				EventLog.Write(ex);
				Application.ShowMessage(Application.GetResourceString("DEFAULT_MSG_CAPTION"),
					Application.GetResourceString("MSG_REPORT_ERROR"), MessageBoxIcon.Error);
				return;
			}
			finally
			{
				Application.SetCursor(false);
			}
			// This is reached only after a successful Create.
			IShellWindow window = (IShellWindow)Application.GetWindow(WindowType.Shell, null);
			window.Start(fileName);
		}
	}
}
