using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Windows.Forms;
using MibeTo.Application;
using MibeTo.Application.Layer;
using MibeTo.Food.Core;
using MibeTo.Framework.Core;
using Xunit;

using Assembly = MibeTo.Framework.Core.Assembly;
using FoodExplorerPane = MibeTo.Application.Component.FoodExplorer;
using FoodType = MibeTo.Food.Core.FoodType;

namespace MibeTo.Tests
{
	/// <summary>
	/// The wine form's save, refusal and cancel paths, its picture, the wine templates and the
	/// food pane's lookups.
	/// </summary>
	public class WineTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "wine-" + Guid.NewGuid().ToString("N"));
		private readonly MibeTo.Framework.Core.Application m_cellars = new MibeTo.Framework.Core.Application();
		private readonly List<string> m_messages = new List<string>();

		public WineTests()
		{
			Directory.CreateDirectory(m_folder);
		}

		public void Dispose()
		{
			m_cellars.Close();
			Directory.Delete(m_folder, true);
		}

		#region Fixture

		/// <summary>
		/// The program as the wine form sees it: the open cellar, the resource keys as texts, the
		/// settings, a folder of its own; the messages shown are kept.
		/// </summary>
		private sealed class Program : RealProxy
		{
			private readonly WineTests m_test;
			private readonly ApplicationSettings m_settings = new ApplicationSettings();

			public Program(WineTests test) : base(typeof(IApplication))
			{
				m_test = test;
			}

			public override IMessage Invoke(IMessage msg)
			{
				IMethodCallMessage call = (IMethodCallMessage)msg;
				object result = null;
				switch (call.MethodName)
				{
					case "GetResourceString": result = call.InArgs[0]; break;
					case "get_ActiveCellar": result = m_test.m_cellars.ActiveCellar; break;
					case "get_AppSettings": result = m_settings; break;
					case "get_Path": result = m_test.m_folder + Path.DirectorySeparatorChar; break;
					case "ShowMessage":
						m_test.m_messages.Add((string)call.InArgs[1]);
						result = DialogResult.OK;
						break;
				}
				Type type = ((MethodInfo)call.MethodBase).ReturnType;
				if (result == null && type.IsValueType && type != typeof(void))
				{
					result = Activator.CreateInstance(type);
				}
				return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
			}
		}

		private IApplication NewApplication()
		{
			return (IApplication)new Program(this).GetTransparentProxy();
		}

		private Cellar Create()
		{
			string path = Path.Combine(m_folder, "cave.oc");
			m_cellars.Create(path, null, "Cave", "Sous la maison");
			m_cellars.Open(path);
			return m_cellars.ActiveCellar;
		}

		private Cellar Reopen()
		{
			m_cellars.Close();
			m_cellars.Open(Path.Combine(m_folder, "cave.oc"));
			return m_cellars.ActiveCellar;
		}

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

		private static Wine Single(Cellar cellar)
		{
			ObjectCollection wines = cellar.GetCollection(ObjectType.Wine);
			Assert.Equal(1, wines.Count);
			return (Wine)wines[0];
		}

		private static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true)[0];
		}

		private static List<string> Names(ListBox list)
		{
			List<string> names = new List<string>();
			foreach (FoodItem item in list.Items)
			{
				names.Add(item.Name);
			}
			return names;
		}

		#endregion

		[Fact]
		public void WineSavedThroughTheFormIsStoredWithItsNotePurchaseBlendAndSlot()
		{
			Cellar cellar = Create();
			Rack rack = NewRack(cellar);
			TypeOfWine merlot = NewGrape(cellar, "Merlot");
			IApplication app = NewApplication();
			Wine wine = (Wine)cellar.CreateItem(ObjectType.Wine);

			using (WineWindow1 form = new WineWindow1(app, wine))
			{
				wine.Name = "Pomerol";
				wine.Year = 2009;
				wine.WineColor = ColorType.Red;
				wine.BuyPrice = 24.5f;
				wine.GeneralNote = 4;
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
				wine.RackItemWorkqueue.Set(WorkqueueItemType.Add, rack.Get(1, 0));
				Assert.Equal("Pomerol (2009)", form.Text);
				Assert.True(form.HasChanges());

				Assert.True(form.SaveWine(false));

				Assert.False(form.HasChanges());
			}

			Wine back = Single(Reopen());
			Assert.Equal("Pomerol", back.Name);
			Assert.Equal(2009, back.Year);
			Assert.Equal(4, back.GeneralNote);
			Assert.Equal("Ouverture", ((Note)back.Notes[0]).Name);
			Assert.Equal(6, ((PurchaseSales)back.Purchases[0]).PurchaseBottles);
			Assert.Equal("Merlot", ((Assembly)back.Assemblies[0]).Cepage.Name);
			Assert.Equal(80, ((Assembly)back.Assemblies[0]).Percent);
			Assert.Equal(1, back.RackItems.Count);
			Assert.Same(back, back.RackItems[0].Wine);
		}

		[Fact]
		public void WineWithNoNameIsRefusedAndNotStored()
		{
			Cellar cellar = Create();
			Wine wine = (Wine)cellar.CreateItem(ObjectType.Wine);

			using (WineWindow1 form = new WineWindow1(NewApplication(), wine))
			{
				wine.Name = "   ";
				wine.Year = 2012;

				Assert.False(form.SaveWine(false));
				Assert.Equal("WIN_NEW", form.Text);
			}

			Assert.Equal(new string[] { "WIN_NAME_REQUIRED" }, m_messages.ToArray());
			Assert.Equal(0, Reopen().GetCollection(ObjectType.Wine).Count);
		}

		[Fact]
		public void CancelPutsBackTheSavedValuesAndDropsTheQueuedChildren()
		{
			Cellar cellar = Create();
			Wine wine = (Wine)cellar.CreateItem(ObjectType.Wine);
			wine.Name = "Sancerre";
			wine.Save();

			WineWindow1 form = new WineWindow1(NewApplication(), wine);
			wine.Name = "Sancerre rouge";
			wine.NoteWorkqueue.Set(WorkqueueItemType.Add, (Note)cellar.CreateItem(ObjectType.Note));
			form.CancelChanges();

			Assert.Equal("Sancerre", wine.Name);
			Assert.Equal(0, wine.NoteWorkqueue.Count);
			Assert.Equal("Sancerre", Single(Reopen()).Name);
		}

		[Fact]
		public void PictureIsStoredWithTheWineAndATooLargeFileIsRefused()
		{
			Cellar cellar = Create();
			Wine wine = (Wine)cellar.CreateItem(ObjectType.Wine);
			string picture = Path.Combine(m_folder, "label.png");
			using (Bitmap bitmap = new Bitmap(40, 30))
			{
				bitmap.SetPixel(3, 4, Color.Red);
				bitmap.Save(picture, ImageFormat.Png);
			}
			string large = Path.Combine(m_folder, "large.jpg");
			File.WriteAllBytes(large, new byte[MibeTo.Framework.Core.Image.MaxFileLength + 1]);
			string text = Path.Combine(m_folder, "label.txt");
			File.WriteAllText(text, "pas une image");

			using (WineWindow1 form = new WineWindow1(NewApplication(), wine))
			{
				wine.Name = "Chinon";
				form.SetWineImage(large);
				form.SetWineImage(text);
				Assert.False(wine.HasImage());
				form.SetWineImage(picture);
				Assert.True(form.SaveWine(false));
			}

			Assert.Equal(new string[] { "WIN_IMAGE_TOO_BIG", "WIN_IMAGE_BAD_FORMAT" }, m_messages.ToArray());
			Wine back = Single(Reopen());
			Assert.True(back.HasImage());
			using (System.Drawing.Image image = back.Image.GetImage())
			{
				Assert.Equal(40, image.Width);
				Assert.Equal(Color.Red.ToArgb(), ((Bitmap)image).GetPixel(3, 4).ToArgb());
			}
		}

		[Fact]
		public void TemplateMadeFromAWineFillsANewWineWithTheSameValues()
		{
			Cellar cellar = Create();
			TypeOfWine syrah = NewGrape(cellar, "Syrah");
			Wine wine = (Wine)cellar.CreateItem(ObjectType.Wine);
			wine.Name = "Cornas";
			wine.Year = 2015;
			wine.WineColor = ColorType.Red;
			wine.Degree = 13.5f;
			wine.BuyPrice = 31f;
			wine.Cepage = syrah;
			wine.Food = MibeTo.Framework.Core.FoodType.RedMeat;
			wine.Save();
			Assembly blend = (Assembly)cellar.CreateItem(ObjectType.Assembly);
			blend.Cepage = syrah;
			blend.Percent = 100;
			wine.AssemblyWorkqueue.Set(WorkqueueItemType.Add, blend);
			wine.AssemblyWorkqueue.Apply();
			IApplication app = NewApplication();

			new WineTemplateManager(app).Create(wine);
			// The library is read again from its folder, as at the next start.
			WineTemplateManager templates = new WineTemplateManager(app);
			Wine copy = (Wine)cellar.CreateItem(ObjectType.Wine);
			templates[0].CreateWine(copy);

			Assert.Equal(1, templates.Count);
			Assert.Equal("Cornas (2015)", templates[0].Name);
			Assert.Equal("Cornas", copy.Name);
			Assert.Equal(2015, copy.Year);
			Assert.Equal(ColorType.Red, copy.WineColor);
			Assert.Equal(13.5f, copy.Degree);
			Assert.Equal(31f, copy.BuyPrice);
			Assert.Equal("Syrah", copy.Cepage.Name);
			Assert.Equal(MibeTo.Framework.Core.FoodType.RedMeat, copy.Food);
			Assert.Equal(1, copy.AssemblyWorkqueue.Count);
			Assert.Equal(100, copy.AssemblyWorkqueue[0].Item.Percent);
		}

		[Fact]
		public void FoodPaneFindsTheBuiltInPairingsAndACustomOneWrittenToTheCustomFile()
		{
			FoodCatalog catalog = new FoodCatalog();
			catalog.CustomFileName = Path.Combine(m_folder, "custom.txt");
			ManualResetEvent done = new ManualResetEvent(false);
			catalog.ReadComplete += delegate { done.Set(); };
			catalog.Load();
			Assert.True(done.WaitOne(10000), "the catalog did not finish loading");
			// A new line of the food editor: pasta, for every colour.
			FoodRelationCollection custom = catalog.GetCustomItems();
			custom.Add(new FoodRelation(new DishItem(Guid.NewGuid().ToString(), "Lasagnes", FoodType.Pasta), new WineItem(Guid.NewGuid().ToString(), "Chianti", WineColor.All)));
			catalog.SaveCustomFile(custom);
			catalog.LoadCustomFileEx();

			using (FoodExplorerPane pane = new FoodExplorerPane())
			{
				pane.SetApplication(NewApplication());
				pane.SetCatalog(catalog);
				ListBox found = Find<ListBox>(pane, "lstFound");
				ListBox pairs = Find<ListBox>(pane, "lstPairs");

				pane.SetSearchString("Bordeaux");
				Assert.Equal(new string[] { "Bordeaux rouge" }, Names(found).ToArray());
				Assert.Contains("Plateau de fromages", Names(pairs));
				Assert.Contains("Gigot d'agneau", Names(pairs));

				pane.SetSearchString("chianti");
				Assert.Equal(new string[] { "Lasagnes" }, Names(pairs).ToArray());

				// The other way: the wines of a dish, then only the red ones.
				pane.SetSearchString("lasagnes");
				Find<RadioButton>(pane, "rbDish").Checked = true;
				Assert.Equal(new string[] { "Lasagnes" }, Names(found).ToArray());
				Assert.Equal(new string[] { "Chianti" }, Names(pairs).ToArray());
				pane.SetSearchString("fromages");
				Find<RadioButton>(pane, "rbDish").Checked = true;
				Assert.Equal(new string[] { "Bordeaux rouge", "Vin jaune" }, Names(pairs).ToArray());
				Find<CheckBox>(pane, "chkRed").Checked = true;
				Assert.Equal(new string[] { "Bordeaux rouge" }, Names(pairs).ToArray());
			}
		}
	}
}
