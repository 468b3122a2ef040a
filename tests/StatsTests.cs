using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using MibeTo.Application;
using MibeTo.Application.Charting;
using MibeTo.Framework.Core;
using Xunit;

namespace MibeTo.Tests
{
	/// <summary>
	/// The statistics over a cellar of known wines, the chart renderer, the chart list, the
	/// chart's detail and the root kits that keep the statistics live.
	/// </summary>
	public class StatsTests : IDisposable
	{
		private static readonly Color Green = Color.FromArgb(255, 10, 200, 30);
		private static readonly Color Blue = Color.FromArgb(255, 20, 40, 220);

		private readonly string m_path = Path.Combine(Path.GetTempPath(), "stats-" + Guid.NewGuid().ToString("N") + ".oc");
		private readonly MibeTo.Framework.Core.Application m_cellars = new MibeTo.Framework.Core.Application();

		public void Dispose()
		{
			m_cellars.Close();
			foreach (string f in Directory.GetFiles(Path.GetTempPath(), Path.GetFileNameWithoutExtension(m_path) + "*"))
			{
				File.Delete(f);
			}
		}

		#region Fixture

		/// <summary>
		/// Answers an interface's calls from a table (a value, or a function of the arguments) and
		/// keeps the handlers of its events so a test can raise them; other calls return the
		/// default of their type.
		/// </summary>
		private sealed class Fake : RealProxy
		{
			private readonly Hashtable m_answers = new Hashtable();
			private readonly Hashtable m_events = new Hashtable();

			public Fake(Type type) : base(type)
			{
			}

			public object this[string member]
			{
				set { m_answers[member] = value; }
			}

			public void Raise(string name, EventArgs e)
			{
				Delegate handlers = (Delegate)m_events[name];
				if (handlers != null)
				{
					handlers.DynamicInvoke(GetTransparentProxy(), e);
				}
			}

			public override IMessage Invoke(IMessage msg)
			{
				IMethodCallMessage call = (IMethodCallMessage)msg;
				string name = call.MethodName;
				object result = null;
				if (name.StartsWith("add_"))
				{
					m_events[name.Substring(4)] = Delegate.Combine((Delegate)m_events[name.Substring(4)], (Delegate)call.InArgs[0]);
				}
				else if (name.StartsWith("remove_"))
				{
					m_events[name.Substring(7)] = Delegate.Remove((Delegate)m_events[name.Substring(7)], (Delegate)call.InArgs[0]);
				}
				else
				{
					result = m_answers[name];
					Func<object[], object> answer = result as Func<object[], object>;
					if (answer != null)
					{
						result = answer(call.InArgs);
					}
					Type type = ((MethodInfo)call.MethodBase).ReturnType;
					if (result == null && type.IsValueType && type != typeof(void))
					{
						result = Activator.CreateInstance(type);
					}
				}
				return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
			}
		}

		/// <summary>
		/// The program as the statistics see it: the open cellar, the resource keys as texts and
		/// the smart items' defaults (no saved file in a folder that does not exist).
		/// </summary>
		private IApplication NewApplication(out Fake fake)
		{
			fake = new Fake(typeof(IApplication));
			IApplication app = (IApplication)fake.GetTransparentProxy();
			fake["GetResourceString"] = new Func<object[], object>(args => args[0]);
			fake["get_ActiveCellar"] = new Func<object[], object>(args => m_cellars.ActiveCellar);
			fake["get_Path"] = m_path + ".none" + Path.DirectorySeparatorChar;
			fake["get_SmartItemManager"] = new SmartItemManager(app);
			return app;
		}

		private static T NewWindow<T>(WindowType type, string property, object value)
		{
			Fake fake = new Fake(typeof(T));
			fake["get_Type"] = type;
			fake["get_" + property] = value;
			return (T)fake.GetTransparentProxy();
		}

		private static Wine NewWine(Cellar cellar, string name, ColorType color, ushort manualBottles)
		{
			Wine wine = (Wine)cellar.CreateItem(ObjectType.Wine);
			wine.Name = name;
			wine.WineColor = color;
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
			wine.RackItemWorkqueue.Set(WorkqueueItemType.Add, rack.Get(column, row));
			wine.RackItemWorkqueue.Apply();
		}

