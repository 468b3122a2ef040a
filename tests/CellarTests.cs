/*
 * Round-trip tests of the cellar file. Each test builds a cellar at its own temporary path through
 * one shared Application and changes it. It then closes and reopens the file through Reopen, so
 * the assertions read what was written to disk. Create has to run first in a test, because Reopen
 * and Single expect an existing file and an active cellar. Dispose closes the application and
 * deletes every temporary file whose name starts with the cellar's base name.
 */
using System;
using System.Drawing;
using System.IO;
using MibeTo.Framework;
using MibeTo.Framework.Core;
using MibeTo.Framework.Filter;
using Xunit;

namespace MibeTo.Tests
{
	public class CellarTests : IDisposable
	{
		/// <summary>
		/// The path is unique per test instance, since xUnit creates a new instance for each test,
		/// so no two tests share a cellar file; the "N" format gives 32 hex digits with no dashes.
		/// </summary>
		private readonly string m_path = Path.Combine(Path.GetTempPath(), "cellar-" + Guid.NewGuid().ToString("N") + ".oc");
		private readonly MibeTo.Framework.Core.Application m_app = new MibeTo.Framework.Core.Application();

		public void Dispose()
		{
			m_app.Close();
			// The pattern is the base name plus '*', so it matches the cellar file itself and the
			// side files that tests write as m_path plus a suffix (.png, .vinoXml, .bak).
			foreach (string f in Directory.GetFiles(Path.GetTempPath(), Path.GetFileNameWithoutExtension(m_path) + "*"))
			{
				File.Delete(f);
			}
		}

		private Cellar Create()
		{
			// Open follows Create so that ActiveCellar refers to the newly created file.
			m_app.Create(m_path, null, "Ma cave", "Sous la maison");
			m_app.Open(m_path);
			return m_app.ActiveCellar;
		}

		private Cellar Reopen()
		{
			// Closing and opening again makes later assertions run against a cellar loaded from
			// the file rather than the objects of the previous session.
			m_app.Close();
			m_app.Open(m_path);
			return m_app.ActiveCellar;
		}

		/// <summary>
		/// Creates and saves a wine with only a name, a year and a colour, for tests that need a
		/// stored wine but not its other fields.
		/// </summary>
		private static Wine NewWine(Cellar cellar, string name, ushort year, ColorType color)
		{
			Wine wine = (Wine)cellar.CreateItem(ObjectType.Wine);
			wine.Name = name;
			wine.Year = year;
			wine.WineColor = color;
			wine.Save();
			return wine;
		}

		/// <summary>
		/// Reads collection 10 and casts its lone entry to Wine, failing the test unless the
		/// collection holds exactly one item.
		/// </summary>
		private static Wine Single(Cellar cellar)
		{
			ObjectCollection wines = cellar.GetCollection(10);
			Assert.Equal(1, wines.Count);
			return (Wine)wines[0];
		}

