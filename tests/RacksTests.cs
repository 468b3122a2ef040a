/*
 * Runs the started program through its commands, windows and menus on fresh cellar files, then
 * reopens each cellar to check what was really saved. All tests share the one program of the "app"
 * collection, which the constructor closes so no cellar from an earlier test is left open, and
 * CreateRack then builds the common starting state. Modal windows are worked by 50 ms timers
 * (Drive here, AppFixture.Answer) that act on them while the blocking command runs. Mouse presses
 * and drops reach controls through their protected handlers, at points found by hit-testing a
 * renderer drawn at the viewer's size.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MibeTo.Application;
using MibeTo.Application.Component;
using MibeTo.Application.Layer;
using MibeTo.Controls;
using MibeTo.Framework.Core;
using Xunit;

namespace MibeTo.Tests
{
	/// <summary>
	/// A preview an add-in could ship in the Previews folder; the test copies this assembly there.
	/// </summary>
	public class FolderPreview : DefaultWinePreview
	{
		/// <summary>
		/// The name and the size the preview manager test reads back from the loaded copy of this
		/// assembly: GetSize gives 120 by 40.
		/// </summary>
		public FolderPreview() : base("Aperçu du dossier", 120, 40)
		{
		}
	}

	/// <summary>
	/// Racks in the started program: the rack editor and the map editor, the rack window with its
	/// drops and slot menu, the map window, the renderers and previews of the Tools menu, and the
	/// thumbnails of the cellar pane.
	/// </summary>
	[Collection("app")]
	public class RacksTests
	{
		/// <summary>
		/// The shared program; only the add-in test starts a second one.
		/// </summary>
		private readonly OCApplication m_app;
		/// <summary>
		/// Drawing size of the renderer test; Centre probes each of its 16,000 points for each
		/// slot.
		/// </summary>
		private readonly Size m_size = new Size(160, 100);

		public RacksTests(AppFixture fixture)
		{
			m_app = fixture.App;
			// xUnit makes a new instance for each test while the fixture lives on, so closing here
			// gives each test a program with no cellar open.
			m_app.Close();
		}

		#region Fixture

		/// <summary>
		/// A cellar opened by the program with a rack "A" of one row and three slots, a red wine in
		/// the first (AA), the two others (AB, AC) empty.
		/// </summary>
		private Rack CreateRack(out Wine wine)
		{
			// NewCellar adds a unique suffix, so no two tests share a cellar file.
			m_app.Open(AppFixture.NewCellar("racks"));
			Cellar cellar = m_app.ActiveCellar;
			wine = AddWine(cellar, "Margaux", ColorType.Red);
			RackBuilder builder = new RackBuilder(cellar);
			builder.SetRackName("A");
			builder.SetRowsSize(1);
			builder.SetColumnsSize(3);
			// CreateRackItem takes the row first, while Rack.Get takes the column first: with one
			// row, Get(1, 0) is the second slot, AB.
			for (byte column = 0; column < 3; column++)
			{
				builder.CreateRackItem(0, column);
			}
			builder.Save();
			builder.Close();
			// The bottle goes in through the wine's work queue: Set queues adding slot AA and
			// Apply carries the queue out.
			wine.RackItemWorkqueue.Set(WorkqueueItemType.Add, builder.Rack.Get(0, 0));
			wine.RackItemWorkqueue.Apply();
			return builder.Rack;
		}

		private static Wine AddWine(Cellar cellar, string name, ColorType colour)
		{
			Wine wine = (Wine)cellar.CreateItem(ObjectType.Wine);
			wine.Name = name;
			// The export test reads this year back as the vintage.
			wine.Year = 2005;
			wine.WineColor = colour;
			wine.Save();
			return wine;
		}

		/// <summary>
		/// Tests reopen the file so their assertions read what was written, not objects held in
		/// memory, and then look racks and wines up again by name.
		/// </summary>
		private Cellar Reopen()
		{
			string path = m_app.ActiveCellar.FilePath;
			m_app.Close();
			m_app.Open(path);
			return m_app.ActiveCellar;
		}

		/// <summary>
		/// Linear search by name; null when no rack matches, which the editor test checks.
		/// </summary>
		private Rack FirstRack(string name)
		{
			ObjectCollection racks = m_app.ActiveCellar.GetCollection(ObjectType.Rack);
			for (int i = 0; i < racks.Count; i++)
			{
				if (((Rack)racks[i]).Name == name) return (Rack)racks[i];
			}
			return null;
		}

		private Wine FirstWine(string name)
		{
			ObjectCollection wines = m_app.ActiveCellar.GetCollection(ObjectType.Wine);
			for (int i = 0; i < wines.Count; i++)
			{
				if (((Wine)wines[i]).Name == name) return (Wine)wines[i];
			}
			return null;
		}

		/// <summary>
		/// The middle of the points where the renderer finds the slot.
		/// </summary>
		private static Point Centre(ICellarRenderer renderer, Size size, RackItem item)
		{
			// Averages the coordinates of every point mapped to the slot, with integer division. A
			// slot covering x 10 to 29 and y 0 to 9 gives 200 points, x sum 3900 and y sum 900, so
			// the centre is (19, 4). Callers draw the renderer at this size first.
			long x = 0, y = 0, count = 0;
			for (int i = 0; i < size.Width; i++)
			{
				for (int j = 0; j < size.Height; j++)
				{
					if (renderer.GetItemAt(new Point(i, j)) == item)
					{
						x += i;
						y += j;
						count++;
					}
				}
			}
			// A slot no point maps to fails here with its legend, instead of a division by zero
			// below.
			Assert.True(count > 0, "slot " + item.GetLegend() + " not found");
			return new Point((int)(x / count), (int)(y / count));
		}

		private static T Find<T>(Control parent) where T : Control
		{
			// Depth first: a control is tested before its children, and the first match in
			// Controls order wins; null when none is found.
			foreach (Control control in parent.Controls)
			{
				if (control is T) return (T)control;
				T found = Find<T>(control);
				if (found != null) return found;
			}
			return null;
		}

		private static T Find<T>(Control parent, string name) where T : Control
		{
			// Searches all descendants; with no control of that name, [0] throws, so a renamed
			// control fails the test at this call.
			return (T)parent.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// The program's child window of the given page type.
		/// </summary>
		private T Page<T>() where T : Form
		{
			foreach (Form form in m_app.Parent.MdiChildren)
			{
				// Skips disposed forms, so only a live window is returned.
				if (form is T && !form.IsDisposed) return (T)form;
			}
			return null;
		}

		/// <summary>
		/// Runs the action while a timer works, as a user would, the modal window of the type once
		/// it shows.
		/// </summary>
		private static void Drive<T>(Action<T> user, Action action) where T : Form
		{
			// A WinForms timer ticks only while messages are pumped on this thread, which the
			// modal loop of the window opened by the action does.
			bool done = false;
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form form in System.Windows.Forms.Application.OpenForms)
				{
					if (!done && form is T && form.Visible)
					{
						// Set and stopped before user runs: user clicks buttons that can pump
						// messages themselves, and a tick arriving then would otherwise hand the
						// same window to user again.
						done = true;
						timer.Stop();
						user((T)form);
						break;
					}
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				timer.Stop();
				timer.Dispose();
			}
			// Fails the test when the action returned without ever showing a visible T.
			Assert.True(done, typeof(T).Name + " did not show");
		}

		/// <summary>
		/// What the control receives from the system for a mouse press or a drop.
		/// </summary>
		private static void Send(Control control, string handler, EventArgs e)
		{
			// The On handlers are protected members of Control; Invoke dispatches virtually, so
			// the viewer's override runs. A wrong handler name makes GetMethod return null and the
			// call throw.
			typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
		}

		/// <summary>
		/// The rack window of the View menu and the point of a slot in its rack viewer, hit-tested
		/// by a renderer of the program drawn at the viewer's size.
		/// </summary>
		private RackViewer2 ShowRack(out RackPage2 page)
		{
			m_app.Commands["ShowRackCommand"].Execute();
			// Pending messages are processed before the window is looked up.
			System.Windows.Forms.Application.DoEvents();
			page = Page<RackPage2>();
			Assert.NotNull(page);
			RackViewer2 viewer = Find<RackViewer2>(page);
			Assert.Same(page.Rack, viewer.Rack);
			return viewer;
		}

		private Point ScreenPoint(RackViewer2 viewer, RackItem item)
		{
			// A fresh renderer from the program, drawn on a throwaway bitmap at the viewer's size
			// in Window mode, so its hit test gives the viewer's layout.
			ICellarRenderer renderer = m_app.CreateCellarRenderer();
			using (Bitmap bitmap = new Bitmap(viewer.Width, viewer.Height))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				renderer.Draw(g, new Rectangle(Point.Empty, viewer.Size), viewer.Rack, null, null, RendererMode.Window);
			}
			// Screen coordinates, as DragEventArgs carries them; SlotMenu converts back to client
			// ones for the mouse press.
			return viewer.PointToScreen(Centre(renderer, viewer.Size, item));
		}

		private void Drop(RackViewer2 viewer, string format, object data, RackItem target, int keyState)
		{
			Point p = ScreenPoint(viewer, target);
			// The data is keyed by the full type name; keyState 8 is the Ctrl bit of
			// DragEventArgs.KeyState, which the copy test sends.
			Send(viewer, "OnDragDrop", new DragEventArgs(new DataObject(format, data), keyState, p.X, p.Y, DragDropEffects.Move | DragDropEffects.Copy, DragDropEffects.Move));
		}

		/// <summary>
		/// The slot chosen with the mouse (a double click, which also opens its wine), then the
		/// entry of the slot menu with the given text.
		/// </summary>
		private MenuItem SlotMenu(RackPage2 page, RackViewer2 viewer, RackItem item, string key)
		{
			Point p = viewer.PointToClient(ScreenPoint(viewer, item));
			// A click count of 2 makes the press a double click.
			Send(viewer, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 2, p.X, p.Y, 0));
			Assert.Same(item, page.Selected);
			foreach (MenuItem entry in page.RackContextMenu.MenuItems)
			{
				// Entries are matched on the resource text, so the test follows the program's
				// language.
				if (entry.Text == m_app.GetResourceString(key)) return entry;
			}
			throw new InvalidOperationException(key);
		}

		/// <summary>
		/// A built program folder (MibeTo.Application/bin/Debug/...) for the tests' own one.
		/// </summary>
		private static string Built(string folder)
		{
			// For a base folder solution/Tests/bin/Debug, output.Name is Debug and three parents
			// up is solution, giving solution/MibeTo.Application/bin/Debug/folder.
			DirectoryInfo output = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
			return Path.Combine(output.Parent.Parent.Parent.FullName, "MibeTo.Application", "bin", output.Name, folder);
		}

		#endregion

		#region Jobs

		[Fact]
		public void TheRackEditorCreatesARackAndSavesItsSizeNamingAndLegendPosition()
		{
			Wine wine;
			// Only opens a cellar: rack A is not the one checked.
			CreateRack(out wine);
			Drive<AdministrationRackPage>(delegate(AdministrationRackPage page)
			{
				Find<TextBox>(page, "txtName").Text = "Cave B";
				Find<OCButton>(page, "btnCreate").PerformClick();
				Find<TrackBar>(page, "tbColumns").Value = 6;
				Find<TrackBar>(page, "tbRows").Value = 4;
				new ComboBoxEnumHelper().Select(Find<ComboBox>(page, "cmbNamingType"), RackNamingType.Number);
				new ComboBoxEnumHelper().Select(Find<ComboBox>(page, "cmbStartLegendPositionType"), StartLegendPositionType.BottomLeft);
				Find<TrackBar>(page, "tbPriority").Value = 5;
				Find<OCButton>(page, "btnSave").PerformClick();
				Find<OCButton>(page, "btnClose").PerformClick();
			}, delegate { m_app.Commands["ShowRackBuilder"].Execute(); });

			Reopen();
			Rack rack = FirstRack("Cave B");
			Assert.NotNull(rack);
			Assert.Equal(4, rack.Rows);
			Assert.Equal(6, rack.Columns);
			// Four rows of six slots give 24.
			Assert.Equal(24, rack.Count);
			Assert.Equal(RackNamingType.Number, rack.NamingType);
			Assert.Equal(StartLegendPositionType.BottomLeft, rack.StartLegendPosition);
			Assert.Equal(5, rack.Order);
			Assert.Equal("46", rack.Get(5, 3).GetLegend());
		}

		[Fact]
		public void TheRackWindowShowsTheRackAndAWineDroppedOnASlotIsPlacedThere()
		{
			Wine wine;
			Rack rack = CreateRack(out wine);
			Wine chablis = AddWine(m_app.ActiveCellar, "Chablis", ColorType.White);
			RackPage2 page;
			RackViewer2 viewer = ShowRack(out page);
			Assert.Same(rack, viewer.Rack);
			Assert.Equal("A", page.Text);

			// A wine dropped on slot AB; the newest wine window is taken as the last one listed.
			Drop(viewer, typeof(Wine).ToString(), chablis, rack.Get(1, 0), 0);
			// The drop opens the wine with the slot queued; saving it places the bottle.
			WindowsCollection windows = m_app.Windows.GetWindows(WindowType.Wine);
			IWineWindow window = (IWineWindow)windows[windows.Count - 1];
			Assert.Same(chablis, window.Wine);
			window.Save();

			Reopen();
			chablis = FirstWine("Chablis");
			Assert.Single(chablis.RackItems);
			Assert.Equal("AB", chablis.RackItems[0].GetLegend());
		}

		[Fact]
		public void ABottleDroppedInTheRackWindowMovesAndWithCtrlIsCopiedWithItsPurchase()
		{
			Wine wine;
			Rack rack = CreateRack(out wine);
			RackPage2 page;
			RackViewer2 viewer = ShowRack(out page);
			string format = typeof(RackItem).ToString();

			// No key held: a plain move from AA to AB, with no dialog.
			Drop(viewer, format, rack.Get(0, 0), rack.Get(1, 0), 0);
			string[] shown = AppFixture.Answer(DialogResult.Yes, delegate
			{
				// Ctrl held: a copy from AB to AC, asking one question, answered Yes.
				Drop(viewer, format, rack.Get(1, 0), rack.Get(2, 0), 8);
			});
			Assert.Single(shown);

			Reopen();
			rack = FirstRack("A");
			wine = FirstWine("Margaux");
			Assert.False(rack.ExistWine(0, 0));
			Assert.Equal(2, wine.RackItems.Count);
			Assert.True(rack.ExistWine(1, 0));
			Assert.True(rack.ExistWine(2, 0));
			// The copy is recorded as one bought bottle on the wine's first purchase.
			Assert.Equal(1, ((PurchaseSales)wine.Purchases[0]).PurchaseBottles);
		}

		[Fact]
		public void DrinkingABottleFromTheSlotMenuEmptiesItsSlotAndRecordsIt()
		{
			Wine wine;
			Rack rack = CreateRack(out wine);
			RackPage2 page;
			RackViewer2 viewer = ShowRack(out page);
			MenuItem drink = SlotMenu(page, viewer, rack.Get(0, 0), "RACK_MENU_DRINK");
			AppFixture.Answer(DialogResult.Yes, delegate { drink.PerformClick(); });

			Reopen();
			rack = FirstRack("A");
			wine = FirstWine("Margaux");
			Assert.False(rack.ExistWine(0, 0));
			Assert.Empty(wine.RackItems);
			// Drinking, confirmed with Yes, counts one consumed bottle on the first purchase.
			Assert.Equal(1, ((PurchaseSales)wine.Purchases[0]).ConsumeBottles);
		}

		[Fact]
		public void PrintingABottleFromTheSlotMenuWritesItsWinesPdfReport()
		{
			Wine wine;
			Rack rack = CreateRack(out wine);
			string cache = Path.Combine(m_app.Path, "Cache");
			Directory.CreateDirectory(cache);
			// Older reports are removed, so the Single below counts only the one this click
			// writes.
			foreach (string old in Directory.GetFiles(cache, "Margaux*.pdf"))
			{
				File.Delete(old);
			}
			RackPage2 page;
			RackViewer2 viewer = ShowRack(out page);
			MenuItem print = SlotMenu(page, viewer, rack.Get(0, 0), "RACK_MENU_PRINT");
			// The report is written, then the program asks whether to open it.
			string[] shown = AppFixture.Answer(DialogResult.No, delegate { print.PerformClick(); });

			Assert.Single(shown);
			string[] reports = Directory.GetFiles(cache, "Margaux*.pdf");
			Assert.Single(reports);
			// The file header is ASCII, so reading it as text still shows %PDF at the start.
			Assert.StartsWith("%PDF", File.ReadAllText(reports[0]));
		}

		[Fact]
		public void ABottlesWineIsExportedAsVinoXml()
		{
			Wine wine;
			Rack rack = CreateRack(out wine);
			string file = Path.Combine(Path.GetTempPath(), "export-" + Guid.NewGuid().ToString("N") + ".vinoXml");
			try
			{
				// As the slot menu's Export saves the slot's wine.
				RackItem slot = rack.Get(0, 0);
				// A unique temporary file, deleted in finally even when an assertion fails.
				slot.Cellar.SaveAs(file, slot.Wine, MibeTo.Framework.FileType.vinoXML);
				System.Xml.XmlDocument document = new System.Xml.XmlDocument();
				document.Load(file);
				Assert.Equal("wine", document.DocumentElement.LocalName);
				Assert.Equal("Margaux", document.DocumentElement["name"].InnerText);
				Assert.Equal("2005", document.DocumentElement["vintage"]["year"].InnerText);
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void AMapMadeInTheMapEditorShowsItsRackInTheMapWindow()
		{
			Wine wine;
			Rack rack = CreateRack(out wine);
			Drive<AdministrationMapPage>(delegate(AdministrationMapPage page)
			{
				Find<TextBox>(page, "mapName").Text = "Cave";
				Find<OCButton>(page, "createButton").PerformClick();
				// Index 0 picks rack A, the only rack of the cellar.
				Find<ListBox>(page, "availableRacks").SelectedIndex = 0;
				Find<OCButton>(page, "addRackButton").PerformClick();
				Find<OCButton>(page, "closeButton").PerformClick();
			}, delegate { m_app.Commands["ShowMapBuilder"].Execute(); });

			Reopen();
			m_app.Commands["ShowMap"].Execute();
			System.Windows.Forms.Application.DoEvents();
			MapPage map = Page<MapPage>();
			Assert.NotNull(map);
			Assert.Equal("Cave", map.Text);
			RackViewer2 viewer = Find<RackViewer2>(map);
			Assert.NotNull(viewer);
			Assert.Equal("A", viewer.Rack.Name);
		}

		[Fact]
		public void TheCellarPaneShowsAThumbnailOfEachRackDrawnInItsWinesColours()
		{
			Wine wine;
			CreateRack(out wine);
			Reopen();
			m_app.ActiveExplorer = ExplorerType.RackViewer;
			try
			{
				RacksViewerExplorer pane = Find<RacksViewerExplorer>(m_app.Parent);
				ThumbRackViewer thumb = Find<ThumbRackViewer>(pane);
				Assert.Equal("A", thumb.Rack.Name);
				int red = Utility.GetWineColor(wine).ToArgb();
				bool drawn = false;
				// The thumbnail is drawn again for up to ten seconds, messages pumped each round,
				// until a pixel of the wine's colour shows.
				for (DateTime end = DateTime.Now.AddSeconds(10); !drawn && DateTime.Now < end; )
				{
					System.Windows.Forms.Application.DoEvents();
					using (Bitmap bitmap = new Bitmap(thumb.Width, thumb.Height))
					{
						thumb.DrawToBitmap(bitmap, new Rectangle(Point.Empty, thumb.Size));
						// Samples every second column and row, a quarter of the points.
						for (int x = 0; x < bitmap.Width && !drawn; x += 2)
						{
							for (int y = 0; y < bitmap.Height && !drawn; y += 2)
							{
								drawn = bitmap.GetPixel(x, y).ToArgb() == red;
							}
						}
					}
				}
				Assert.True(drawn);
			}
			finally
			{
				// Goes back to the home pane so later tests start from it.
				m_app.ActiveExplorer = ExplorerType.Home;
			}
		}

		[Fact]
		public void TheToolsMenusListTheAddInRenderersAndPreviewsAndChoosingThemAppliesThem()
		{
			// The program as installed with its add-ins (the built AddIns, Renderers and Previews
			// folders): the add-ins load before the previews, which share their thread's data.
			string[] copied = { Path.Combine(m_app.Path, "AddIns"), Path.Combine(m_app.Path, "Renderers"), Path.Combine(m_app.Path, "Previews") };
			foreach (string folder in copied)
			{
				Directory.CreateDirectory(folder);
				foreach (string dll in Directory.GetFiles(Built(Path.GetFileName(folder)), "*.dll"))
				{
					File.Copy(dll, Path.Combine(folder, Path.GetFileName(dll)), true);
				}
			}
			// A second program, started after the copy so it loads the add-ins from those folders.
			OCApplication next = AppFixture.Start();
			try
			{
				MenuItem magnum = null;
				foreach (MenuItem item in next.MainMenuManager.Renderers.MenuItems)
				{
					if (item.Text == "Rendu Magnum") magnum = item;
				}
				// Twelve renderers once the add-ins are loaded.
				Assert.Equal(12, next.MainMenuManager.Renderers.MenuItems.Count);
				Assert.NotNull(magnum);
				MenuItem extended = null;
				foreach (MenuItem item in next.MainMenuManager.WinePreviews.MenuItems)
				{
					if (item.Text.StartsWith("Prévisualisation étendue")) extended = item;
				}
				Assert.NotNull(extended);

				next.Open(AppFixture.NewCellar("renderers"));
				// Choosing the renderer shows one dialog, answered OK.
				string[] shown = AppFixture.Answer(DialogResult.OK, delegate { magnum.PerformClick(); });
				// The cellar is closed and opened again to draw with it.
				Assert.Single(shown);
				Assert.NotNull(next.ActiveCellar);
				Assert.True(magnum.Checked);
				Assert.Equal("Rendu Magnum", next.CreateCellarRenderer().GetName());
				Assert.Equal("MibeTo.Graphics.MagnumRenderer.Special", next.AppSettings["Renderer"]["Active"]);

				extended.PerformClick();
				Assert.StartsWith("Prévisualisation étendue", next.WinePreviewManager.Selected.GetName());
			}
			finally
			{
				next.Close();
				// Puts the first renderer and preview back before quitting; the choice is written
				// to AppSettings, as checked above.
				next.CellarRendererManager.Selected = next.CellarRendererManager[0];
				next.WinePreviewManager.Selected = next.WinePreviewManager[0];
				next.Quit();
				foreach (string folder in copied)
				{
					// The copied add-ins are removed so the shared program's folders stay as they
					// were.
					Directory.Delete(folder, true);
				}
			}
		}

		#endregion

		#region Rules

		[Fact]
		public void EachBuiltInRendererDrawsTheFullSlotInItsWinesColourAndFindsTheSlotUnderAPoint()
		{
			Wine wine;
			Rack rack = CreateRack(out wine);
			RackItem full = rack.Get(0, 0);
			RackItem empty = rack.Get(1, 0);
			Color red = ColorPreference.Instance.Red;
			// The three renderers of the program, first in its Tools menu.
			for (int i = 0; i < 3; i++)
			{
				// A clone, so drawing never alters the manager's own renderer.
				ICellarRenderer renderer = (ICellarRenderer)m_app.CellarRendererManager[i].Clone();
				Assert.IsAssignableFrom<DefaultRenderer>(renderer);
				using (Bitmap bitmap = new Bitmap(m_size.Width, m_size.Height))
				{
					using (Graphics g = Graphics.FromImage(bitmap))
					{
						g.Clear(Color.White);
						renderer.Draw(g, new Rectangle(Point.Empty, m_size), rack, null, null, RendererMode.Window);
					}
					Point a = Centre(renderer, m_size, full);
					Point b = Centre(renderer, m_size, empty);
					Assert.Equal(red.ToArgb(), bitmap.GetPixel(a.X, a.Y).ToArgb());
					Assert.NotEqual(red.ToArgb(), bitmap.GetPixel(b.X, b.Y).ToArgb());
					// AB lies right of AA; the corner point (0, 0) is in no slot.
					Assert.True(b.X > a.X, renderer.GetName());
					Assert.Null(renderer.GetItemAt(new Point(0, 0)));
				}
			}
		}

		[Fact]
		public void TheRackWindowAndTheRackEditorReopenAtTheSizeTheyWereLeftAt()
		{
			Wine wine;
			CreateRack(out wine);
			RackPage2 page;
			ShowRack(out page);
			page.Size = new Size(500, 470);
			Reopen();
			System.Windows.Forms.Application.DoEvents();
			Assert.Equal(new Size(500, 470), Page<RackPage2>().Size);

			// The editor opens at the size stored in the settings.
			m_app.Settings.AdminRackPageSize = new Size(700, 600);
			Size shown = Size.Empty;
			Drive<AdministrationRackPage>(delegate(AdministrationRackPage editor)
			{
				shown = editor.Size;
				Find<OCButton>(editor, "btnClose").PerformClick();
			}, delegate { m_app.Commands["ShowRackBuilder"].Execute(); });
			Assert.Equal(new Size(700, 600), shown);
		}

		[Fact]
		public void ABottleIsMovedOrCopiedOnlyOntoAnEmptySlot()
		{
			Wine wine;
			Rack rack = CreateRack(out wine);
			// Moving onto the full slot AA throws; copying onto the empty AB works, and a second
			// copy onto AB, now full, throws.
			Assert.Throws<InvalidOperationException>(() => rack.Get(1, 0).MoveTo(rack.Get(0, 0)));
			rack.Get(0, 0).CopyTo(rack.Get(1, 0));
			Assert.Equal(2, wine.RackItems.Count);
			Assert.Throws<InvalidOperationException>(() => rack.Get(0, 0).CopyTo(rack.Get(1, 0)));
		}

		[Fact]
		public void TheRackEditorKeepsTheColumnsThatHoldABottle()
		{
			Wine wine;
			Rack rack = CreateRack(out wine);
			// Column 3 (index 2) now holds a bottle.
			rack.Get(0, 0).CopyTo(rack.Get(2, 0));
			RackBuilerComponent editor = new RackBuilerComponent();
			editor.SetDataSource(new RackBuilder(rack));
			Assert.True(editor.SetColumns(4));
			// Shrinking to two columns would drop the filled third one, so it is refused and the
			// editor keeps four.
			Assert.False(editor.SetColumns(2));
			Assert.Equal(4, editor.Columns);
			// The rack keeps three columns, as the editor never saved.
			Assert.Equal(3, rack.Columns);
		}

		/// <summary>
		/// The rack viewer of the first rack page: its row labels follow the row part of the
		/// naming and its column labels the column part, and choosing a wine redraws its border.
		/// </summary>
		[Fact]
		public void TheRackViewerLabelsRowsAndColumnsByTheNamingAndRedrawsTheChosenWine()
		{
			Wine wine;
			Rack rack = CreateRack(out wine);
			RackViewer viewer = new RackViewer(new WineRenderer());
			viewer.SetLegends(m_app.Legends.Legends);
			viewer.SetDataSource(rack);
			viewer.Size = new Size(300, 100);
			Bitmap letters = Draw(viewer, rack, RackNamingType.BothLetter);
			Bitmap columnNumbers = Draw(viewer, rack, RackNamingType.LetterNumber);
			// Legends are square, so the column band (top) lies where y < x and the row band
			// (left) where x < y: only the column labels differ from the all-letter ones.
			System.Collections.Generic.List<Point> differing = Differences(letters, columnNumbers);
			Assert.NotEmpty(differing);
			Assert.All(differing, p => Assert.True(p.Y < p.X, p.ToString()));

			viewer.SetSelectedWine(wine);
			// Choosing the wine changes pixels of a drawing that is otherwise the same.
			Assert.NotEmpty(Differences(columnNumbers, Draw(viewer, rack, RackNamingType.LetterNumber)));
		}

		private static Bitmap Draw(RackViewer viewer, Rack rack, RackNamingType naming)
		{
			RackBuilder builder = new RackBuilder(rack);
			// The viewer is given the rack again only when the naming really changed.
			if (builder.SetNamingType(naming)) viewer.SetDataSource(rack);
			builder.Close();
			Bitmap bitmap = new Bitmap(viewer.Width, viewer.Height);
			viewer.DrawToBitmap(bitmap, new Rectangle(Point.Empty, viewer.Size));
			return bitmap;
		}

		private static System.Collections.Generic.List<Point> Differences(Bitmap before, Bitmap after)
		{
			System.Collections.Generic.List<Point> points = new System.Collections.Generic.List<Point>();
			for (int x = 0; x < before.Width; x++)
			{
				for (int y = 0; y < before.Height; y++)
				{
					// Both bitmaps are the viewer's size.
					if (before.GetPixel(x, y) != after.GetPixel(x, y)) points.Add(new Point(x, y));
				}
			}
			return points;
		}

		[Fact]
		public void ThePreviewManagerLoadsTheFoldersPreviewsAndSelectsOnlyListedOnes()
		{
			string folder = Path.Combine(Path.GetTempPath(), "previews-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			try
			{
				// This test assembly, which holds FolderPreview, copied under the name the manager
				// loads.
				File.Copy(typeof(FolderPreview).Assembly.Location, Path.Combine(folder, "Previews.dll"));
				WinePreviewManager manager = new WinePreviewManager(m_app);
				manager.Load(folder);

				// The built-in previews come first, then the folder's, at index 5.
				Assert.Equal(6, manager.Count);
				Assert.Equal("Standard avec image", manager[0].GetName());
				Assert.Equal("Aperçu du dossier", manager[5].GetName());
				Assert.Equal(new Size(120, 40), manager[5].GetSize());
				Assert.Null(manager.Selected);

				int changes = 0;
				manager.Change += delegate { changes++; };
				manager.Selected = manager[5];
				// A new FolderPreview is not the listed instance, and null is refused: neither
				// changes the selection, so Change fires once.
				manager.Selected = new FolderPreview();
				manager.Selected = null;
				Assert.Same(manager[5], manager.Selected);
				Assert.Equal(1, changes);
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		#endregion
	}
}
