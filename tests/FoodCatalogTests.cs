/*
 * Tests FoodCatalog, which loads its dish and wine pairings in the background and signals the end
 * with ReadComplete. One test queries the embedded data by food type, text and wine colour. The
 * other switches the current folder to an empty temporary one, writes a custom.txt there and
 * reloads just the user's lines.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using MibeTo.Food.Core;
using Xunit;

namespace MibeTo.Tests
{
	// The catalog reads custom.txt from the current folder, so these tests share one collection.
	[Collection("CurrentDirectory")]
	public class FoodCatalogTests
	{
		private static FoodCatalog LoadCatalog()
		{
			FoodCatalog catalog = new FoodCatalog();
			ManualResetEvent done = new ManualResetEvent(false);
			// The handler is attached before Load so that a completion raised while Load runs is
			// not missed; the wait fails the test after ten seconds.
			catalog.ReadComplete += delegate { done.Set(); };
			catalog.Load();
			Assert.True(done.WaitOne(10000), "the catalog did not finish loading");
			return catalog;
		}

		[Fact]
		public void CatalogAnswersDishesAndTheirWinesFromTheEmbeddedFile()
		{
			FoodCatalog catalog = LoadCatalog();

			FoodItemCollection cheeses = catalog.GetDishesList(FoodType.Cheese, null);
			Assert.Equal(1, cheeses.Count);
			Assert.Equal("Plateau de fromages", cheeses[0].Name);

			// Food types are flags, so SeaFood | Fish searches both kinds, and the text argument
			// narrows the result to one dish.
			FoodItemCollection seaAndFish = catalog.GetDishesList(FoodType.SeaFood | FoodType.Fish, "sole");
			Assert.Equal(1, seaAndFish.Count);

			FoodItemCollection wines = catalog.GetAssociatedWines(WineColor.Red, (DishItem)cheeses[0]);
			Assert.Equal(2, wines.Count);
			Assert.Equal("Bordeaux rouge", wines[0].Name);
			Assert.Equal("Vin jaune", wines[1].Name);
		}

		[Fact]
		public void CustomFileAddsTheUsersLinesAndDropsAnUnknownColour()
		{
			string folder = Path.Combine(Path.GetTempPath(), "food" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			string previous = Environment.CurrentDirectory;
			try
			{
				Environment.CurrentDirectory = folder;
				FoodCatalog catalog = LoadCatalog();
				Assert.Empty(catalog.GetCustomItems());

				// The fields are separated by tabs, with the dish first, the wine third and the
				// colour last. The '#' line adds nothing and the 'violet' line is dropped, which
				// leaves one custom item.
				File.WriteAllText(Path.Combine(folder, "custom.txt"),
					"# mes accords\nCroque-monsieur\tentrées\tBeaujolais\trouge\nTruffes\tentrées\tInconnu\tviolet\n",
					Encoding.Default);
				catalog.LoadCustomFileEx();

				FoodRelationCollection custom = catalog.GetCustomItems();
				Assert.Equal(1, custom.Count);
				Assert.Equal("Croque-monsieur", custom[0].DishName);
				Assert.Equal("Beaujolais", custom[0].Name);
				Assert.Equal(1, catalog.GetDishesList("beaujolais").Count);
			}
			finally
			{
				// The folder is restored in finally so the other tests in the collection see the
				// original folder even after a failure.
				Environment.CurrentDirectory = previous;
				Directory.Delete(folder, true);
			}
		}
	}
}