		/// <summary>
		/// Builds a wine with plain fields, a flag-combined Food value, two links and one child in
		/// each of three workqueues, then checks every value after reopening. The note, purchase
		/// and blend are never saved on their own, so the test relies on Apply to store them.
		/// </summary>
		[Fact]
		public void WineWithItsLinksAndChildrenComesBackAfterReopening()
		{
			Cellar cellar = Create();
			// Linked objects are saved before the wine that points at them is saved.
			Country country = (Country)cellar.CreateItem(ObjectType.Country);
			country.Name = "France";
			country.Save();
			TypeOfWine grape = (TypeOfWine)cellar.CreateItem(ObjectType.Cepage);
			grape.Name = "Merlot";
			grape.Save();
			Owner owner = (Owner)cellar.CreateItem(ObjectType.Owner);
			owner.Name = "Château Test";
			owner.Email = "cave@example.org";
			owner.Save();

			Wine wine = (Wine)cellar.CreateItem(ObjectType.Wine);
			wine.Name = "Margaux";
			wine.Reference = "R-12";
			wine.Year = 2005;
			wine.WineColor = ColorType.Rosy;
			wine.Food = FoodType.Cheese | FoodType.RedMeat;
			wine.Degree = 13.5f;
			wine.Cuvee = "Grande cuvee";
			wine.Country = country;
			wine.Owner = owner;
			wine.Save();

			Note note = (Note)cellar.CreateItem(ObjectType.Note);
			note.Name = "Première dégustation";
			note.Comment = "Souple";
			// Set queues the addition on the wine's workqueue and Apply carries it out.
			wine.NoteWorkqueue.Set(WorkqueueItemType.Add, note);
			wine.NoteWorkqueue.Apply();
			PurchaseSales purchase = (PurchaseSales)cellar.CreateItem(ObjectType.PurchaseSales);
			purchase.Price = 12.5f;
			purchase.PurchaseBottles = 6;
			wine.PurchaseWorkqueue.Set(WorkqueueItemType.Add, purchase);
			wine.PurchaseWorkqueue.Apply();
			Assembly blend = (Assembly)cellar.CreateItem(ObjectType.Assembly);
			blend.Cepage = grape;
			blend.Percent = 60;
			wine.AssemblyWorkqueue.Set(WorkqueueItemType.Add, blend);
			wine.AssemblyWorkqueue.Apply();

			cellar = Reopen();
			Assert.Equal("Ma cave", cellar.Name);
			Wine back = Single(cellar);
			Assert.Equal("Margaux", back.Name);
			Assert.Equal("R-12", back.Reference);
			Assert.Equal(2005, back.Year);
			Assert.Equal(FoodType.Cheese | FoodType.RedMeat, back.Food);
			// WineColor was set to ColorType.Rosy; checking the string form also covers the
			// mapping from colour to name.
			Assert.Equal("Rosy", back.WineColorString);
			Assert.Equal(13.5f, back.Degree);
			Assert.Equal("Grande cuvee", back.Cuvee);
			Assert.Equal("France", back.Country.Name);
			Assert.Equal("cave@example.org", back.Owner.Email);
			Assert.Equal("Château Test", back.Owner.Name);
			Assert.Equal(DateTime.Today, back.CreateTime.Date);
			Assert.Equal("Première dégustation", ((Note)back.Notes[0]).Name);
			Assert.Equal("Souple", ((Note)back.Notes[0]).Comment);
			Assert.Equal(6, ((PurchaseSales)back.Purchases[0]).PurchaseBottles);
			Assert.Equal(12.5f, ((PurchaseSales)back.Purchases[0]).Price);
			Assert.Equal("Merlot", ((Assembly)back.Assemblies[0]).Cepage.Name);
			Assert.Equal(60, ((Assembly)back.Assemblies[0]).Percent);
		}

		[Fact]
		public void BottlePutInARackSlotStaysThereUntilConsumed()
		{
			Cellar cellar = Create();
			Wine wine = NewWine(cellar, "Chablis", 2010, ColorType.White);
			RackBuilder builder = new RackBuilder(cellar);
			builder.SetRackName("Cave A");
			builder.SetRowsSize(2);
			builder.SetColumnsSize(3);
			// A slot is created for rows 0-1 and columns 0-2, which gives the six items checked as
			// rack.Count after reopening.
			for (byte row = 0; row < 2; row++)
				for (byte column = 0; column < 3; column++)
					builder.CreateRackItem(row, column);
			Assert.True(builder.Save());
			builder.Close();
			// The same index pair (2, 1) is checked with ExistWine after reopening, while (1, 1)
			// must stay empty.
			wine.RackItemWorkqueue.Set(WorkqueueItemType.Add, builder.Rack.Get(2, 1));
			wine.RackItemWorkqueue.Apply();
			TrackerBuilder tracker = new TrackerBuilder(cellar);
			tracker.SetWine(wine);
			tracker.SetCompareValue(1);
			tracker.Save();
			Assert.Equal(IndicatorType.Red, tracker.Tracker.Indicator);

			cellar = Reopen();
			Rack rack = (Rack)cellar.GetCollection(ObjectType.Rack)[0];
			wine = Single(cellar);
			Assert.Equal("Cave A", rack.Name);
			Assert.Equal(6, rack.Count);
			Assert.True(rack.ExistWine(2, 1));
			Assert.False(rack.ExistWine(1, 1));
			Assert.Single(wine.RackItems);
			// Assert.Same shows the reopened cellar hands out one instance per record: the slot's
			// parent is the very rack read from the collection, and the tracker's wine is the
			// object returned by Single.
			Assert.Same(rack, wine.RackItems[0].Parent);
			Assert.Equal("BC", wine.RackItems[0].GetLegend());
			Tracker reopened = (Tracker)cellar.GetCollection(ObjectType.Tracker)[0];
			Assert.Same(wine, reopened.Wine);

			// Consume frees the slot in both the wine and the rack at once, with no Save call; the
			// reopen that follows shows the removal was also written.
			wine.RackItems[0].Consume();
			Assert.Empty(wine.RackItems);
			Assert.False(rack.ExistWine(2, 1));
			cellar = Reopen();
			Assert.Empty(Single(cellar).RackItems);
			Assert.True(((Rack)cellar.GetCollection(ObjectType.Rack)[0]).IsEmpty);
		}