		/// <summary>
		/// Margaux (red, 6 bottles counted by hand), Tavel (rosy, 2 by hand), Chablis (white, 3
		/// slots) and Cahors (red, 1 slot) in a rack of 2 rows by 3 columns: 12 bottles, 7 red, 3
		/// white and 2 rosy; the rack holds 4 of its 6 slots.
		/// </summary>
		private Rack CreateKnownCellar()
		{
			m_cellars.Create(m_path, null, "Cave", "Sous la maison");
			m_cellars.Open(m_path);
			Cellar cellar = m_cellars.ActiveCellar;
			NewWine(cellar, "Margaux", ColorType.Red, 6);
			NewWine(cellar, "Tavel", ColorType.Rosy, 2);
			Wine chablis = NewWine(cellar, "Chablis", ColorType.White, 0);
			Wine cahors = NewWine(cellar, "Cahors", ColorType.Red, 0);

			RackBuilder builder = new RackBuilder(cellar);
			builder.SetRackName("Cave A");
			builder.SetRowsSize(2);
			builder.SetColumnsSize(3);
			for (byte row = 0; row < 2; row++)
				for (byte column = 0; column < 3; column++)
					builder.CreateRackItem(row, column);
			Assert.True(builder.Save());
			builder.Close();
			Put(chablis, builder.Rack, 0, 0);
			Put(chablis, builder.Rack, 1, 0);
			Put(chablis, builder.Rack, 2, 0);
			Put(cahors, builder.Rack, 0, 1);

			m_cellars.Close();
			m_cellars.Open(m_path);
			return (Rack)m_cellars.ActiveCellar.GetCollection(ObjectType.Rack)[0];
		}

		private static Wine Find(Cellar cellar, string name)
		{
			ObjectCollection wines = cellar.GetCollection(ObjectType.Wine);
			for (int i = 0; i < wines.Count; i++)
			{
				if (((Wine)wines[i]).Name == name) return (Wine)wines[i];
			}
			throw new ArgumentException(name);
		}

		private static Chart Find(ChartList charts, string name)
		{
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
			for (int i = 0; i < chart.Data.Count; i++) total += Total(chart.Data[i]);
			return total;
		}

		private static float Slice(Chart chart, string name)
		{
			for (int i = 0; i < chart.Data.Count; i++)
			{
				if (chart.Data[i].Name == name) return Total(chart.Data[i]);
			}
			return 0;
		}

		private static Chart NewChart(ChartType type, params float[] values)
		{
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
				bool bar = tops[x] >= 0 && bottoms[x] == floor;
				bool start = x == 0 || !(tops[x - 1] >= 0 && bottoms[x - 1] == floor);
				if (bar && start) heights.Add(floor - tops[x] + 1);
			}
			return heights;
		}

		#endregion

		[Fact]
		public void CellarStatCountsTheListBottlesAndWinesByColour()
		{
			CreateKnownCellar();
			Fake fake;
			IApplication app = NewApplication(out fake);
			BindingList list = new BindingList();
			ObjectCollection wines = m_cellars.ActiveCellar.GetCollection(ObjectType.Wine);
			int bottles = 0;
			for (int i = 0; i < wines.Count; i++)
			{
				list.Add((Wine)wines[i]);
				bottles += ((Wine)wines[i]).BottlesCount;
			}
			ChartList charts = new ChartList();

			new CellarStat(app).Process(NewWindow<IWineListWindow>(WindowType.WineList, "Wines", list), charts);

			Chart byColour = Find(charts, "CHART_RACK_BOTTLES");
			Assert.Equal(12, bottles);
			Assert.Equal(bottles, Total(byColour));
			Assert.Equal(ChartType.Pie, byColour.ChartType);
			Assert.Equal(7f, Slice(byColour, "WINE_COLOR_RED"));
			Assert.Equal(3f, Slice(byColour, "WINE_COLOR_WHITE"));
			Assert.Equal(2f, Slice(byColour, "WINE_COLOR_ROSY"));
			Chart winesByColour = Find(charts, "CHART_RACK_WINES");
			Assert.Equal(4f, Total(winesByColour));
			Assert.Equal(2f, Slice(winesByColour, "WINE_COLOR_RED"));
		}

