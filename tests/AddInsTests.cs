using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MibeTo.Application;
using MibeTo.Framework.Core;
using Xunit;

namespace MibeTo.Tests
{
	/// <summary>
	/// The add-ins as the solution builds them into the program's folders (AddIns, Renderers),
	/// loaded by the program's own managers into the started program.
	/// </summary>
	[Collection("app")]
	public class AddInsTests
	{
		private static readonly string[] RendererNames = {
			"Rendu Raldenor", "Rendu Raldenor par rangé", "Rendu Raldenor (OoOoOo)", "Rendu Raldenor (oOoOoO)",
			"Rendu Raldenor alternance (oOoOoO)", "Rendu Raldenor alternance (OoOoOo)",
			"Rendu Raldenor, magnums et caisses", "Rendu Raldenor, magnums, caisses, alerte et suivi", "Rendu Magnum" };

		private readonly OCApplication m_app;

		public AddInsTests(AppFixture fixture)
		{
			m_app = fixture.App;
			m_app.Close();
		}

		/// <summary>
		/// A folder of the program's output (002_MibeToApplication/bin/Debug/) for the tests' own
		/// configuration (tests/bin/Debug/).
		/// </summary>
		internal static string Built(string folder)
		{
			DirectoryInfo output = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
			return Path.Combine(output.Parent.Parent.Parent.FullName, "002_MibeToApplication", "bin", output.Name, folder);
		}

		private CellarRendererManager LoadRenderers()
		{
			CellarRendererManager renderers = new CellarRendererManager(m_app);
			renderers.Load(Built("Renderers"));
			return renderers;
		}

		[Fact]
		public void TheAddInManagerLoadsTheBuiltAddInsAndRegistersEachOnesMenu()
		{
			AddInManager addIns = new AddInManager(m_app);
			MenuItem menu = new MenuItem("Compléments");
			addIns.Load(Built("AddIns"), menu);
			try
			{
				Assert.Equal(addIns.Count, menu.MenuItems.Count);
				List<string> captions = new List<string>();
				foreach (MenuItem item in menu.MenuItems)
				{
					captions.Add(item.Text);
					// A caption without commands is shown disabled.
					if (item.Text == "Ouverture automatique chargée" || item.Text == "Complément Petitcaviste chargé.")
					{
						Assert.False(item.Enabled);
					}
				}
				Assert.Contains("Ouverture automatique chargée", captions);
				Assert.Contains("Complément Petitcaviste chargé.", captions);
			}
			finally
			{
				addIns.SendCloseMessage();
			}
		}

		[Fact]
		public void TheRendererManagerListsTheAddInRenderersAfterTheBuiltInOnes()
		{
			CellarRendererManager renderers = LoadRenderers();
			List<string> names = new List<string>();
			for (int i = 3; i < renderers.Count; i++)
			{
				names.Add(renderers[i].GetName());
			}
			Assert.Equal(RendererNames.Length, names.Count);
			foreach (string name in RendererNames)
			{
				Assert.Contains(name, names);
			}
		}

		private static void Bottle(Cellar cellar, RackItem slot, BottleType type)
		{
			Wine wine = (Wine)cellar.CreateItem(ObjectType.Wine);
			wine.Name = "Margaux";
			wine.WineColor = ColorType.Red;
			wine.BottleType = type;
			wine.Save();
			wine.RackItemWorkqueue.Set(WorkqueueItemType.Add, slot);
			wine.RackItemWorkqueue.Apply();
		}

		/// <summary>
		/// The pixels of the colour drawn inside the slot, as the renderer finds the slot.
		/// </summary>
		private static int Pixels(ICellarRenderer renderer, Bitmap bitmap, RackItem slot, Color colour)
		{
			int count = 0;
			for (int x = 0; x < bitmap.Width; x++)
			{
				for (int y = 0; y < bitmap.Height; y++)
				{
					if (bitmap.GetPixel(x, y).ToArgb() == colour.ToArgb() && renderer.GetItemAt(new Point(x, y)) == slot)
					{
						count++;
					}
				}
			}
			return count;
		}

		[Fact]
		public void TheMagnumRendererDrawsAMagnumSlotLargerThanAStandardOne()
		{
			CellarRendererManager renderers = LoadRenderers();
			ICellarRenderer renderer = null;
			for (int i = 0; i < renderers.Count; i++)
			{
				if (renderers[i].GetName() == "Rendu Magnum") renderer = renderers[i];
			}
			Assert.NotNull(renderer);

			m_app.Open(AppFixture.NewCellar("magnum"));
			Cellar cellar = m_app.ActiveCellar;
			BottleType magnum = (BottleType)cellar.CreateItem(ObjectType.BottleType);
			magnum.Name = "Magnum";
			magnum.Save();
			RackBuilder builder = new RackBuilder(cellar);
			builder.SetRackName("A");
			builder.SetRowsSize(1);
			builder.SetColumnsSize(2);
			builder.CreateRackItem(0, 0);
			builder.CreateRackItem(0, 1);
			builder.Save();
			builder.Close();
			Rack rack = builder.Rack;
			Bottle(cellar, rack.Get(0, 0), magnum);
			Bottle(cellar, rack.Get(1, 0), null);

			using (Bitmap bitmap = new Bitmap(160, 100))
			{
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					g.Clear(Color.White);
					renderer.Draw(g, new Rectangle(0, 0, 160, 100), rack, null, null, RendererMode.Window);
				}
				Color red = Utility.GetWineColor(rack.Get(0, 0).Wine);
				int standard = Pixels(renderer, bitmap, rack.Get(1, 0), red);
				Assert.True(standard > 0);
				Assert.True(Pixels(renderer, bitmap, rack.Get(0, 0), red) > standard);
			}
			m_app.Close();
		}

		[Fact]
		public void AutoOpenStoresTheOpenedCellarAndOpensItAtTheNextStart()
		{
			// The program's own add-in folder, which the next start reads.
			string folder = Path.Combine(m_app.Path, "AddIns");
			string dll = Path.Combine(folder, "MibeTo.AddIn.AutoOpen.dll");
			Directory.CreateDirectory(folder);
			File.Copy(Path.Combine(Built("AddIns"), "MibeTo.AddIn.AutoOpen.dll"), dll, true);
			AddInManager addIns = new AddInManager(m_app);
			OCApplication next = null;
			try
			{
				addIns.Load(folder, new MenuItem());
				string path = AppFixture.NewCellar("auto");
				m_app.Open(path);
				Assert.Equal(path, m_app.AppSettings["AddIn"]["Auto"]);
				m_app.Close();
				// Saved as the program saves its settings on quitting.
				m_app.AppSettings.Save();

				next = AppFixture.Start();
				Assert.NotNull(next.ActiveCellar);
				Assert.Equal(path, next.ActiveCellar.FilePath);
			}
			finally
			{
				addIns.SendCloseMessage();
				if (next != null)
				{
					next.Close();
					next.Quit();
				}
				File.Delete(dll);
			}
		}
	}
}
