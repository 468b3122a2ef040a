/*
 * Builds PDF reports over a small cellar made in each test and reads them back with poppler's
 * pdftoppm, pdftotext and pdftohtml, which must be on the PATH. It also drives the report center
 * menu and the grid-report wizard together with the script that wizard writes. The constructor
 * closes any cellar left open on the shared application and makes a temporary folder, and Dispose
 * closes the cellar again and deletes the folder. Each test first calls OpenCellar, then Create
 * writes a report into the folder, and Text and Outline read that report back through Run.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using MibeTo.Application;
using MibeTo.Application.Wizard;
using MibeTo.Framework.Core;
using Xunit;

namespace MibeTo.Tests
{
	/// <summary>
	/// The PDF reports of the report engine over a real cellar, read back with poppler's tools,
	/// and the grid-report wizard. The wine sheet, the cellar book and the notes report draw the
	/// wine's name as a picture (its title font is not a PDF font): there the name is read from
	/// the bookmarks (pdftohtml -xml), the rest of the sheet from its text (pdftotext).
	/// </summary>
	[Collection("app")]
	public class ReportsTests : IDisposable
	{
		private readonly OCApplication m_app;
		/// <summary>
		/// A new folder per test instance, holding the reports, rendered pages and script cache.
		/// </summary>
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "reports-" + Guid.NewGuid().ToString("N"));
		private Wine m_margaux;
		private Wine m_pomerol;
		private Note m_note;
		private Rack m_rack;

		public ReportsTests(AppFixture fixture)
		{
			m_app = fixture.App;
			// Closes any cellar left open on the shared application, so OpenCellar starts from
			// nothing.
			m_app.Close();
			Directory.CreateDirectory(m_folder);
		}

		public void Dispose()
		{
			m_app.Close();
			Directory.Delete(m_folder, true);
		}

		#region Fixture

		/// <summary>
		/// A cellar holding Margaux 2005 (reference R-12, from France, with a tasting note) in the
		/// first slot of rack "Cave nord" (one row of two slots), and Pomerol 2001.
		/// </summary>
		private void OpenCellar()
		{
			m_app.Open(AppFixture.NewCellar("reports"));
			Cellar cellar = m_app.ActiveCellar;
			Country france = (Country)cellar.CreateItem(ObjectType.Country);
			france.Name = "France";
			france.Save();

			m_margaux = (Wine)cellar.CreateItem(ObjectType.Wine);
			m_margaux.Name = "Margaux";
			m_margaux.Reference = "R-12";
			m_margaux.Year = 2005;
			m_margaux.Country = france;
			m_margaux.Save();
			m_note = (Note)cellar.CreateItem(ObjectType.Note);
			m_note.Name = "Premiere degustation";
			// The note is attached through the wine's note workqueue: Set queues the addition and
			// Apply commits it.
			m_margaux.NoteWorkqueue.Set(WorkqueueItemType.Add, m_note);
			m_margaux.NoteWorkqueue.Apply();

			m_pomerol = (Wine)cellar.CreateItem(ObjectType.Wine);
			m_pomerol.Name = "Pomerol";
			m_pomerol.Year = 2001;
			m_pomerol.Save();

			// A one-row, two-slot rack; the builder is saved and closed before its Rack is read.
			RackBuilder builder = new RackBuilder(cellar);
			builder.SetRackName("Cave nord");
			builder.SetRowsSize(1);
			builder.SetColumnsSize(2);
			builder.CreateRackItem(0, 0);
			builder.CreateRackItem(0, 1);
			builder.Save();
			builder.Close();
			m_rack = builder.Rack;
			// Only Margaux takes a slot, so the rack report must leave Pomerol out.
			m_margaux.RackItemWorkqueue.Set(WorkqueueItemType.Add, m_rack.Get(0, 0));
			m_margaux.RackItemWorkqueue.Apply();
		}

		/// <summary>
		/// The wines table as the table window shows it, its rows kept by a "name starts with"
		/// filter when one is given.
		/// </summary>
		private TableManager WinesTable(string startsWith)
		{
			TableManager table = new TableManager(m_app);
			GridHelper.CreateDefaultTable(table, "Wines");
			if (startsWith != null)
			{
				// Filters on the Name column; Update applies the filter to the table's rows.
				StringFilter filter = new StringFilter(table, table.DataSource.Columns["Name"]);
				filter.FilterType = FilterType.StartWith;
				filter.Value = startsWith;
				table.Filters.Add(filter);
				table.Update();
			}
			return table;
		}

		private string Create(PredefinedReport type, params object[] items)
		{
			// Named after the report type, so repeated reports of one type reuse the same path.
			string file = Path.Combine(m_folder, type.ToString() + ".pdf");
			m_app.ReportEngine.GetSystemReport(type).Create(new ArrayList(items), file);
			return file;
		}

		/// <summary>
		/// The text of the PDF, once its first page is rendered by pdftoppm.
		/// </summary>
		private string Text(string pdf)
		{
			string prefix = Path.Combine(m_folder, Path.GetFileNameWithoutExtension(pdf));
			// Renders page 1 at 30 dpi to PNG: a zero exit code and a written image show the PDF
			// can be drawn; pdftotext with "-" then writes the text to stdout.
			Assert.Equal(0, Run("pdftoppm", "-f 1 -l 1 -r 30 -png \"" + pdf + "\" \"" + prefix + "\""));
			Assert.NotEmpty(Directory.GetFiles(m_folder, Path.GetFileName(prefix) + "*.png"));
			string text;
			Assert.Equal(0, Run("pdftotext", "\"" + pdf + "\" -", out text));
			return text;
		}

		/// <summary>
		/// The bookmarks of the PDF, as pdftohtml lists them
		/// </summary>
		private string Outline(string pdf)
		{
			string xml;
			Assert.Equal(0, Run("pdftohtml", "-xml -i -stdout \"" + pdf + "\"", out xml));
			int start = xml.IndexOf("<outline>");
			// pdftohtml -xml also lists the page text, so cutting at the outline element limits
			// matches to bookmarks; a PDF without bookmarks yields an empty string.
			return start < 0 ? string.Empty : xml.Substring(start);
		}

		private static int Run(string tool, string arguments)
		{
			string output;
			return Run(tool, arguments, out output);
		}

		private static int Run(string tool, string arguments, out string output)
		{
			ProcessStartInfo info = new ProcessStartInfo(tool, arguments);
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			using (Process process = Process.Start(info))
			{
				// Standard output is read to its end before WaitForExit, so a full pipe buffer
				// cannot stall the tool.
				output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return process.ExitCode;
			}
		}

		#endregion

		[Fact]
		public void TheWineSheetNamesTheWineInItsBookmarkAndPrintsItsDetails()
		{
			OpenCellar();
			string pdf = Create(PredefinedReport.Wine, m_margaux);

			string text = Text(pdf);
			Assert.Contains("R-12", text);
			Assert.Contains("France", text);
			Assert.Contains("Cave nord", text);
			Assert.Contains("Margaux", Outline(pdf));
		}

		[Fact]
		public void TheCellarBookHasATitlePageThenOneSheetForEachWine()
		{
			OpenCellar();
			string pdf = Create(PredefinedReport.WineCellarBook, m_margaux, m_pomerol);

			Assert.Contains(m_app.GetResourceString("WINE_CELLAR_BOOK_1"), Text(pdf));
			string outline = Outline(pdf);
			Assert.Contains("Margaux", outline);
			Assert.Contains("Pomerol", outline);
		}

		[Fact]
		public void TheNotesReportPrintsTheTastingNoteOfTheWine()
		{
			OpenCellar();
			string pdf = Create(PredefinedReport.Notes, m_note);

			Assert.Contains("Premiere degustation", Text(pdf));
			Assert.Contains("Premiere degustation", Outline(pdf));
		}

		[Fact]
		public void TheRackReportListsTheRacksSlotsWithTheirWines()
		{
			OpenCellar();
			string pdf = Create(PredefinedReport.Rack, m_rack);

			string text = Text(pdf);
			Assert.Contains("Cave nord", text);
			Assert.Contains(m_rack.Get(0, 0).GetLegend(), text);
			Assert.Contains("Margaux", text);
			Assert.Contains("2005", text);
			Assert.DoesNotContain("Pomerol", text);
		}

		[Fact]
		public void TheGridReportHoldsOnlyTheChosenColumnsAndTheFilteredRowsInTheChosenOrder()
		{
			OpenCellar();
			GridReportWrapper wrapper = new GridReportWrapper(m_app);
			wrapper.Table = WinesTable(null);
			wrapper.Name = "Mes vins";
			string name = m_app.GetResourceString("GRID_Name");
			string year = m_app.GetResourceString("GRID_Year");
			// Choosing a column removes it from the available ones.
			Assert.True(wrapper.AvailableColumns.Contains(name));
			wrapper.SelectedColumns.Add(new GridColumnPref(name, 50));
			wrapper.SelectedColumns.Add(new GridColumnPref(year, 20));
			Assert.False(wrapper.AvailableColumns.Contains(name));

			// Sorted by year, Pomerol (2001) comes before Margaux (2005); the reference and
			// country columns were not chosen, so their values are absent.
			wrapper.SortBy = year;
			string text = Text(Create(PredefinedReport.Grid, wrapper));
			Assert.Contains("Mes vins", text);
			Assert.Contains(year, text);
			Assert.DoesNotContain("R-12", text);
			Assert.DoesNotContain("France", text);
			Assert.True(text.IndexOf("Pomerol") < text.IndexOf("Margaux"), text);

			wrapper.SortBy = name;
			text = Text(Create(PredefinedReport.Grid, wrapper));
			Assert.True(text.IndexOf("Margaux") < text.IndexOf("Pomerol"), text);

			// After the new table, only Name is chosen: the year 2005 no longer appears, and the
			// "Mar" filter keeps only Margaux.
			wrapper.Table = WinesTable("Mar");
			wrapper.SelectedColumns.Add(new GridColumnPref(name, 100));
			text = Text(Create(PredefinedReport.Grid, wrapper));
			Assert.Contains("Margaux", text);
			Assert.DoesNotContain("Pomerol", text);
			Assert.DoesNotContain("2005", text);
		}

		[Fact]
		public void AGridReportWithoutColumnsOrAReportGivenOtherItemsIsRefusedAndNoFileIsWritten()
		{
			OpenCellar();
			GridReportWrapper wrapper = new GridReportWrapper(m_app);
			wrapper.Table = WinesTable(null);
			IReport report = m_app.ReportEngine.GetSystemReport(PredefinedReport.Grid);
			string file = Path.Combine(m_folder, "none.pdf");

			// A grid report without columns throws ArgumentException and also keeps it as the last
			// error through IReport2.
			Assert.Throws<ArgumentException>(delegate { report.Create(new ArrayList(new object[] { wrapper }), file); });
			Assert.IsType<ArgumentException>(((IReport2)report).GetLastError());
			// A rack report given a wine is refused in the same way.
			Assert.Throws<ArgumentException>(delegate { Create(PredefinedReport.Rack, m_margaux); });
			Assert.False(File.Exists(file));
		}

		/// <summary>
		/// Clicks an entry of the report center's system reports menu, answering the message it
		/// may show; returns the report it wrote in the reports folder, or null.
		/// </summary>
		private string ClickReportCenter(string key)
		{
			MenuItem center = null;
			foreach (MenuItem menu in m_app.MainMenuManager.MainMenu.MenuItems)
			{
				// The report center menu is found by its localized caption, and its system reports
				// submenu sits at index ReportItemType.SystemReport.
				if (menu.Text == m_app.GetResourceString(LanguageConstants.MNU_REPORTS_CENTER))
					center = menu.MenuItems[(int)ReportItemType.SystemReport];
			}
			string folder = m_app.Path + "Reports" + Path.DirectorySeparatorChar;
			Directory.CreateDirectory(folder);
			// Files present before the click, so the report the click writes can be told apart.
			string[] before = Directory.GetFiles(folder);
			foreach (MenuItem item in center.MenuItems)
			{
				if (item.Text == m_app.GetResourceString(key))
					AppFixture.Answer(DialogResult.OK, delegate { item.PerformClick(); });
			}
			foreach (string file in Directory.GetFiles(folder))
			{
				if (Array.IndexOf(before, file) < 0)
				{
					string copy = Path.Combine(m_folder, Guid.NewGuid().ToString("N") + ".pdf");
					// The first new file is moved into the test folder, leaving the application's
					// Reports folder as it was; null when the click wrote nothing.
					File.Move(file, copy);
					return copy;
				}
			}
			return null;
		}

		[Fact]
		public void TheReportCenterPrintsAllRacksAndTheWinesOpenInTheirWindows()
		{
			OpenCellar();
			string racks = Text(ClickReportCenter(LanguageConstants.RK_CENTER_PRINT_ALL_RACKS));
			Assert.Contains("Cave nord", racks);
			Assert.Contains("Margaux", racks);

			// With no wine window open, printing the open wines writes no file.
			Assert.Null(ClickReportCenter(LanguageConstants.RK_CENTER_PRINT_ALL_OPEN_WINES));
			IWindow window = m_app.GetWindow(WindowType.Wine, m_pomerol);
			try
			{
				string wines = ClickReportCenter(LanguageConstants.RK_CENTER_PRINT_ALL_OPEN_WINES);
				Assert.Contains("Pomerol", Outline(wines));
				Assert.DoesNotContain("Margaux", Outline(wines));
			}
			finally
			{
				window.Close();
			}
		}

		[Fact]
		public void TheWizardsLastStepPrintsTheReportAndWritesAScriptThatPrintsItAgain()
		{
			OpenCellar();
			GridReportWizard wizard = new GridReportWizard(m_app);
			AbstractWizard[] steps = wizard.GetWizards();
			// The steps are driven in order as the wizard would drive them; step 0 puts the
			// wrapper into Params["Wrapper"].
			steps[0].GetControl();
			steps[0].OnWizardClose();
			GridReportWrapper wrapper = (GridReportWrapper)wizard.Params["Wrapper"];
			wrapper.Table = WinesTable("Pom");
			// A unique name, so the report and script files cannot collide with others.
			wrapper.Name = "Grille " + Guid.NewGuid().ToString("N");
			wrapper.SelectedColumns.Add(new GridColumnPref(m_app.GetResourceString("GRID_Name"), 60));
			steps[1].GetControl();
			steps[2].GetControl();
			steps[2].OnWizardClose();
			// Writing a script is checked by default.
			Assert.Equal(true, wizard.Params["CheckedScript"]);

			// Loading the last step prints the report and writes the script, answering OK to any
			// message.
			AppFixture.Answer(DialogResult.OK, delegate { steps[3].OnWizardLoad(); });
			string report = m_app.Path + "Reports" + Path.DirectorySeparatorChar + wrapper.Name + ".pdf";
			Assert.Contains("Pomerol", Text(report));
			string script = m_app.Path + "Scripts" + Path.DirectorySeparatorChar + wrapper.Name + ".ocs";
			Assert.True(File.Exists(script));

			// The script runs with its cache in the test folder; host.Errors becomes the failure
			// message.
			using (ScriptHost host = new ScriptHost(m_app, File.ReadAllText(script), Path.Combine(m_folder, "cache") + Path.DirectorySeparatorChar))
			{
				bool ran = false;
				AppFixture.Answer(DialogResult.OK, delegate { ran = host.Run(); });
				Assert.True(ran, host.Errors);
			}
			// The second run writes the name followed by "1", as the first report already exists.
			string again = m_app.Path + "Reports" + Path.DirectorySeparatorChar + wrapper.Name + "1.pdf";
			string text = Text(again);
			Assert.Contains("Pomerol", text);
			Assert.DoesNotContain("Margaux", text);
			File.Delete(report);
			File.Delete(again);
			File.Delete(script);
		}
	}
}