		/// <summary>
		/// The record is saved under a longer name, yet the file keeps its length, so the update is
		/// not appended. Deleting the wine also removes its note, so neither uid resolves after
		/// reopening.
		/// </summary>
		[Fact]
		public void UpdateRewritesInPlaceAndDeleteDropsTheRecord()
		{
			Cellar cellar = Create();
			Wine kept = NewWine(cellar, "Margaux", 2005, ColorType.Red);
			Wine gone = NewWine(cellar, "Chablis", 2010, ColorType.White);
			Note note = (Note)cellar.CreateItem(ObjectType.Note);
			gone.NoteWorkqueue.Set(WorkqueueItemType.Add, note);
			gone.NoteWorkqueue.Apply();
			long length = new FileInfo(m_path).Length;

			kept.Name = "Margaux 2";
			kept.Save();
			Assert.Equal(length, new FileInfo(m_path).Length);
			// The uids are read before Delete so the records can still be looked up by id after
			// reopening.
			string wineUid = gone.SystemUID, noteUid = note.SystemUID;
			gone.Delete();

			cellar = Reopen();
			Assert.Equal("Margaux 2", Single(cellar).Name);
			// Get returns null for a uid with no record; the missing note shows that deleting the
			// wine also removed its child.
			Assert.Null(cellar.Get(ObjectType.Wine, wineUid));
			Assert.Null(cellar.Get(ObjectType.Note, noteUid));
		}

		/// <summary>
		/// Two racks are put on a map and the entry added first is brought to front. After
		/// reopening, entry 0 is 'Rack 1' at X 10 and entry 1 is 'Rack 0', so bringing an entry to
		/// front moves it to the end of the list.
		/// </summary>
		[Fact]
		public void MapOfTwoRacksAndAPictureAreStoredAndReadBack()
		{
			Cellar cellar = Create();
			Map map = (Map)cellar.CreateItem(ObjectType.Map);
			map.Name = "Sous-sol";
			for (int i = 0; i < 2; i++)
			{
				RackBuilder builder = new RackBuilder(cellar);
				builder.SetRackName("Rack " + i);
				builder.Save();
				MapRackInfo info = new MapRackInfo(map);
				info.Rack = builder.Rack;
				// i = 0 gives X 0 and i = 1 gives X 10, and both entries get a width of 300.
				info.X = (ushort)(10 * i);
				info.Width = 300;
				map.Add(info);
			}
			((MapRackInfo)map.GetMaps()[0]).BringToFront();
			map.Save();

			string picture = m_path + ".png";
			// The 7 x 5 PNG is written next to the cellar file, so the pattern in Dispose deletes
			// it.
			using (Bitmap bitmap = new Bitmap(7, 5))
				bitmap.Save(picture, System.Drawing.Imaging.ImageFormat.Png);
			MibeTo.Framework.Core.Image image = (MibeTo.Framework.Core.Image)cellar.CreateItem(ObjectType.Image);
			image.SetPath(picture);
			image.Save();
			Wine wine = NewWine(cellar, "Margaux", 2005, ColorType.Red);
			wine.Image = image;
			wine.Save();

			cellar = Reopen();
			map = (Map)cellar.GetCollection(ObjectType.Map)[0];
			Assert.Equal("Sous-sol", map.Name);
			Assert.Equal(2, map.Count);
			MapRackInfo first = (MapRackInfo)map.GetMaps()[0];
			MapRackInfo last = (MapRackInfo)map.GetMaps()[1];
			Assert.Equal("Rack 1", first.Rack.Name);
			Assert.Equal(10, first.X);
			Assert.Equal("Rack 0", last.Rack.Name);
			Assert.Equal(300, last.Width);
			// IsValid follows the linked rack: deleting 'Rack 0' turns it false without touching
			// the map entry.
			Assert.True(last.IsValid);
			last.Rack.Delete();
			Assert.False(last.IsValid);
			using (System.Drawing.Image back = Single(cellar).Image.GetImage())
			{
				Assert.Equal(7, back.Width);
				Assert.Equal(5, back.Height);
			}
		}

