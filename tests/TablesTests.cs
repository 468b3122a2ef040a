/*
 * Runs the program's tables, legends, list editors and windows against a new cellar opened in the
 * shared application. Each test builds its cellar with Open or WineTable and drives the real table
 * manager, filters, sorts, window or editor as a user would. It then reads back either the rows of
 * the data source's default view or the cellar after closing and reopening its file. All tests in
 * the "app" collection share one OCApplication, and xUnit runs a collection's tests one at a time.
 * The helpers at the end find controls by type, text or resource key, walking the forms' control
 * trees.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MibeTo.Application;
using MibeTo.Application.Component;
using MibeTo.Controls;
using MibeTo.Framework.Core;
using Xunit;

namespace MibeTo.Tests
{
	/// <summary>
	/// The tables of wines and notes with their filters and sorts, the table window's export, the
	/// legends and the editor of the owners, over a real cellar opened by the program.
	/// </summary>
	[Collection("app")]
	public class TablesTests
	{
		/// <summary>
		/// The application shared by every test of the "app" collection; each test opens its own
		/// cellar on it.
		/// </summary>
		private readonly OCApplication m_app;

		public TablesTests(AppFixture fixture)
		{
			m_app = fixture.App;
			// Closing first gives each test no active cellar and none of the windows the previous
			// test left behind, whether it passed or not.
			m_app.Close();
		}

		#region Fixture

		/// <summary>
		/// Makes a new cellar file through AppFixture.NewCellar, opens it and returns the cellar
		/// that call made active.
		/// </summary>
		private Cellar Open(string name)
		{
			m_app.Open(AppFixture.NewCellar(name));
			return m_app.ActiveCellar;
		}

		/// <summary>
		/// The wine is saved at once, so any table built afterwards reads it from the cellar.
		/// </summary>
		private static Wine AddWine(Cellar cellar, string name, ushort year, float price)
		{
			Wine wine = (Wine)cellar.CreateItem(ObjectType.Wine);
			wine.Name = name;
			wine.Year = year;
			wine.BuyPrice = price;
			wine.Save();
			return wine;
		}

		/// <summary>
		/// The note reaches the wine through its note work queue; Apply commits the queued add
		/// without a wine window's Save.
		/// </summary>
		private static void AddNote(Cellar cellar, Wine wine, string name, DateTime date)
		{
			Note note = (Note)cellar.CreateItem(ObjectType.Note);
			note.Name = name;
			note.CreationTime = date;
			wine.NoteWorkqueue.Set(WorkqueueItemType.Add, note);
			wine.NoteWorkqueue.Apply();
		}

		/// <summary>
		/// The table of the cellar's wines, as the table command builds it
		/// </summary>
		private TableManager WineTable()
		{
			// The three wines split differently under each filter kind: two names contain
			// "Château", one year is above 2006, two prices are above 12.4. Their years are not in
			// order, which the sorting test needs.
			Cellar cellar = Open("tables");
			AddWine(cellar, "Château Margaux", 2005, 80f);
			AddWine(cellar, "Clos du Val", 1998, 12.5f);
			AddWine(cellar, "Château Latour", 2010, 9.9f);
			TableManager table = new TableManager(m_app);
			GridHelper.CreateDefaultTable(table, "Wines");
			return table;
		}

		/// <summary>
		/// The filter of the column's kind, as the grid's menu gets it, set as the filter page does
		/// </summary>
		private static IFilter Filter(TableManager table, string column, FilterType type, object value)
		{
			// The factory picks the filter class from the column; the tests show StringFilter for
			// Name, IntFilter for Year, FloatFilter for Price and DateFilter for Date.
			IFilter filter = FilterFactory.Instance.Get(table, table.DataSource.Columns[column]);
			filter.FilterType = type;
			filter.Value = value;
			return filter;
		}

		/// <summary>
		/// The values of a column in the order the table shows its rows
		/// </summary>
		private static string Shown(TableManager table, string column)
		{
			// The default view carries the row filter and sort the manager applies, so its order
			// is the order the table shows.
			DataView view = table.DataSource.DefaultView;
			string[] values = new string[view.Count];
			for (int i = 0; i < view.Count; i++)
				values[i] = view[i][column].ToString();
			// Joined with "|", e.g. "Château Margaux|Château Latour", so one assertion checks both
			// which rows remain and their order.
			return string.Join("|", values);
		}

		#endregion

		[Fact]
		public void EachFilterKindKeepsOnlyItsRowsAndRemovingItBringsThemBack()
		{
			TableManager table = WineTable();
			Assert.Equal(3, table.DataSource.DefaultView.Count);

			// The lowercase value still keeps both "Château" rows, so this match does not depend
			// on case.
			IFilter contains = Filter(table, "Name", FilterType.Contains, "château");
			Assert.IsType<MibeTo.Application.StringFilter>(contains);
			// Counts PropertyChanged from here on; adding one filter must raise it exactly once.
			int changes = 0;
			table.PropertyChanged += delegate { changes++; };
			table.Filters.Add(contains);
			Assert.Equal("Château Margaux|Château Latour", Shown(table, "Name"));
			Assert.Equal(1, changes);

			IFilter year = Filter(table, "Year", FilterType.GreaterThan, "2006");
			Assert.IsType<IntFilter>(year);
			table.Filters.Add(year);
			Assert.Equal("Château Latour", Shown(table, "Name"));

			table.Filters.Remove(contains);
			table.Filters.Remove(year);
			// The comma is swapped for the current culture's decimal separator so the value reads
			// as 12.4 in any culture; 80 and 12.5 pass, 9.9 does not.
			IFilter price = Filter(table, "Price", FilterType.GreaterThan, "12,4".Replace(",", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
			Assert.IsType<FloatFilter>(price);
			table.Filters.Add(price);
			Assert.Equal("Château Margaux|Clos du Val", Shown(table, "Name"));

			// After Clear the row filter is the empty string, not an always-true expression.
			table.Filters.Clear();
			Assert.Equal(3, table.DataSource.DefaultView.Count);
			Assert.Equal(string.Empty, table.DataSource.DefaultView.RowFilter);
		}

		[Fact]
		public void FiltersJoinByTheirExpressionAndAnInvalidOneIsLeftOut()
		{
			TableManager table = WineTable();
			IFilter latour = Filter(table, "Name", FilterType.EndWith, "latour");
			IFilter old = Filter(table, "Year", FilterType.LessThan, "2000");
			table.Filters.Add(latour);
			table.Filters.Add(old);
			// Both filters join with And by default: the only name ending in "latour" is from
			// 2010, not before 2000, so no row is left.
			Assert.Empty(table.DataSource.DefaultView);

			// Changing the expression on a filter already in the list re-applies it: 1998 passes
			// the year test and Latour the name test.
			old.Expression = ExpressionType.Or;
			Assert.Equal("Clos du Val|Château Latour", Shown(table, "Name"));

			// A year that is no number is not applied: the name filter alone remains
			old.Value = "old";
			Assert.False(old.IsValid);
			Assert.Equal("Château Latour", Shown(table, "Name"));
		}

		[Fact]
		public void SortingOrdersTheRowsBothWaysAndRemovingItRestoresTheirOrder()
		{
			TableManager table = WineTable();
			// The insertion order, kept to compare with the order after the sort is removed.
			string unsorted = Shown(table, "Year");

			Sorting sorting = new Sorting(table, table.DataSource.Columns["Year"]);
			table.Sorts.Add(sorting);
			Assert.Equal("1998|2005|2010", Shown(table, "Year"));
			Assert.True(table.Sorts.Contains("Year"));
			// A new Sorting starts ascending.
			Assert.Equal(SortingType.Asc, table.Sorts.GetSortingType("Year"));

			// Changing the direction of a sort already added re-sorts the view straight away.
			sorting.SortingType = SortingType.Desc;
			Assert.Equal("2010|2005|1998", Shown(table, "Year"));

			// A second sort on the same column replaces the first
			table.Sorts.Add(new Sorting(table, table.DataSource.Columns["Year"]));
			Assert.Equal(1, table.Sorts.Count);
			Assert.Equal("1998|2005|2010", Shown(table, "Year"));

			// Sorts are removed by column name.
			table.Sorts.Remove("Year");
			Assert.Equal(0, table.Sorts.Count);
			Assert.Equal(unsorted, Shown(table, "Year"));
		}

		[Fact]
		public void TheNotesTableIsNewestFirstAndADateFilterKeepsTheNotesBeforeTheDate()
		{
			Cellar cellar = Open("notes");
			Wine wine = AddWine(cellar, "Margaux", 2005, 80f);
			AddNote(cellar, wine, "Première", new DateTime(2019, 3, 1));
			AddNote(cellar, wine, "Deuxième", new DateTime(2021, 6, 15));
			AddNote(cellar, wine, "Troisième", new DateTime(2023, 1, 10));
			TableManager table = new TableManager(m_app);
			GridHelper.CreateDefaultNotesTable(table, "DefaultNotes");
			// The notes were added oldest first, and the default notes table lists them newest
			// first.
			Assert.Equal("Troisième|Deuxième|Première", Shown(table, "NoteName"));

			// A date filter takes a DateTime value; before 1 January 2022 keeps the 2019 and 2021
			// notes.
			IFilter before = Filter(table, "Date", FilterType.LessThan, new DateTime(2022, 1, 1));
			Assert.IsType<DateFilter>(before);
			table.Filters.Add(before);
			Assert.Equal("Deuxième|Première", Shown(table, "NoteName"));

			table.Filters.Remove(before);
			Assert.Equal(3, table.DataSource.DefaultView.Count);
		}

		[Fact]
		public void TheTableCommandsWindowExportsTheRowsItShowsToACsvFile()
		{
			TableManager table = WineTable();
			TableWindow window = new TableWindow(m_app, table);
			// A unique name in the temp folder, so no file from an earlier run can be read
			// instead.
			string path = Path.Combine(Path.GetTempPath(), "table-" + Guid.NewGuid().ToString("N") + ".csv");
			try
			{
				// The window is shown before filtering; the export writes only the rows the filter
				// leaves.
				window.Show();
				table.Filters.Add(Filter(table, "Name", FilterType.StartWith, "clos"));
				// The export's dialog is answered OK; exactly one dialog is expected.
				string[] shown = AppFixture.Answer(DialogResult.OK, delegate { window.ExportToExcel(path); });

				Assert.Single(shown);
				string[] lines = File.ReadAllLines(path, System.Text.Encoding.Default);
				// One header line plus the single row the "clos" filter keeps.
				Assert.Equal(2, lines.Length);
				// Cells are quoted and separated by semicolons; the first header is the localized
				// column name.
				Assert.StartsWith("\"" + m_app.GetResourceString("GRID_Name") + "\";", lines[0]);
				Assert.StartsWith("\"Clos du Val\";", lines[1]);
			}
			finally
			{
				window.Close();
				File.Delete(path);
			}
		}

		[Fact]
		public void ALegendColoursTheWinesItMatchesAndNotTheOthers()
		{
			Cellar cellar = Open("legends");
			Wine young = AddWine(cellar, "Jeune", 2015, 10f);
			Wine old = AddWine(cellar, "Vieux", 1990, 10f);
			// Year legend: more than 2000 gives blue. Name legend: containing "eux" gives green.
			YearLegend legend = new YearLegend(2000);
			legend.Operator = OperatorType.GreaterThan;
			legend.SetColor(Color.Blue);
			m_app.Legends.Legends.Add(legend);
			NameLegend name = new NameLegend("eux");
			name.Operator = OperatorType.Contains;
			name.SetColor(Color.Green);
			m_app.Legends.Legends.Add(name);

			// Jeune (2015) matches only the year legend and Vieux (1990) only the name one, so
			// each gets exactly one colour.
			Assert.Equal(Color.Blue, m_app.Legends.Legends.Match(young));
			Assert.Equal(Color.Green, m_app.Legends.Legends.Match(old));
			Assert.False(legend.Match(old));
			Assert.False(name.Match(young));
		}

		[Fact]
		public void AnOwnerEditedInTheListEditorIsSavedInTheCellarAndAnEmptyNameIsRefused()
		{
			Cellar cellar = Open("owners");
			Owner owner = (Owner)cellar.CreateItem(ObjectType.Owner);
			owner.Name = "Dupont";
			owner.Save();

			// The editor is given the application and the owner type before its edit control is
			// taken and shown.
			ContactEditControl editor = new ContactEditControl(m_app);
			editor.SetApplication(m_app);
			editor.SetObjectType(ObjectType.Owner);
			MessageEventArgs sent = null;
			// Keeps the last message the editor sends, so each click's outcome is read from it.
			editor.SendMessage += delegate(object sender, MessageEventArgs e) { sent = e; };
			ContactControlEditor control = (ContactControlEditor)editor.GetEditControl();
			using (Form form = new Form())
			{
				control.Visible = true;
				form.Controls.Add(control);
				// The form is shown so the control is created and visible; PerformClick does
				// nothing on a button that cannot be selected.
				form.Show();
				editor.SetSelectedItem(owner);
				Assert.Equal(owner.SystemUID, control.SelectedItem.SystemUID);

				// The name first, then the address fields in their order: address (2), postcode, city...
				OCTextBox[] fields = Fields(control);
				// By the field order above, index 4 is the city and 5 the phone.
				fields[4].Text = "Bordeaux";
				fields[5].Text = "05 56 00 00 00";
				Button(control, "BTN_SAVE").PerformClick();
				Assert.Equal(MessageEventType.Information, sent.MessageType);

				// A blank name is refused with a warning, and the owner keeps its saved name.
				fields[0].Text = " ";
				Button(control, "BTN_SAVE").PerformClick();
				Assert.Equal(MessageEventType.Warning, sent.MessageType);
				Assert.Equal(m_app.GetResourceString("LST_ERROR_NAME"), sent.Message);
			}

			// Reopening the file shows that the first save reached the cellar and the refused one
			// changed nothing.
			string path = cellar.FilePath;
			m_app.Close();
			m_app.Open(path);
			Owner back = (Owner)m_app.ActiveCellar.Get(ObjectType.Owner, owner.SystemUID);
			Assert.Equal("Dupont", back.Name);
			// Compared trimmed, since only the text is being checked.
			Assert.Equal("Bordeaux", back.City.Trim());
			Assert.Equal("05 56 00 00 00", back.Phone.Trim());
		}

		[Fact]
		public void ACategoryAddedRenamedAndDeletedInTheListWindowIsKeptInTheCellar()
		{
			Cellar cellar = Open("lists");
			// The list page edits categories of the active cellar.
			using (MibeTo.Application.Layer.AdministrationListPage page = new MibeTo.Application.Layer.AdministrationListPage(m_app))
			{
				page.Show();
				page.SetFocusObjectType(ObjectType.Category);
				BaseItemControlEditor editor = ShownEditor(page);
				Assert.NotNull(editor);

				editor.Text = "Grands crus";
				// The create button adds a category with the editor's text as its name.
				Button(editor, "ADM_RACK_CREATE").PerformClick();
				Assert.Equal("Grands crus", ((BaseItem)cellar.GetCollection((ushort)ObjectType.Category)[0]).Name);

				editor.Text = "Grands crus de Bordeaux";
				Button(editor, "BTN_SAVE").PerformClick();
				// The cellar is reopened to check that the rename was written to the file.
				string path = cellar.FilePath;
				m_app.Close();
				m_app.Open(path);
				Assert.Equal("Grands crus de Bordeaux", ((BaseItem)m_app.ActiveCellar.GetCollection((ushort)ObjectType.Category)[0]).Name);
			}

			// A new page is opened on the reopened cellar.
			using (MibeTo.Application.Layer.AdministrationListPage page = new MibeTo.Application.Layer.AdministrationListPage(m_app))
			{
				page.Show();
				page.SetFocusObjectType(ObjectType.Category);
				BaseItemControlEditor editor = ShownEditor(page);
				editor.Select(m_app.ActiveCellar.GetCollection((ushort)ObjectType.Category)[0]);
				// The delete asks for confirmation, which is answered Yes.
				AppFixture.Answer(DialogResult.Yes, delegate { Button(editor, "BTN_DELETE").PerformClick(); });
				Assert.Equal(0, m_app.ActiveCellar.GetCollection((ushort)ObjectType.Category).Count);
			}
		}

		[Fact]
		public void TheWineListTableAndNotesWindowsCloseWithTheirCellar()
		{
			Cellar cellar = Open("winelist");
			AddWine(cellar, "Margaux", 2005, 10f);
			// The wine list is shown, then the table and notes windows come from their commands.
			m_app.GetWindow(WindowType.WineList).Show();
			m_app.Commands["TableCommand"].Execute();
			m_app.Commands["ShowNotes"].Execute();
			Assert.Equal(1, m_app.Windows.GetWindows(WindowType.WineList).Count);
			Assert.Equal(1, m_app.Windows.GetWindows(WindowType.Table).Count);
			Assert.Equal(1, m_app.Windows.GetWindows(WindowType.Notes).Count);

			// Closing the cellar must close every window of the three kinds.
			m_app.Close();
			Assert.Equal(0, m_app.Windows.GetWindows(WindowType.WineList).Count);
			Assert.Equal(0, m_app.Windows.GetWindows(WindowType.Table).Count);
			Assert.Equal(0, m_app.Windows.GetWindows(WindowType.Notes).Count);
		}

		[Fact]
		public void AfterADeleteTheWineListShowsAllTheOtherWines()
		{
			Cellar cellar = Open("winelist");
			Wine margaux = AddWine(cellar, "Margaux", 2005, 10f);
			AddWine(cellar, "Latour", 2010, 10f);
			AddWine(cellar, "Clos du Val", 1998, 10f);
			IWineListWindow list = (IWineListWindow)m_app.GetWindow(WindowType.WineList);
			list.Show();

			// The list drops the deleted wine and keeps the two others.
			margaux.Delete();
			Assert.Equal(2, list.Wines.Count);
			// Inside a word '*' still stands for a space
			Assert.Equal(1, cellar.Find("clos*du").Count);
		}

		[Fact]
		public void ANewTrackerIsMadeForTheWineChosenInTheTrackersWindow()
		{
			Cellar cellar = Open("trackers");
			Wine latour = AddWine(cellar, "Latour", 2010, 10f);
			m_app.GetWindow(WindowType.Trackers).Show();
			Form page = null;
			// The last tracker list page among the open forms.
			foreach (Form form in System.Windows.Forms.Application.OpenForms)
				if (form is MibeTo.Application.Layer.TrackerListPage)
					page = form;
			LinkLabel link = Child<LinkLabel>(page, m_app.GetResourceString("WIN_CMD_NEW_TRACK"));

			// The wine chooser: the wine ticked, then Apply; the new tracker's dialog: Save
			Timer timer = new Timer();
			// The timer ticks on the UI thread while the link click blocks in a modal dialog's
			// loop, so it can answer the chooser and then the tracker dialog.
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form form in System.Windows.Forms.Application.OpenForms)
				{
					// Only a visible modal form is the dialog awaiting an answer.
					if (!form.Modal || !form.Visible)
						continue;
					CheckedListBox wines = Child<CheckedListBox>(form, null);
					if (wines != null)
						wines.SetItemChecked(0, true);
					// A form holding a checked list is the wine chooser and gets Apply; any other
					// is the tracker dialog and gets Save.
					Child<OCButton>(form, m_app.GetResourceString(wines != null ? "BTN_APPLY" : "BTN_SAVE")).PerformClick();
					break;
				}
			};
			timer.Start();
			try
			{
				// OnLinkClicked is protected, so it is called by reflection to raise LinkClicked
				// as a click would; it returns once the dialogs are closed.
				typeof(LinkLabel).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
					.Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
			}
			finally
			{
				// Stopped in finally, so a failed click leaves no timer answering dialogs in later
				// tests.
				timer.Stop();
				timer.Dispose();
			}

			Assert.Equal(1, cellar.GetCollection(ObjectType.Tracker).Count);
			// The tracker points to the wine ticked in the chooser, the only one in the cellar.
			Assert.Equal(latour.SystemUID, ((Tracker)cellar.GetCollection(ObjectType.Tracker)[0]).Wine.SystemUID);
		}

		/// <summary>
		/// The first control of the type under the control with the given text (any text when null)
		/// </summary>
		private static T Child<T>(Control control, string text) where T : Control
		{
			// Depth first: each control is tested before its own children, so the first match in
			// tree order is returned.
			foreach (Control c in control.Controls)
			{
				if (c is T && (text == null || c.Text == text))
					return (T)c;
				T found = Child<T>(c, text);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// The list editor the page shows for its chosen list; null when it has none
		/// </summary>
		private static BaseItemControlEditor ShownEditor(Control control)
		{
			// A hidden editor is skipped, and the search goes on to the next sibling.
			foreach (Control c in control.Controls)
			{
				BaseItemControlEditor editor = c as BaseItemControlEditor;
				if (editor == null)
					editor = ShownEditor(c);
				if (editor != null && editor.Visible)
					return editor;
			}
			return null;
		}

		private static OCTextBox[] Fields(Control control)
		{
			// Only direct children, in the order of the Controls collection; the indices used on
			// the owner fields rely on that order.
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			foreach (Control c in control.Controls)
				if (c is OCTextBox)
					list.Add(c);
			return (OCTextBox[])list.ToArray(typeof(OCTextBox));
		}

		private OCButton Button(Control control, string key)
		{
			// Buttons are matched by their localized caption; a missing one throws with the
			// resource key, which names the button in the failure.
			foreach (Control c in control.Controls)
				if (c is OCButton && c.Text == m_app.GetResourceString(key))
					return (OCButton)c;
			throw new InvalidOperationException(key);
		}
	}
}
