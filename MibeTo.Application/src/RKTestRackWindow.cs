/*
 * Adds context-menu entries to new windows: a rack window gets an entry that exports the
 * right-clicked wine to a WineML file, and a wine list window gets an entry that shows a message
 * box. The window handler is attached in OnInitialize and detached in OnUnInitialize.
 */
namespace MibeTo.Application {
	using System;

	using MibeTo.Framework;
	using MibeTo.Framework.Core;

	public class RKTestRackWindow : DefaultRootKit {
		/// <summary>
		/// Set when the rack context menu opens and read later by OnExport, so the export uses the
		/// item that was most recently right-clicked.
		/// </summary>
		RackItem rackItem = null;

		internal RKTestRackWindow()
			: base()
		{
		}

		public override void OnInitialize(IApplication application) {
			base.OnInitialize(application);

			this.Application.NewWindow += new WindowEventHandler(Application_NewWindow);
		}

		public override void OnUnInitialize() {
			base.OnUnInitialize();

			this.Application.NewWindow -= new WindowEventHandler(Application_NewWindow);
		}

		private void Application_NewWindow(object sender, WindowEventArgs e) {
			// The preview manager count is checked once, when the window is created, so later
			// changes to it neither add nor remove the entry.
			if (e.Window.Type == WindowType.Rack && ((OCApplication)Application).WinePreviewManager.Count > 0)
				((IRackWindow)e.Window).WineContext += new ContextMenuEventHandler(RKTestRackWindow_WineContext);

			if (e.Window.Type == WindowType.WineList)
				((IWineListWindow)e.Window).Popup += new ContextMenuEventHandler(OnTestPopup);
		}

		private void RKTestRackWindow_WineContext(object sender, ContextMenuEventArgs e) {
			rackItem = e.Item;
			e.SetMainMenuText("RootKit");
			e.Register("Exporter...", new EventHandler(OnExport));
		}

		private void OnExport(object sender, EventArgs e) {
			string fileName = rackItem.Wine.Name;
			// Each character rejected in file names becomes an underscore, so a wine named A/B is
			// saved as A_B.wxml.
			foreach (char c in System.IO.Path.GetInvalidFileNameChars())
				fileName = fileName.Replace(c, '_');

			try {
				rackItem.Cellar.SaveAs(@"c:\" + fileName + ".wxml", rackItem.Wine, FileType.WineML);
			} catch (UnauthorizedAccessException ex) {
				System.Windows.Forms.MessageBox.Show(ex.Message);
				return;
			} catch (System.IO.IOException ex) {
				System.Windows.Forms.MessageBox.Show(ex.Message);
				return;
			}

			System.Windows.Forms.MessageBox.Show("Terminé");
		}

		private void RKTestRackWindow_Click(object sender, EventArgs e)
		{
			IReport report = this.Application.ReportEngine.GetSystemReport(PredefinedReport.Rack);

			if (report != null)
			{
				Rack rack = ((IRackWindow)this.Application.ActiveWindow).Rack;

				if (rack != null)
				{
					System.Collections.ArrayList rackAsArrayList = new System.Collections.ArrayList();
					rackAsArrayList.Add(rack);
					report.Create(rackAsArrayList, @"c:\test.pdf");
					rackAsArrayList = null;
				}
			}
      
			System.Windows.Forms.MessageBox.Show("Terminé");
		}

		private void OnTestPopup(object sender, ContextMenuEventArgs e) {
			e.SetMainMenuText("Velnevo");
			e.Register("Cliquez moi", new EventHandler(openVelnevo));
		}

		private void openVelnevo(object sender, EventArgs e) {
			System.Windows.Forms.MessageBox.Show(@"The Velnevo project");
		}
	}
}