		/// <summary>
		/// Find matches words regardless of case ('margaux' finds 'Margaux'), a leading minus
		/// excludes a word, and two words return the wines that match either one. NameFilter
		/// matches on part of the name.
		/// </summary>
		[Fact]
		public void FindReturnsTheMatchingWinesOnly()
		{
			Cellar cellar = Create();
			Wine margaux = NewWine(cellar, "Margaux", 2005, ColorType.Red);
			Wine chablis = NewWine(cellar, "Chablis", 2010, ColorType.White);

			WineResults found = cellar.Find("margaux");
			Assert.Equal(1, found.Count);
			Assert.Same(margaux, found[0].Wine);
			found = cellar.Find("-margaux");
			Assert.Equal(1, found.Count);
			Assert.Same(chablis, found[0].Wine);
			Assert.Equal(2, cellar.Find("margaux chablis").Count);
			Assert.True(new NameFilter("Chab").Match(chablis));
			Assert.False(new NameFilter("Chab").Match(margaux));
		}

		[Fact]
		public void OpeningChecksVersionReadOnlyAndFormat()
		{
			Create();
			m_app.Close();
			using (FileStream fs = new FileStream(m_path, FileMode.Open))
			{
				// The major version follows the 4-byte record header and the 4-byte uid.
				fs.Seek(8, SeekOrigin.Begin);
				// Writing 9 as the major version makes Open raise MisMatchVersion and leave no
				// active cellar, while IsValidMibeToFile still accepts the file, so that check
				// does not look at the version.
				fs.WriteByte(9);
			}
			bool raised = false;
			m_app.MisMatchVersion += delegate { raised = true; };
			m_app.Open(m_path);
			Assert.True(raised);
			Assert.Null(m_app.ActiveCellar);
			Assert.True(MibeTo.Framework.Core.Application.IsValidMibeToFile(m_path));

			bool readOnly = false;
			m_app.ReadOnlyChange += delegate { readOnly = true; };
			// Create replaces the patched file with a fresh cellar named 'Lecture' before the file
			// is marked read-only.
			m_app.Create(m_path, null, "Lecture", "");
			File.SetAttributes(m_path, FileAttributes.ReadOnly);
			m_app.Open(m_path);
			Assert.True(readOnly);
			Assert.Equal("Lecture", m_app.ActiveCellar.Name);
			// The attribute is reset so the later write and the file deletion in Dispose can
			// succeed.
			File.SetAttributes(m_path, FileAttributes.Normal);

			// For plain text, IsValidMibeToFile returns false and Open throws InvalidDataException
			// instead of raising an event.
			File.WriteAllText(m_path, "not a cellar at all");
			Assert.False(MibeTo.Framework.Core.Application.IsValidMibeToFile(m_path));
			Assert.Throws<InvalidDataException>(() => m_app.Open(m_path));
		}

		/// <summary>
		/// SaveAs with FileType.VinoXml exports one wine, including its linked owner's city, and
		/// CreateBackup writes a byte-for-byte copy of the cellar file.
		/// </summary>
		[Fact]
		public void SaveAsWritesVinoXmlAndBackupCopiesTheFile()
		{
			Cellar cellar = Create();
			Wine wine = NewWine(cellar, "Margaux", 2005, ColorType.Red);
			Owner owner = (Owner)cellar.CreateItem(ObjectType.Owner);
			owner.Name = "Domaine X";
			owner.City = "Pauillac";
			owner.Save();
			wine.Owner = owner;
			string xml = m_path + ".vinoXml";
			cellar.SaveAs(xml, wine, FileType.VinoXml);
			string text = File.ReadAllText(xml);
			Assert.Contains("<name>Margaux</name>", text);
			Assert.Contains("<year>2005</year>", text);
			Assert.Contains("http://www.vinoxml.org/XMLschema", text);
			Assert.Contains("<city>Pauillac</city>", text);

			string backup = m_path + ".bak";
			cellar.CreateBackup(backup, true);
			Assert.Equal(File.ReadAllBytes(m_path), File.ReadAllBytes(backup));
		}
	}
}
