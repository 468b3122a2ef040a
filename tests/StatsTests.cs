/*
 * Builds a small cellar of known wines, opens it in the shared program and checks the live
 * statistics charts against counts worked out by hand. OpenKnownCellar writes the data, then
 * closes and reopens the file. ShowStats shows a window, presses the statistics hot key and waits
 * on the message loop with Until, because the charts appear later. The last tests draw charts with
 * ChartRenderer into bitmaps and measure them by counting pixels of the exact colours, and check
 * ChartList's change events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MibeTo.Application;
using MibeTo.Application.Charting;
using MibeTo.Application.Layer;
using MibeTo.Framework.Core;
using Xunit;

namespace MibeTo.Tests
{
	/// <summary>
	/// The statistics pane of the started program over a cellar of known wines: the charts of the
	/// wine list, a rack and a wine, the chart's detail, the choice of statistics and the charts
	/// following the cellar; then the chart renderer and the chart list.
	/// </summary>
	[Collection("app")]
	public class StatsTests : IDisposable
	{
		/// <summary>
		/// Exact ARGB values that Count and BarHeights match pixel by pixel in the drawn bitmaps.
		/// </summary>
		private static readonly Color Green = Color.FromArgb(255, 10, 200, 30);
		private static readonly Color Blue = Color.FromArgb(255, 20, 40, 220);

		private readonly OCApplication m_app;

		public StatsTests(AppFixture fixture)
		{
			m_app = fixture.App;
			// The fixture's program is shared across the collection, so any cellar left open by
			// another test is closed first.
			m_app.Close();
		}

		/// <summary>
		/// The windows a test opened close before their cellar (the wine list does not close with it)
		/// </summary>
		public void Dispose()
		{
			foreach (WindowType type in new[] { WindowType.WineList, WindowType.Wine, WindowType.Rack })
			{
				m_app.Windows.GetWindows(type).CloseAll();
			}
			m_app.Close();
		}

		#region Fixture

		private static Wine NewWine(Cellar cellar, string name, ColorType color, ushort manualBottles)
		{
			Wine wine = (Wine)cellar.CreateItem(ObjectType.Wine);
			wine.Name = name;
			wine.WineColor = color;
			// A bottle count of 0 means the bottles are counted from rack slots instead of being
			// entered by hand.
			if (manualBottles > 0)
			{
				wine.ManualManagement = true;
				wine.Bottles = manualBottles;
			}
			wine.Save();
			return wine;
		}

		private static void Put(Wine wine, Rack rack, byte column, byte row)
		{
			// The add is only queued by Set and takes effect on Apply.
			wine.RackItemWorkqueue.Set(WorkqueueItemType.Add, rack.Get(column, row));
			wine.RackItemWorkqueue.Apply();
		}

		/// <summary>
		/// Opens in the program Margaux (red, 6 bottles counted by hand, bought 6 for 12.5 and 2
		/// drunk, noted 3 and 5), Tavel (rosy, 2 by hand), Chablis (white, 3 slots) and Cahors
		/// (red, 1 slot) in a rack of 2 rows by 3 columns: 12 bottles, 7 red, 3 white, 2 rosy; the
		/// rack holds 4 of its 6 slots.
		/// </summary>
		private Rack OpenKnownCellar()
		{
			string path = AppFixture.NewCellar("stats");
			m_app.Open(path);
			Cellar cellar = m_app.ActiveCellar;
			Wine margaux = NewWine(cellar, "Margaux", ColorType.Red, 6);
			NewWine(cellar, "Tavel", ColorType.Rosy, 2);
			Wine chablis = NewWine(cellar, "Chablis", ColorType.White, 0);
			Wine cahors = NewWine(cellar, "Cahors", ColorType.Red, 0);

			PurchaseSales purchase = (PurchaseSales)cellar.CreateItem(ObjectType.PurchaseSales);
			// 6 bottles at 12.5 make the 75 checked in the monthly purchases chart.
			purchase.Price = 12.5f;
			purchase.PurchaseBottles = 6;
			margaux.PurchaseWorkqueue.Set(WorkqueueItemType.Add, purchase);
			PurchaseSales consumption = (PurchaseSales)cellar.CreateItem(ObjectType.PurchaseSales);
			consumption.ConsumeBottles = 2;
			margaux.PurchaseWorkqueue.Set(WorkqueueItemType.Add, consumption);
			margaux.PurchaseWorkqueue.Apply();
			// Each note gives 3 or 5 to all three scores, so the average note is 4.
			foreach (byte score in new byte[] { 3, 5 })
			{
				Note note = (Note)cellar.CreateItem(ObjectType.Note);
				note.GustatoryNote = score;
				note.OlfactiveNote = score;
				note.VisualNote = score;
				margaux.NoteWorkqueue.Set(WorkqueueItemType.Add, note);
			}
			margaux.NoteWorkqueue.Apply();

			RackBuilder builder = new RackBuilder(cellar);
			builder.SetRackName("Cave A");
			builder.SetRowsSize(2);
			builder.SetColumnsSize(3);
			// Every one of the 2 × 3 slots is created before saving. Note that CreateRackItem
			// takes row first, while rack.Get takes column first.
			for (byte row = 0; row < 2; row++)
				for (byte column = 0; column < 3; column++)
					builder.CreateRackItem(row, column);
			Assert.True(builder.Save());
			builder.Close();
			// Chablis fills row 0 (columns 0 to 2) and Cahors takes column 0 of row 1, so 4 of the
			// 6 slots are used.
			Put(chablis, builder.Rack, 0, 0);
			Put(chablis, builder.Rack, 1, 0);
			Put(chablis, builder.Rack, 2, 0);
			Put(cahors, builder.Rack, 0, 1);

			m_app.Close();
			// The rack returned is the one loaded from the reopened file.
			m_app.Open(path);
			return (Rack)m_app.ActiveCellar.GetCollection(ObjectType.Rack)[0];
		}

		private Wine Find(string name)
		{
			ObjectCollection wines = m_app.ActiveCellar.GetCollection(ObjectType.Wine);
			for (int i = 0; i < wines.Count; i++)
			{
				if (((Wine)wines[i]).Name == name) return (Wine)wines[i];
			}
			throw new ArgumentException(name);
		}

		/// <summary>
		/// Runs the message loop until the condition holds (the charts are computed on a timer)
		/// </summary>
		private static void Until(Func<bool> done)
		{
			// Gives up after 10 seconds without failing. The callers' own assertions then report
			// what did not appear.
			DateTime deadline = DateTime.Now.AddSeconds(10);
			while (!done() && DateTime.Now < deadline)
			{
				System.Windows.Forms.Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
		}

		/// <summary>
		/// Shows the window as its menu does, and the statistics as Ctrl+D does; returns the charts
		/// once the named one is there
		/// </summary>
		private ChartList ShowStats(IWindow window, string chartKey, string suffix = "")
		{
			window.Show();
			// The hot key is only pressed once the window is active, since the statistics follow
			// the active window.
			Until(() => m_app.ActiveWindow == window);
			m_app.HotKeys.ProcessMessage(new HotKeyMessage(false, true, false, Keys.D));
			ChartList charts = ((ILiveStatsWindow)m_app.GetWindow(WindowType.LiveStats)).Charts;
			Until(() => Chart(charts, chartKey, suffix) != null);
			return charts;
		}

		private Chart Chart(ChartList charts, string key, string suffix = "")
		{
			// Charts are named by their translated text, plus a suffix such as " Month" for the
			// monthly ones. A chart that is not there gives null.
			string name = m_app.GetResourceString(key) + suffix;
			for (int i = 0; i < charts.Count; i++)
			{
				if (charts[i].Name == name) return charts[i];
			}
			return null;
		}

		private static float Total(ChartItemCollection row)
		{
			float total = 0;
			for (int i = 0; i < row.Count; i++) total += row[i].Value;
			return total;
		}

		private static float Total(Chart chart)
		{
			float total = 0;
			// Sums every row, so a pie with one row per colour totals all its slices.
			for (int i = 0; i < chart.Data.Count; i++) total += Total(chart.Data[i]);
			return total;
		}

		private float Slice(Chart chart, string key)
		{
			for (int i = 0; i < chart.Data.Count; i++)
			{
				// Rows are named by translated text, and a row that is absent counts as 0.
				if (chart.Data[i].Name == m_app.GetResourceString(key)) return Total(chart.Data[i]);
			}
			return 0;
		}

		private void Enable(params string[] systemIds)
		{
			foreach (string id in systemIds) m_app.SmartItemManager.SmartItems[id].Enabled = true;
		}

		private static Chart NewChart(ChartType type, params float[] values)
		{
			// One green row named "Achats" with headers M0, M1 and so on, one per value. For
			// example, 10, 40, 20 gives M0 to M2.
			Chart chart = new Chart("Achats", type);
			ChartItemCollection row = new ChartItemCollection("Achats", Green);
			for (int i = 0; i < values.Length; i++)
			{
				chart.Headers.Add("M" + i);
				row.Add(values[i]);
			}
			chart.Data.Add(row);
			return chart;
		}

		private static Bitmap Draw(Chart chart)
		{
			Bitmap bitmap = new Bitmap(300, 220);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				// The rectangle stops one pixel short of the 300 × 220 bitmap on each axis.
				new ChartRenderer().Draw(g, new Rectangle(0, 0, 299, 219), chart);
			}
			return bitmap;
		}

		private static int Count(Bitmap bitmap, Color color)
		{
			int count = 0;
			for (int x = 0; x < bitmap.Width; x++)
				for (int y = 0; y < bitmap.Height; y++)
					if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb()) count++;
			return count;
		}

		/// <summary>
		/// Heights of the bars from left to right: runs of columns of the colour that stand on
		/// the lowest line of that colour (the legend's box stands higher).
		/// </summary>
		private static List<int> BarHeights(Bitmap bitmap, Color color)
		{
			int[] tops = new int[bitmap.Width];
			int[] bottoms = new int[bitmap.Width];
			int floor = -1;
			// For each column of pixels, records the topmost and lowest pixel of the colour. The
			// floor is the lowest such pixel in the whole picture.
			for (int x = 0; x < bitmap.Width; x++)
			{
				tops[x] = -1;
				for (int y = 0; y < bitmap.Height; y++)
				{
					if (bitmap.GetPixel(x, y).ToArgb() != color.ToArgb()) continue;
					if (tops[x] < 0) tops[x] = y;
					bottoms[x] = y;
				}
				if (tops[x] >= 0) floor = Math.Max(floor, bottoms[x]);
			}

			List<int> heights = new List<int>();
			for (int x = 0; x < bitmap.Width; x++)
			{
				// A pixel column belongs to a bar when its colour reaches the floor, and a bar is
				// counted at its first column. For example, top 100 and floor 199 give a height of
				// 100.
				bool bar = tops[x] >= 0 && bottoms[x] == floor;
				bool start = x == 0 || !(tops[x - 1] >= 0 && bottoms[x - 1] == floor);
				if (bar && start) heights.Add(floor - tops[x] + 1);
			}
			return heights;
		}

		#endregion

		[Fact]
		public void TheWineListsStatisticsCountItsBottlesAndWinesByColour()
		{
			OpenKnownCellar();
			Enable("SI_LIST_COLOR_B", "SI_LIST_COLOR_W");
			m_app.Commands["OpenWinesEx"].Execute();
			ChartList charts = ShowStats(m_app.Windows.GetWindows(WindowType.WineList)[0], "CHART_RACK_WINES");

			Chart byColour = Chart(charts, "CHART_RACK_BOTTLES");
			// 12 = 6 Margaux + 2 Tavel + 3 Chablis + 1 Cahors. Red is 6 + 1 = 7, white is 3 and
			// rosy is 2.
			Assert.Equal(12f, Total(byColour));
			Assert.Equal(ChartType.Pie, byColour.ChartType);
			Assert.Equal(7f, Slice(byColour, "WINE_COLOR_RED"));
			Assert.Equal(3f, Slice(byColour, "WINE_COLOR_WHITE"));
			Assert.Equal(2f, Slice(byColour, "WINE_COLOR_ROSY"));
			Chart winesByColour = Chart(charts, "CHART_RACK_WINES");
			// Four wines, two of them red: Margaux and Cahors.
			Assert.Equal(4f, Total(winesByColour));
			Assert.Equal(2f, Slice(winesByColour, "WINE_COLOR_RED"));
		}

		[Fact]
		public void TheRacksStatisticsCountItsSlotsAndLeaveOutThoseTheUserTurnsOff()
		{
			Rack rack = OpenKnownCellar();
			Enable("SI_RACK_SPACE", "SI_RACK_COLOR_B", "SI_RACK_COLOR_W");
			ChartList charts = ShowStats(m_app.GetWindow(WindowType.Rack, rack), "CHART_RACK_SPACEUSED");

			Chart byColour = Chart(charts, "CHART_RACK_BOTTLES");
			// Only the slotted bottles count in the rack: 3 Chablis and 1 Cahors. The hand-counted
			// wines are left out.
			Assert.Equal(4f, Total(byColour));
			Assert.Equal(1f, Slice(byColour, "WINE_COLOR_RED"));
			Assert.Equal(3f, Slice(byColour, "WINE_COLOR_WHITE"));
			Assert.Equal(2f, Total(Chart(charts, "CHART_RACK_WINES")));
			Chart space = Chart(charts, "CHART_RACK_SPACEUSED");
			Assert.Equal(rack.GetSpaceUsed(), Slice(space, "CHART_RACK_SPACEUSED1"));
			// The space chart's slices add up to 100, to 3 decimal places.
			Assert.Equal(100f, Total(space), 3);

			// The chooser names each statistic once; unticking one and applying takes its chart away.
			try
			{
				using (PersonalizeLiveStat chooser = new PersonalizeLiveStat(m_app))
				{
					chooser.Show();
					CheckedListBox list = chooser.Controls.OfType<CheckedListBox>().Single();
					List<string> names = list.Items.Cast<SmartItem>().Select(item => item.Name).ToList();
					Assert.Equal(names.Count, names.Distinct().Count());
					// The chooser lists SmartItem objects, so the unticked box is found by the
					// statistic's display name.
					list.SetItemChecked(names.IndexOf(m_app.SmartItemManager.SmartItems["SI_RACK_SPACE"].Name), false);
					((IButtonControl)chooser.AcceptButton).PerformClick();
				}
				Assert.Null(Chart(charts, "CHART_RACK_SPACEUSED"));
				// Only the bottles and wines charts are left.
				Assert.Equal(2, charts.Count);
			}
			finally
			{
				// Turns the statistic back on and saves it, so the next tests start with it
				// enabled.
				Enable("SI_RACK_SPACE");
				m_app.SmartItemManager.Save();
			}
		}

		[Fact]
		public void TheWinesStatisticsGiveItsPurchasesBottlesInAndOutAndAverageNoteByMonth()
		{
			OpenKnownCellar();
			Enable("SI_LIST_PA_D", "SI_LIST_IO_D", "SI_LIST_NOTES_D");
			string month = " " + m_app.GetResourceString("Month");
			ChartList charts = ShowStats(m_app.GetWindow(WindowType.Wine, Find("Margaux")), "CHART_LIST_NOTE", month);

			// Twelve months, this one last.
			Chart amounts = Chart(charts, "CHART_WINE_PSSUMMARY", month);
			Assert.Equal(12, amounts.Headers.Count);
			// One purchase of 6 × 12.5 = 75, all of it in the last of the twelve months (index
			// 11), which is this month.
			Assert.Equal(75f, Total(amounts));
			Assert.Equal(75f, amounts.Data[0][11].Value);
			Chart io = Chart(charts, "CHART_WINE_IO", month);
			// Row 0 holds the bottles in (6 bought) and row 1 the bottles out (2 drunk).
			Assert.Equal(6f, Total(io.Data[0]));
			Assert.Equal(2f, Total(io.Data[1]));
			Chart notes = Chart(charts, "CHART_LIST_NOTE", month);
			Assert.Equal(ChartType.Line, notes.ChartType);
			// The last month's point is the average of the notes 3 and 5.
			Assert.Equal(4f, notes.Data[0][notes.Data[0].Count - 1].Value);
		}

		[Fact]
		public void AChartsDetailOpensFromThePaneAndSavesAsAPicture()
		{
			Rack rack = OpenKnownCellar();
			Enable("SI_RACK_COLOR_B");
			Chart chart = Chart(ShowStats(m_app.GetWindow(WindowType.Rack, rack), "CHART_RACK_BOTTLES"), "CHART_RACK_BOTTLES");
			string file = Path.Combine(Path.GetTempPath(), "stats-" + Guid.NewGuid().ToString("N") + ".png");

			// What a click on the chart asks for
			StatWindow detail = (StatWindow)m_app.GetWindow(WindowType.ChartDetail, new object[] { chart, chart.Name });
			detail.Show();
			try
			{
				Assert.Same(chart, detail.Chart);
				Assert.Equal(chart.Name, detail.Caption);
				Assert.True(detail.SaveAs(file));
				using (Bitmap picture = new Bitmap(file))
				{
					// Finding the white-wine colour in the saved file shows that the white slice
					// was drawn into the picture.
					Assert.True(Count(picture, Utility.TranslateColorType(ColorType.White)) > 100);
				}
				// A folder that does not exist: the user is told, nothing is written
				bool saved = true;
				// Answer returns the messages shown. Exactly one message is expected, and SaveAs
				// returns false.
				Assert.Single(AppFixture.Answer(DialogResult.OK, delegate { saved = detail.SaveAs(Path.Combine(file + ".none", "chart.png")); }));
				Assert.False(saved);
			}
			finally
			{
				detail.Close();
				File.Delete(file);
			}
		}

		[Fact]
		public void TheStatisticsFollowAChangeInTheCellarAndEmptyWhenItCloses()
		{
			Rack rack = OpenKnownCellar();
			Enable("SI_RACK_COLOR_B");
			ChartList charts = ShowStats(m_app.GetWindow(WindowType.Rack, rack), "CHART_RACK_BOTTLES");
			Assert.Equal(4f, Total(Chart(charts, "CHART_RACK_BOTTLES")));

			// One more bottle in the rack: the charts follow once the cellar is quiet.
			Put(Find("Cahors"), rack, 1, 1);
			// Both conditions are waited on because the chart may be missing for a moment while
			// the list is rebuilt after the change.
			Until(() => Chart(charts, "CHART_RACK_BOTTLES") != null && Total(Chart(charts, "CHART_RACK_BOTTLES")) == 5f);
			Assert.Equal(5f, Total(Chart(charts, "CHART_RACK_BOTTLES")));

			m_app.Close();
			// Closing the cellar empties the same ChartList object the pane uses.
			Assert.Equal(0, charts.Count);
		}

		[Fact]
		public void ChartRendererDrawsEachTypeAndTheTallestBarIsTheLargestValue()
		{
			foreach (ChartType type in Enum.GetValues(typeof(ChartType)))
			{
				using (Bitmap bitmap = Draw(NewChart(type, 10, 40, 20)))
				{
					// Every chart type must put more than 100 green pixels on the bitmap.
					Assert.True(Count(bitmap, Green) > 100, type.ToString());
				}
			}

			using (Bitmap bitmap = Draw(NewChart(ChartType.Bar, 10, 40, 20)))
			{
				List<int> heights = BarHeights(bitmap, Green);
				Assert.Equal(3, heights.Count);
				Assert.Equal(1, heights.IndexOf(heights.Max()));
				// The value 40 is 4 × 10, so the middle bar is four times the first, give or take
				// 4 pixels. The value 20 gives twice the first, give or take 2.
				Assert.InRange(heights[1], heights[0] * 4 - 4, heights[0] * 4 + 4);
				Assert.InRange(heights[2], heights[0] * 2 - 2, heights[0] * 2 + 2);
			}

			// A slice's share of the pie follows its share of the values.
			Chart pie = NewChart(ChartType.Pie, 30);
			ChartItemCollection other = new ChartItemCollection("Consos", Blue);
			other.Add(10);
			pie.Data.Add(other);
			using (Bitmap bitmap = Draw(pie))
			{
				double ratio = (double)Count(bitmap, Green) / Count(bitmap, Blue);
				// Values 30 and 10 make a 3 to 1 pixel ratio, allowed from 2.6 to 3.4.
				Assert.InRange(ratio, 2.6, 3.4);
			}
		}

		[Fact]
		public void ChartListRaisesAddRemoveAndReset()
		{
			ChartList list = new ChartList();
			List<string> events = new List<string>();
			list.Changed += (sender, e) => events.Add(e.Action + " " + e.NewIndex);
			Chart first = new Chart("A", ChartType.Bar);
			Chart second = new Chart("B", ChartType.Pie);

			list.Add(first);
			list.Add(second);
			list.Remove(first);
			// Removing an item that is not in the list raises no event, so only one "Remove 0" is
			// recorded.
			list.Remove(first);
			Assert.Same(second, list[0]);
			list.Clear();

			// Clear reports Reset with a NewIndex of -1.
			Assert.Equal(new[] { "Add 0", "Add 1", "Remove 0", "Reset -1" }, events.ToArray());
			Assert.Equal(0, list.Count);
			Assert.Throws<ArgumentNullException>(() => list.Add(null));
			Assert.Throws<ArgumentOutOfRangeException>(() => list[0]);
		}
	}
}