		[Fact]
		public void RackStatCountsTheRackSlotsAndLeavesOutTheStatisticsTurnedOff()
		{
			Rack rack = CreateKnownCellar();
			Fake fake;
			IApplication app = NewApplication(out fake);
			IRackWindow window = NewWindow<IRackWindow>(WindowType.Rack, "Rack", rack);
			ChartList charts = new ChartList();

			new RackStat(app).Process(window, charts);

			Chart byColour = Find(charts, "CHART_RACK_BOTTLES");
			Assert.Equal(4f, Total(byColour));
			Assert.Equal(1f, Slice(byColour, "WINE_COLOR_RED"));
			Assert.Equal(3f, Slice(byColour, "WINE_COLOR_WHITE"));
			Assert.Equal(2f, Total(Find(charts, "CHART_RACK_WINES")));
			Chart space = Find(charts, "CHART_RACK_SPACEUSED");
			Assert.Equal(rack.GetSpaceUsed(), Slice(space, "CHART_RACK_SPACEUSED1"));
			Assert.Equal(100f, Total(space), 3);

			app.SmartItemManager.SmartItems["SI_RACK_SPACE"].Enabled = false;
			charts = new ChartList();
			new RackStat(app).Process(window, charts);
			Assert.Null(Find(charts, "CHART_RACK_SPACEUSED"));
			Assert.Equal(2, charts.Count);
		}

		[Fact]
		public void WineStatGivesTheWinePurchasesBottlesInAndOutAndAverageNoteByMonth()
		{
			CreateKnownCellar();
			Cellar cellar = m_cellars.ActiveCellar;
			Wine margaux = Find(cellar, "Margaux");
			PurchaseSales purchase = (PurchaseSales)cellar.CreateItem(ObjectType.PurchaseSales);
			purchase.Price = 12.5f;
			purchase.PurchaseBottles = 6;
			margaux.PurchaseWorkqueue.Set(WorkqueueItemType.Add, purchase);
			PurchaseSales consumption = (PurchaseSales)cellar.CreateItem(ObjectType.PurchaseSales);
			consumption.ConsumeBottles = 2;
			margaux.PurchaseWorkqueue.Set(WorkqueueItemType.Add, consumption);
			margaux.PurchaseWorkqueue.Apply();
			foreach (byte score in new byte[] { 3, 5 })
			{
				Note note = (Note)cellar.CreateItem(ObjectType.Note);
				note.GustatoryNote = score;
				note.OlfactiveNote = score;
				note.VisualNote = score;
				margaux.NoteWorkqueue.Set(WorkqueueItemType.Add, note);
			}
			margaux.NoteWorkqueue.Apply();
			m_cellars.Close();
			m_cellars.Open(m_path);
			margaux = Find(m_cellars.ActiveCellar, "Margaux");

			Fake fake;
			IApplication app = NewApplication(out fake);
			app.SmartItemManager.SmartItems["SI_LIST_PA_M"].Enabled = true;
			ChartList charts = new ChartList();
			new WineStat(app).Process(NewWindow<IWineWindow>(WindowType.Wine, "Wine", margaux), charts);

			// Twelve months, this one last.
			Chart amounts = Find(charts, "CHART_WINE_PSSUMMARY Month");
			Assert.Equal(12, amounts.Headers.Count);
			Assert.Equal(75f, Total(amounts));
			Assert.Equal(75f, amounts.Data[0][11].Value);
			Chart io = Find(charts, "CHART_WINE_IO Month");
			Assert.Equal(6f, Total(io.Data[0]));
			Assert.Equal(2f, Total(io.Data[1]));
			Chart notes = Find(charts, "CHART_LIST_NOTE Month");
			Assert.Equal(ChartType.Line, notes.ChartType);
			Assert.Equal(4f, notes.Data[0][notes.Data[0].Count - 1].Value);

			// Another window is not a wine's.
			charts = new ChartList();
			new WineStat(app).Process(NewWindow<IRackWindow>(WindowType.Rack, "Rack", null), charts);
			Assert.Equal(0, charts.Count);
		}

