/*
 * Drives CSV imports from start to end. Load writes the text to a temporary file, opens a
 * CSVDocument on the active cellar and maps each source position to a clone of the available
 * column with that name. Process writes wines into the cellar, and Reopen reloads it from disk for
 * the assertions. The second class loads the built wizard add-in into the shared application and
 * clicks its File menu entry, answering the dialogs it raises.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using MibeTo.Application;
using MibeTo.Framework.Core;
using MibeTo.Import.Framework;
using Xunit;

namespace MibeTo.Tests
{
	/// <summary>
	/// Imports through the import framework's own document and columns into a real cellar, as the
	/// wizard's steps 2 and 3 do: each source column gets a clone of the available column of the
	/// same name, then Process runs.
	/// </summary>
	public class ImportTests : IDisposable
	{
		/// <summary>
		/// There are twelve semicolon-separated headings, and MAPPING names the import column for
		/// each one in the same order, so field i of a row feeds MAPPING[i].
		/// </summary>
		private const string HEADER = "Nom;Millésime;Couleur;Région;Producteur;Ville;Fournisseur;Date;Prix;Quantité;Casier;Case";
		private static readonly string[] MAPPING = {
			Res.COL_WINE_NAME, Res.COL_WINE_YEAR, Res.COL_WINE_COLOR, Res.COL_WINE_AREA,
			Res.COL_WINE_OWNER_NAME, Res.COL_WINE_OWNER_CITY, Res.COL_WINE_PURCHASE_PROVIDER_NAME,
			Res.COL_WINE_PURCHASE_DATE, Res.COL_WINE_PURCHASE_UNIT_PRICE, Res.COL_WINE_PURCHASE_PURCHASED,
			Res.COL_WINE_RACK, Res.COL_WINE_RACK_ITEM };

		private readonly string m_path = Path.Combine(Path.GetTempPath(), "import-" + Guid.NewGuid().ToString("N") + ".oc");
		private readonly string m_csv = Path.Combine(Path.GetTempPath(), "import-" + Guid.NewGuid().ToString("N") + ".csv");
		private readonly MibeTo.Framework.Core.Application m_app = new MibeTo.Framework.Core.Application();

		/// <summary>
		/// Each test starts with a new cellar file opened as the active cellar, which CSVDocument
		/// writes into.
		/// </summary>
		public ImportTests()
		{
			m_app.Create(m_path, null, "Ma cave", "Sous la maison");
			m_app.Open(m_path);
		}

		public void Dispose()
		{
			m_app.Close();
			File.Delete(m_csv);
			foreach (string f in Directory.GetFiles(Path.GetTempPath(), Path.GetFileNameWithoutExtension(m_path) + "*"))
			{
				File.Delete(f);
			}
		}

		/// <summary>
		/// Writes the source file, opens it and maps its columns in order (null leaves one out).
		/// </summary>
		private CSVDocument Load(string text, params string[] mapping)
		{
			File.WriteAllText(m_csv, text, Encoding.Default);
			CSVDocument doc = new CSVDocument(m_app.ActiveCellar, m_csv);
			Assert.True(doc.Open());
			for (int i = 0; i < mapping.Length; i++)
			{
				for (int j = 0; j < doc.AvailableColumns.Count; j++)
				{
					if (doc.AvailableColumns[j].Name == mapping[i])
					{
						IColumn column = doc.AvailableColumns[j].Clone();
						// The index is the source position i, not j, which ties this column to the
						// i-th field of every row; the mapping order must therefore match the
						// file's field order.
						column.Index = i;
						doc.Columns.Add(column);
					}
				}
			}
			Assert.Equal(mapping.Length, doc.Columns.Count);
			return doc;
		}

		private Cellar Reopen()
		{
			m_app.Close();
			m_app.Open(m_path);
			return m_app.ActiveCellar;
		}

		private static Wine Find(Cellar cellar, string name)
		{
			ObjectCollection wines = cellar.GetCollection((ushort)ObjectType.Wine);
			for (int i = 0; i < wines.Count; i++)
			{
				if (((Wine)wines[i]).Name == name)
					return (Wine)wines[i];
			}
			return null;
		}

		private static Rack FindRack(Cellar cellar, string name)
		{
			ObjectCollection racks = cellar.GetCollection((ushort)ObjectType.Rack);
			for (int i = 0; i < racks.Count; i++)
			{
				// Names are trimmed before comparing, and the comparison is case-sensitive even
				// though the import merged 'Cave nord' and 'cave nord' into one rack.
				if (((Rack)racks[i]).Name.Trim() == name)
					return (Rack)racks[i];
			}
			return null;
		}

		[Fact]
		public void CsvRowsBecomeWinesWithOwnerPurchaseAndRackSlotAfterReopening()
		{
			// Two rows that word their colours differently ('Rouge', 'vin blanc') and spell the
			// rack name in different cases become two wines that share one provider and one rack.
			// '25,50' is read with a comma decimal as 25.5, and the date is given as
			// year-month-day.
			CSVDocument doc = Load(HEADER + "\n" +
				"Margaux;2005;Rouge;Bordeaux;Château Test;Margaux;Cave du coin;2007-03-15;25,50;6;Cave nord;2-1\n" +
				"Chablis;2010;vin blanc;Bourgogne;Domaine Clair;Chablis;Cave du coin;2008-01-10;12;3;cave nord;0-3\n",
				MAPPING);
			int progress = 0;
			// ProgressChanged is raised once per row with the row as sender, in order from index
			// 0, so the counter ends at the row count of 2.
			doc.ProgressChanged += delegate(object sender, EventArgs e) { Assert.Equal(progress++, ((IRow)sender).RowIndex); };

			doc.Process();

			Assert.Equal(2, progress);
			Cellar cellar = Reopen();
			Assert.Equal(2, cellar.GetCollection((ushort)ObjectType.Wine).Count);
			Assert.Equal(1, cellar.GetCollection((ushort)ObjectType.Provider).Count);
			Assert.Equal(1, cellar.GetCollection((ushort)ObjectType.Rack).Count);

			Wine margaux = Find(cellar, "Margaux");
			Assert.Equal(2005, margaux.Year);
			Assert.Equal(ColorType.Red, margaux.WineColor);
			Assert.Equal("Bordeaux", margaux.Area.Name);
			Assert.Equal("Château Test", margaux.Owner.Name);
			Assert.Equal("Margaux", margaux.Owner.City);
			Assert.Equal(1, margaux.Purchases.Count);
			PurchaseSales purchase = (PurchaseSales)margaux.Purchases[0];
			Assert.Equal(new DateTime(2007, 3, 15), purchase.Date);
			Assert.Equal(25.5f, purchase.Price);
			Assert.Equal(6, purchase.PurchaseBottles);
			Assert.Equal("Cave du coin", purchase.Provider.Name);

			Wine chablis = Find(cellar, "Chablis");
			Assert.Equal(ColorType.White, chablis.WineColor);
			Assert.Equal("Domaine Clair", chablis.Owner.Name);

			// Both rows name the same rack (case aside): one rack, one slot per wine.
			Rack rack = FindRack(cellar, "Cave nord");
			// The slot texts '2-1' and '0-3' map to Get(2, 1) and Get(0, 3), so the two numbers
			// keep their order.
			Assert.Equal(margaux.SystemUID, rack.Get(2, 1).Wine.SystemUID);
			Assert.Equal(chablis.SystemUID, rack.Get(0, 3).Wine.SystemUID);
		}

		[Fact]
		public void SameRowImportedTwiceAddsAPurchaseToTheStoredWine()
		{
			string text = HEADER + "\nMargaux;2005;Rouge;Bordeaux;Château Test;Margaux;Cave du coin;2007-03-15;25,50;6;Cave nord;2-1\n";
			// Importing an identical row a second time reuses the stored wine and owner and adds
			// only a second purchase.
			Load(text, MAPPING).Process();
			Load(text, MAPPING).Process();

			Cellar cellar = Reopen();
			Assert.Equal(1, cellar.GetCollection((ushort)ObjectType.Wine).Count);
			Assert.Equal(1, cellar.GetCollection((ushort)ObjectType.Owner).Count);
			Assert.Equal(2, Find(cellar, "Margaux").Purchases.Count);
		}

		[Fact]
		public void UnknownColourFallsBackToRed()
		{
			// 'Vin jaune' is not recognised and falls back to Red, while 'Moelleux' maps to
			// Liqueur.
			Load("Nom;Couleur\nArbois;Vin jaune\nJurançon;Moelleux\n", Res.COL_WINE_NAME, Res.COL_WINE_COLOR).Process();

			Cellar cellar = Reopen();
			Assert.Equal(ColorType.Red, Find(cellar, "Arbois").WineColor);
			Assert.Equal(ColorType.Liqueur, Find(cellar, "Jurançon").WineColor);
		}

		[Fact]
		public void EmptySourceFileImportsNothing()
		{
			// An empty file still opens, and GetColumnNames gives null because there is no header
			// line. Process then finds no rows but still raises EndProcess.
			File.WriteAllText(m_csv, "");
			CSVDocument doc = new CSVDocument(m_app.ActiveCellar, m_csv);
			Assert.True(doc.Open());
			Assert.Null(doc.GetColumnNames());
			bool ended = false;
			doc.EndProcess += delegate { ended = true; };

			doc.Process();

			Assert.True(ended);
			Assert.Equal(0, doc.Rows.Count);
			Assert.Equal(0, Reopen().GetCollection((ushort)ObjectType.Wine).Count);
		}
	}

	/// <summary>
	/// The import wizard add-in as the program loads it (the built DLL through its AddInManager),
	/// reached from the entry it adds to the started program's File menu.
	/// </summary>
	[Collection("app")]
	public class ImportWizardAddInTests
	{
		private readonly OCApplication m_app;

		/// <summary>
		/// The 'app' collection shares the fixture's application, so it is closed first to start
		/// without an active cellar.
		/// </summary>
		public ImportWizardAddInTests(AppFixture fixture)
		{
			m_app = fixture.App;
			m_app.Close();
		}

		[Fact]
		public void TheFileMenuEntryAsksForACellarThenOpensTheWizardOnTheOpenCellar()
		{
			string folder = Path.Combine(Path.GetTempPath(), "importaddin-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			// The add-in DLL is copied alone into an empty folder, so AddInManager loads just this
			// add-in.
			File.Copy(Path.Combine(AddInsTests.Built("AddIns"), "MibeTo.AddIn.ImportWizard.dll"), Path.Combine(folder, "MibeTo.AddIn.ImportWizard.dll"));
			AddInManager addIns = new AddInManager(m_app);
			addIns.Load(folder, new MenuItem());
			try
			{
				// The entry is expected third in the first top-level menu of the main form.
				MenuItem import = ((Form)m_app.Parent).Menu.MenuItems[0].MenuItems[2];
				Assert.Equal("Importer des données externes...", import.Text);

				// No cellar: the entry asks to open one; No leaves without the wizard.
				Assert.Equal(new[] { "MibeTo" }, AppFixture.Answer(DialogResult.No, import.PerformClick));
				Assert.Null(m_app.ActiveCellar);

				m_app.Open(AppFixture.NewCellar("import"));
				Assert.Equal(new[] { "Assistant utilisateur" }, AppFixture.Answer(DialogResult.Cancel, import.PerformClick));
			}
			finally
			{
				// SendCloseMessage is sent to the add-in before the application is closed and the
				// folder holding its DLL is deleted.
				addIns.SendCloseMessage();
				m_app.Close();
				Directory.Delete(folder, true);
			}
		}
	}
}
