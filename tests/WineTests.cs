/*
 * Drives the wine window and its related windows in the shared application over a new cellar file
 * made for each test, and checks what was saved by closing and reopening that file. The
 * constructor closes any cellar and makes a temp folder for the picture files. Dispose cancels any
 * wine windows still open, closes the cellar and deletes the folder. Modal dialogs the program
 * raises are answered by WinForms timers, which tick on the UI thread inside the dialogs' message
 * loops, or through AppFixture.Answer. Reopen reuses the path that Open stored, so Open must come
 * first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using MibeTo.Application;
using MibeTo.Application.Component;
using MibeTo.Application.Layer;
using MibeTo.Food.Core;
using MibeTo.Framework.Core;
using Xunit;

using Assembly = MibeTo.Framework.Core.Assembly;
using FoodType = MibeTo.Food.Core.FoodType;
using Timer = System.Windows.Forms.Timer;

namespace MibeTo.Tests
{
	/// <summary>
	/// The wine window of the started program (new wine, save, refusal, cancel, picture), wines
	/// made from a list and from a template, and the food pairing window and pane.
	/// </summary>
	[Collection("app")]
	public class WineTests : IDisposable
	{
		/// <summary>
		/// The application shared by the "app" collection; each test opens a new cellar on it.
		/// </summary>
		private readonly OCApplication m_app;
		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets its own folder.
		/// </summary>
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "wine-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Set by Open and read by Reopen; null until Open runs.
		/// </summary>
		private string m_path = null;

		public WineTests(AppFixture fixture)
		{
			m_app = fixture.App;
			m_app.Close();
			Directory.CreateDirectory(m_folder);
		}

		public void Dispose()
		{
			// A wine window a failed test left open is dropped, not offered for saving.
			WindowsCollection windows = m_app.Windows.GetWindows(WindowType.Wine);
			// Walks from the end, so the indices still to visit stay valid if a cancelled window
			// leaves the collection.
			for (int i = windows.Count - 1; i >= 0; i--)
				((IWineWindow)windows[i]).Cancel();
			m_app.Close();
			Directory.Delete(m_folder, true);
		}

		#region Fixture

		private Cellar Open()
		{
			m_path = AppFixture.NewCellar("wines");
			m_app.Open(m_path);
			return m_app.ActiveCellar;
		}

		private Cellar Reopen()
		{
			m_app.Close();
			m_app.Open(m_path);
			return m_app.ActiveCellar;
		}

		/// <summary>
		/// Builds a 2 by 3 rack named "Cave A" with every slot created; Save must succeed before
		/// the rack is returned.
		/// </summary>
		private static Rack NewRack(Cellar cellar)
		{
			RackBuilder builder = new RackBuilder(cellar);
			builder.SetRackName("Cave A");
			builder.SetRowsSize(2);
			builder.SetColumnsSize(3);
			for (byte row = 0; row < 2; row++)
				for (byte column = 0; column < 3; column++)
					builder.CreateRackItem(row, column);
			Assert.True(builder.Save());
			builder.Close();
			return builder.Rack;
		}

		private static TypeOfWine NewGrape(Cellar cellar, string name)
		{
			TypeOfWine grape = (TypeOfWine)cellar.CreateItem(ObjectType.Cepage);
			grape.Name = name;
			grape.Save();
			return grape;
		}

		private static Wine SavedWine(Cellar cellar, string name)
		{
			Wine wine = (Wine)cellar.CreateItem(ObjectType.Wine);
			wine.Name = name;
			wine.Save();
			return wine;
		}

		/// <summary>
		/// A 40 by 30 PNG with one red pixel at (3, 4), so a picture read back can be checked by
		/// its size and that pixel.
		/// </summary>
		private string Picture()
		{
			string path = Path.Combine(m_folder, "label.png");
			using (Bitmap bitmap = new Bitmap(40, 30))
			{
				bitmap.SetPixel(3, 4, Color.Red);
				bitmap.Save(path, ImageFormat.Png);
			}
			return path;
		}

		/// <summary>
		/// The cellar's wines as a typed list, in collection order.
		/// </summary>
		private static List<Wine> Wines(Cellar cellar)
		{
			List<Wine> wines = new List<Wine>();
			ObjectCollection collection = cellar.GetCollection(ObjectType.Wine);
			for (int i = 0; i < collection.Count; i++)
				wines.Add((Wine)collection[i]);
			return wines;
		}

		/// <summary>
		/// The wine window opened last and the form it shows
		/// </summary>
		private IWineWindow LastWineWindow(out WineWindow1 form)
		{
			// The newest wine window is taken as the last one in the application's collection, and
			// its form as the last WineWindow1 among the open forms.
			WindowsCollection windows = m_app.Windows.GetWindows(WindowType.Wine);
			form = null;
			foreach (Form open in System.Windows.Forms.Application.OpenForms)
				if (open is WineWindow1)
					form = (WineWindow1)open;
			return (IWineWindow)windows[windows.Count - 1];
		}

		/// <summary>
		/// The wine window as File > New > New wine opens it
		/// </summary>
		private IWineWindow NewWine(out WineWindow1 form)
		{
			m_app.Commands["NewWine"].Execute();
			return LastWineWindow(out form);
		}

		private static T Find<T>(Control parent, string name) where T : Control
		{
			// Searches all descendants by name and takes the first; with no match, indexing the
			// empty result throws.
			return (T)parent.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// Depth first: a control is tested before its children.
		/// </summary>
		private static T Find<T>(Control parent) where T : Control
		{
			foreach (Control control in parent.Controls)
			{
				if (control is T)
					return (T)control;
				T inner = Find<T>(control);
				if (inner != null)
					return inner;
			}
			return null;
		}

		/// <summary>
		/// Answers the list of wines as a user ticking the given wine and applying, and any
		/// other dialog with OK; returns the captions of those other dialogs
		/// </summary>
		private static string[] Choose(Wine wine, ThreadStart action)
		{
			// The captions of the dialogs answered with OK; the wine chooser is not counted.
			List<string> shown = new List<string>();
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				// Polls the open forms every 50 ms while the action blocks in a modal loop.
				foreach (Form form in System.Windows.Forms.Application.OpenForms)
				{
					if (form is CheckedListBoxPage && form.Visible)
					{
						CheckedListBox list = Find<CheckedListBox>(form, "checkedListBox1");
						// Only the wine with the given SystemUID is ticked; all the others are
						// unticked.
						for (int i = 0; i < list.Items.Count; i++)
							list.SetItemChecked(i, ((Wine)((CheckedItem)list.Items[i]).Item).SystemUID == wine.SystemUID);
						((IButtonControl)Find<Control>(form, "apply")).PerformClick();
						break;
					}
					// Any other visible modal form gets OK, and its caption is recorded.
					if (form.Modal && form.Visible)
					{
						shown.Add(form.Text);
						form.DialogResult = DialogResult.OK;
						break;
					}
				}
			};
			timer.Start();
			try
			{
				// The action runs on this thread; the timer answers the dialogs it opens.
				action();
			}
			finally
			{
				timer.Stop();
				timer.Dispose();
			}
			return shown.ToArray();
		}

		/// <summary>
		/// Each item in the list is cast to FoodItem to read its name.
		/// </summary>
		private static List<string> Names(ListBox list)
		{
			List<string> names = new List<string>();
			foreach (FoodItem item in list.Items)
				names.Add(item.Name);
			return names;
		}

		#endregion

		[Fact]
		public void ANewWineFilledInItsWindowIsStoredWithItsNotesPurchaseBlendAndSlotAndReopens()
		{
			Cellar cellar = Open();
			// The rack and the grape exist before the window opens, so the wine can refer to them.
			Rack rack = NewRack(cellar);
			TypeOfWine merlot = NewGrape(cellar, "Merlot");
			WineWindow1 form;
			IWineWindow window = NewWine(out form);
			Wine wine = window.Wine;
			Assert.Equal(ObjectState.New, wine.State);

			// The fields write themselves to the wine as the general tab leaves them.
			wine.Name = "Pomerol";
			wine.Year = 2009;
			wine.WineColor = ColorType.Red;
			wine.BuyPrice = 24.5f;
			// A new wine is noted on the twenty-point scale of the settings.
			ComboBox general = (ComboBox)Find<NewNoteControlEx>(form).Controls[0];
			Assert.Equal(21, general.Items.Count);
			// Index 15 on the 0–20 list gives a general note of 15.
			general.SelectedIndex = 15;
			Assert.Equal(15, wine.GeneralNote);
			// The note, purchase, blend and slot are only queued; the window's Save commits them
			// with the wine.
			Note note = (Note)cellar.CreateItem(ObjectType.Note);
			note.Name = "Ouverture";
			wine.NoteWorkqueue.Set(WorkqueueItemType.Add, note);
			PurchaseSales purchase = (PurchaseSales)cellar.CreateItem(ObjectType.PurchaseSales);
			purchase.PurchaseBottles = 6;
			purchase.Price = 24.5f;
			wine.PurchaseWorkqueue.Set(WorkqueueItemType.Add, purchase);
			Assembly blend = (Assembly)cellar.CreateItem(ObjectType.Assembly);
			blend.Cepage = merlot;
			blend.Percent = 80;
			wine.AssemblyWorkqueue.Set(WorkqueueItemType.Add, blend);
			// Row 1, column 0: the first slot of the second row.
			wine.RackItemWorkqueue.Set(WorkqueueItemType.Add, rack.Get(1, 0));
			// The caption is the name followed by the year in brackets.
			Assert.Equal("Pomerol (2009)", window.Caption);

			window.Save();

			// Save closes the window.
			Assert.Equal(0, m_app.Windows.GetWindows(WindowType.Wine).Count);
			Wine back = Wines(Reopen())[0];
			Assert.Equal("Pomerol", back.Name);
			Assert.Equal(2009, back.Year);
			Assert.Equal(15, back.GeneralNote);
			Assert.Equal("Ouverture", ((Note)back.Notes[0]).Name);
			Assert.Equal(6, ((PurchaseSales)back.Purchases[0]).PurchaseBottles);
			Assert.Equal("Merlot", ((Assembly)back.Assemblies[0]).Cepage.Name);
			Assert.Equal(80, ((Assembly)back.Assemblies[0]).Percent);
			// After reloading, the slot's wine is the same object as the wine read back.
			Assert.Same(back, back.RackItems[0].Wine);

			// The saved wine opens in a new window with the same caption.
			IWindow reopened = m_app.GetWindow(WindowType.Wine, back);
			reopened.Show();
			Assert.Equal("Pomerol (2009)", reopened.Caption);
			reopened.Close();
		}

		[Fact]
		public void ANoteMadeOnANewUnsavedWineIsScoredOnTheWinesScale()
		{
			Open();
			WineWindow1 form;
			IWineWindow window = NewWine(out form);
			window.Wine.Name = "Cahors";
			List<int> counts = new List<int>();
			Timer timer = new Timer();
			timer.Interval = 50;
			// The timer stops as soon as it sees the note dialog, so the dialog is handled only
			// once.
			timer.Tick += delegate
			{
				foreach (Form dialog in System.Windows.Forms.Application.OpenForms)
				{
					if (!(dialog is NoteWindow) || !dialog.Visible)
						continue;
					timer.Stop();
					foreach (TabPage page in Find<TabControl>(dialog).TabPages)
					{
						NewNoteControlEx score = Find<NewNoteControlEx>(page);
						ComboBox list = score == null ? null : score.Controls[0] as ComboBox;
						if (list == null)
							continue;
						counts.Add(list.Items.Count);
						// The first score list gets 16, the second 17 and the third 18, the same
						// scores as the next test, which Rate shows as 17/20.
						list.SelectedIndex = 15 + counts.Count;
					}
					dialog.DialogResult = DialogResult.OK;
					break;
				}
			};
			timer.Start();
			// OnClick is protected, so the label's click is raised by reflection; it returns once
			// the note dialog is closed.
			typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Invoke(Find<Label>(form, "lblCreate"), new object[] { EventArgs.Empty });
			timer.Dispose();

			Assert.Equal(new int[] { 21, 21, 21 }, counts.ToArray());
			window.Save();
			// The note made before the wine had ever been saved is stored with it.
			Assert.Equal("17/20", NoteViewer.Rate((Note)Wines(Reopen())[0].Notes[0]));
		}

		[Fact]
		public void ATastingNoteIsScoredOverItsScalesMaximum()
		{
			Note note = (Note)Open().CreateItem(ObjectType.Note);
			note.VisualNote = 16;
			note.OlfactiveNote = 17;
			note.GustatoryNote = 18;
			// The same three scores give 17 on each scale; only the maximum after the slash
			// changes.
			note.Notation = NotationType.H20;
			Assert.Equal("17/20", NoteViewer.Rate(note));
			note.Notation = NotationType.From100;
			Assert.Equal("17/100", NoteViewer.Rate(note));
			note.Notation = NotationType.H10;
			Assert.Equal("17/10", NoteViewer.Rate(note));
		}

		[Fact]
		public void AWineWithNoNameIsRefusedWithAMessageAndNotStored()
		{
			Open();
			WineWindow1 form;
			IWineWindow window = NewWine(out form);
			// A name of spaces only counts as no name.
			window.Wine.Name = "   ";
			window.Wine.Year = 2012;

			// Save shows one message and keeps the window open; Cancel then drops the wine, so the
			// reopened cellar has none.
			string[] shown = AppFixture.Answer(DialogResult.OK, delegate { window.Save(); });

			Assert.Single(shown);
			Assert.Equal(1, m_app.Windows.GetWindows(WindowType.Wine).Count);
			window.Cancel();
			Assert.Empty(Wines(Reopen()));
		}

		[Fact]
		public void TheListButtonBesideAFieldWithNoChosenEntryOpensTheListOfItsType()
		{
			Open();
			WineWindow1 form;
			IWineWindow window = NewWine(out form);
			AdminButton button = null;
			// The list button for countries sits beside the country field, under the same parent.
			foreach (Control control in form.Controls.Find("cmbCountry", true)[0].Parent.Controls)
			{
				if (control is AdminButton && ((AdminButton)control).ObjectType == ObjectType.Country)
					button = (AdminButton)control;
			}
			// No country chosen, so the button opens the country list, answered with Cancel.
			button.Source.SelectedIndex = -1;

			string[] shown = AppFixture.Answer(DialogResult.Cancel, delegate
			{
				typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
					.Invoke(button, new object[] { EventArgs.Empty });
			});

			Assert.Single(shown);
			// Cancel asks a question, answered No.
			AppFixture.Answer(DialogResult.No, delegate { window.Cancel(); });
		}

		[Fact]
		public void CancelPutsBackTheSavedValuesAndDropsTheQueuedChildren()
		{
			Cellar cellar = Open();
			Wine wine = SavedWine(cellar, "Sancerre");
			IWindow window = m_app.GetWindow(WindowType.Wine, wine);
			window.Show();

			// The name is changed and a note queued on an already saved wine, then the window is
			// cancelled.
			wine.Name = "Sancerre rouge";
			wine.NoteWorkqueue.Set(WorkqueueItemType.Add, (Note)cellar.CreateItem(ObjectType.Note));
			((IWineWindow)window).Cancel();

			// Cancel puts the saved name back and empties the queue, and the file keeps the
			// original name.
			Assert.Equal("Sancerre", wine.Name);
			Assert.Equal(0, wine.NoteWorkqueue.Count);
			Assert.Equal("Sancerre", Wines(Reopen())[0].Name);
		}

		[Fact]
		public void APictureIsStoredWithTheWineAndATooLargeOrBadFileIsRefused()
		{
			Open();
			string large = Path.Combine(m_folder, "large.jpg");
			// One byte over the maximum picture size.
			File.WriteAllBytes(large, new byte[MibeTo.Framework.Core.Image.MaxFileLength + 1]);
			string text = Path.Combine(m_folder, "label.txt");
			File.WriteAllText(text, "pas une image");
			WineWindow1 form;
			IWineWindow window = NewWine(out form);
			window.Wine.Name = "Chinon";

			string[] shown = AppFixture.Answer(DialogResult.OK, delegate
			{
				window.SetWineImage(large);
				window.SetWineImage(text);
			});
			// Each refused file raises one message, and neither becomes the wine's picture.
			Assert.Equal(2, shown.Length);
			Assert.False(window.Wine.HasImage());
			window.SetWineImage(Picture());
			window.Save();

			Wine back = Wines(Reopen())[0];
			using (System.Drawing.Image image = back.Image.GetImage())
			{
				Assert.Equal(40, image.Width);
				// PNG is lossless, so the red pixel reads back exactly.
				Assert.Equal(Color.Red.ToArgb(), ((Bitmap)image).GetPixel(3, 4).ToArgb());
			}
		}

		[Fact]
		public void WinesMadeFromTheListAreCopiesWithTheirPicture()
		{
			Cellar cellar = Open();
			Wine source = SavedWine(cellar, "Cahors");
			// The year is set and saved again, so the copy's caption can show it.
			source.Year = 2016;
			source.Save();
			WineWindow1 form;
			IWineWindow window = m_app.GetWindow(WindowType.Wine, source) as IWineWindow;
			window.Show();
			window.SetWineImage(Picture());
			window.Save();

			// Only the wine chooser is expected; no other dialog may appear.
			Assert.Empty(Choose(source, delegate { m_app.Commands["NewWines"].Execute(); }));

			IWineWindow copy = LastWineWindow(out form);
			// The new window holds a copy, not the source wine, with the same caption.
			Assert.NotSame(source, copy.Wine);
			Assert.Equal("Cahors (2016)", copy.Caption);
			copy.Save();
			List<Wine> wines = Wines(Reopen());
			Assert.Equal(2, wines.Count);
			// After saving, the cellar has both wines, each with a picture.
			Assert.True(wines[0].HasImage() && wines[1].HasImage());
		}

		[Fact]
		public void ATemplateMadeFromAWineFillsANewWineWithTheSameValues()
		{
			Cellar cellar = Open();
			TypeOfWine syrah = NewGrape(cellar, "Syrah");
			Wine wine = (Wine)cellar.CreateItem(ObjectType.Wine);
			// A random suffix keeps this template's name apart from any template another run left
			// in the library folder.
			wine.Name = "Cornas " + Guid.NewGuid().ToString("N").Substring(0, 6);
			wine.Year = 2015;
			wine.WineColor = ColorType.Red;
			wine.Degree = 13.5f;
			wine.BuyPrice = 31f;
			wine.Cepage = syrah;
			wine.Save();
			Assembly blend = (Assembly)cellar.CreateItem(ObjectType.Assembly);
			blend.Cepage = syrah;
			blend.Percent = 100;
			wine.AssemblyWorkqueue.Set(WorkqueueItemType.Add, blend);
			// The blend is committed at once, so the template is made from a wine that already has
			// it.
			wine.AssemblyWorkqueue.Apply();

			m_app.WineTemplates.Create(wine);
			// The library is read again from its folder, as at the next start.
			WineTemplateManager templates = new WineTemplateManager(m_app);
			WineTemplate template = null;
			// The template is found by the name "wine name (year)".
			for (int i = 0; i < templates.Count; i++)
				if (templates[i].Name == wine.Name + " (2015)")
					template = templates[i];
			Wine copy = (Wine)cellar.CreateItem(ObjectType.Wine);
			template.CreateWine(copy);
			// Removed so the library does not keep it for later runs.
			templates.Remove(template);

			Assert.Equal(wine.Name, copy.Name);
			Assert.Equal(2015, copy.Year);
			Assert.Equal(ColorType.Red, copy.WineColor);
			Assert.Equal(13.5f, copy.Degree);
			Assert.Equal(31f, copy.BuyPrice);
			Assert.Equal("Syrah", copy.Cepage.Name);
			// On the copy the blend is only queued, so it is read from the work queue.
			Assert.Equal(100, copy.AssemblyWorkqueue[0].Item.Percent);
		}

		[Fact]
		public void APairingAddedInTheFoodWindowIsFoundByThePaneBothWaysWithTheBuiltInOnes()
		{
			Open();
			FoodCatalog catalog = m_app.FoodCatalog;
			// The catalog loads apart from this thread; the test waits at most 200 times 50 ms, or
			// 10 seconds.
			for (int i = 0; i < 200 && !catalog.Loaded; i++)
				Thread.Sleep(50);
			// The user's own list starts empty.
			FoodRelationCollection custom = catalog.GetCustomItems();
			// Every custom pair is removed and saved, then the file is reloaded, so only the
			// built-in pairs and the one added here remain.
			while (custom.Count > 0)
				custom.Remove(custom[0]);
			catalog.SaveCustomFile(custom);
			catalog.LoadCustomFileEx();

			IWindow window = m_app.GetWindow(WindowType.Food, null);
			window.Show();
			FoodGridPage page = null;
			// The last food page still open is the one the window just showed.
			foreach (Form open in System.Windows.Forms.Application.OpenForms)
				if (open is FoodGridPage && !open.IsDisposed)
					page = (FoodGridPage)open;
			((IButtonControl)Find<Control>(page, "addButton")).PerformClick();
			// The cells of the new line, as the user fills them in.
			FoodRelation line = (FoodRelation)((FoodRelationCollection)Find<DataGrid>(page).DataSource)[0];
			// The new line is the first, since the custom list is empty.
			line.Name = "Chianti";
			line.DishName = "Lasagnes";
			line.Color = WineColor.Red;
			// Fermer closes the window, which saves the user's pairs.
			((IButtonControl)Find<Control>(page, "btnClose")).PerformClick();
			Assert.True(page.IsDisposed);

			IFoodFinder pane = null;
			for (int i = 0; i < m_app.Explorers.Count; i++)
				if (m_app.Explorers[i] is IFoodFinder)
					pane = (IFoodFinder)m_app.Explorers[i];
			Control control = ((IExplorer)pane).GetControl();
			ListBox found = Find<ListBox>(control, "lstFound");
			ListBox pairs = Find<ListBox>(control, "lstPairs");

			// A built-in pair: the search finds "Bordeaux rouge", whose dishes include the leg of
			// lamb.
			pane.Search("Bordeaux");
			Assert.Equal(new string[] { "Bordeaux rouge" }, Names(found).ToArray());
			Assert.Contains("Gigot d'agneau", Names(pairs));
			pane.Search("chianti");
			Assert.Equal(new string[] { "Lasagnes" }, Names(pairs).ToArray());

			// The other way: the wines of a dish, then only the red ones.
			pane.Search("lasagnes");
			// The dish option turns the search round, listing the wines for the found dish.
			Find<RadioButton>(control, "rbDish").Checked = true;
			Assert.Equal(new string[] { "Chianti" }, Names(pairs).ToArray());
			pane.Search("fromages");
			Find<RadioButton>(control, "rbDish").Checked = true;
			Assert.Equal(new string[] { "Bordeaux rouge", "Vin jaune" }, Names(pairs).ToArray());
			// With red ticked, only the red wines among the pairs stay.
			Find<CheckBox>(control, "chkRed").Checked = true;
			Assert.Equal(new string[] { "Bordeaux rouge" }, Names(pairs).ToArray());
			// Unticked again, since the pane lives on in the shared application.
			Find<CheckBox>(control, "chkRed").Checked = false;
		}

		[Fact]
		public void TheWineWindowsPagesKeepTheirAnchoredPartsInsideOnceScaledToTheFont()
		{
			Open();
			WineWindow1 form;
			IWineWindow window = NewWine(out form);
			// The rack tab is selected so its page is laid out at the form's scale.
			window.TabPage = TabPageType.Rack;

			TabPage rack = Find<TabPage>(form, "tabRack");
			// Each right edge must be positive and no further than the page's client width.
			Assert.InRange(Find<Control>(rack, "txtBottles").Right, 1, rack.ClientSize.Width);
			Assert.InRange(Find<Control>(rack, "panRack").Right, 1, rack.ClientSize.Width);
			window.Cancel();
		}
	}
}