		[Fact]
		public void ChartRendererDrawsEachTypeAndTheTallestBarIsTheLargestValue()
		{
			foreach (ChartType type in Enum.GetValues(typeof(ChartType)))
			{
				using (Bitmap bitmap = Draw(NewChart(type, 10, 40, 20)))
				{
					Assert.True(Count(bitmap, Green) > 100, type.ToString());
				}
			}

			using (Bitmap bitmap = Draw(NewChart(ChartType.Bar, 10, 40, 20)))
			{
				List<int> heights = BarHeights(bitmap, Green);
				Assert.Equal(3, heights.Count);
				Assert.Equal(1, heights.IndexOf(Math.Max(heights[0], Math.Max(heights[1], heights[2]))));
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
			list.Remove(first);
			Assert.Same(second, list[0]);
			list.Clear();

			Assert.Equal(new[] { "Add 0", "Add 1", "Remove 0", "Reset -1" }, events.ToArray());
			Assert.Equal(0, list.Count);
			Assert.Throws<ArgumentNullException>(() => list.Add(null));
			Assert.Throws<ArgumentOutOfRangeException>(() => list[0]);
		}

		[Fact]
		public void ChartDetailSavesItsChartAsAPicture()
		{
			Fake fake;
			IApplication app = NewApplication(out fake);
			StatWindow window = new StatWindow(app, NewChart(ChartType.Bar, 10, 40, 20), "Achats 2006");
			string file = m_path + ".png";
			try
			{
				Assert.Equal("Achats 2006", window.Caption);
				Assert.True(window.SaveAs(file));
				using (Bitmap picture = new Bitmap(file))
				{
					Assert.True(Count(picture, Green) > 100);
				}
			}
			finally
			{
				window.Close();
			}
		}

		[Fact]
		public void StatisticsFollowTheActiveWindowAndAChangeInTheCellar()
		{
			Rack rack = CreateKnownCellar();
			Fake fake;
			IApplication app = NewApplication(out fake);
			LiveStatsWindow stats = new LiveStatsWindow(app);
			fake["GetWindow"] = stats;
			fake["get_ActiveWindow"] = NewWindow<IRackWindow>(WindowType.Rack, "Rack", rack);
			fake["get_DisplayExplorerPane"] = true;
			fake["get_ActiveExplorer"] = ExplorerType.LiveStats;
			RKLiveStatsTimer timer = new RKLiveStatsTimer();
			RKSystemStats system = new RKSystemStats();
			timer.OnInitialize(app);
			system.OnInitialize(app);
			try
			{
				// Opening the cellar with the statistics on screen computes them at once.
				fake.Raise("MibeTo", EventArgs.Empty);
				Assert.True(stats.Active);
				Assert.Equal(4f, Total(Find(stats.Charts, "CHART_RACK_BOTTLES")));

				// One more bottle in the rack: the charts follow once the cellar is quiet.
				Put(Find(m_cellars.ActiveCellar, "Cahors"), rack, 1, 1);
				DateTime deadline = DateTime.Now.AddSeconds(10);
				while (Total(Find(stats.Charts, "CHART_RACK_BOTTLES")) != 5f && DateTime.Now < deadline)
				{
					System.Windows.Forms.Application.DoEvents();
					System.Threading.Thread.Sleep(20);
				}
				Assert.Equal(5f, Total(Find(stats.Charts, "CHART_RACK_BOTTLES")));

				fake.Raise("CloseCellar", EventArgs.Empty);
				Assert.Equal(0, stats.Charts.Count);
			}
			finally
			{
				system.OnUnInitialize();
				timer.OnUnInitialize();
			}
		}
	}
}
