/*
 * Checks that the interface texts cover the sources and that the form pictures load. Keys scans
 * every .cs file under MibeTo.Application\src, found by SourceFolder, for GetResourceString calls
 * with a literal first argument. Missing checks those keys against a parsed language table. The
 * tests run them against the built-in French strings and the English.txt copied beside the tests.
 * Further tests cover the file format and the pictures read from the assembly resources.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using MibeTo.Application;
using Xunit;

namespace MibeTo.Tests
{
	/// <summary>
	/// The interface texts: every key the sources of MibeTo.Application ask GetResourceString for is answered by
	/// the built-in French table and by Languages\English.txt. Also the pictures the designer forms
	/// read through ResourceManager(typeof(X)).
	/// </summary>
	public class ResourceStringTests
	{
		private static string SourceFolder()
		{
			// Starts in the test output folder and climbs parent by parent until a folder holding
			// MibeTo.Application is found.
			DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
			while (!Directory.Exists(Path.Combine(dir.FullName, "MibeTo.Application")))
				dir = dir.Parent;
			return Path.Combine(dir.FullName, "MibeTo.Application", "src");
		}

		/// <summary>
		/// The keys of the sources: the literal ones, or with prefixes set the literal prefixes of
		/// the keys built at run time ("NOTE_CCAR" + n).
		/// </summary>
		private static ArrayList Keys(bool prefixes)
		{
			// The prefix pattern matches a string literal followed by '+', as in
			// GetResourceString("NOTE_CCAR" + n), which yields "NOTE_CCAR". The other pattern
			// matches a literal closed by ')' straight away.
			Regex call = new Regex(prefixes ? "GetResourceString\\s*\\(\\s*\"([^\"]*)\"\\s*\\+" : "GetResourceString\\s*\\(\\s*\"([^\"]*)\"\\s*\\)");
			ArrayList keys = new ArrayList();
			foreach (string file in Directory.GetFiles(SourceFolder(), "*.*", SearchOption.AllDirectories))
			{
				if (!file.EndsWith(".cs", StringComparison.OrdinalIgnoreCase))
					continue;
				// A key used in several places is kept once.
				foreach (Match m in call.Matches(File.ReadAllText(file)))
					if (!keys.Contains(m.Groups[1].Value))
						keys.Add(m.Groups[1].Value);
			}
			return keys;
		}

		private static ArrayList Missing(Hashtable table, bool prefixes)
		{
			ArrayList missing = new ArrayList();
			foreach (string key in Keys(prefixes))
			{
				// In prefix mode a key also counts as found when a longer table key starts with
				// it, so "NOTE_CCAR" is answered by "NOTE_CCAR1". In literal mode only an exact
				// key counts.
				bool found = table.ContainsKey(key);
				foreach (string known in table.Keys)
					found = found || (prefixes && known.StartsWith(key) && known.Length > key.Length);
				if (!found)
					missing.Add(key);
			}
			return missing;
		}

		[Fact]
		public void TheFrenchTableAnswersEveryKeyOfTheSources()
		{
			// Without this floor, a scan that found no keys would leave missing empty and pass.
			Assert.True(Keys(false).Count > 600);
			LanguageStrings strings = new LanguageStrings();
			ArrayList missing = new ArrayList();
			foreach (string key in Keys(false))
				if (strings.GetString(key) == key)
					missing.Add(key);
			Assert.Empty(missing);

			Assert.Equal("Nouveau", strings.GetString("MNU_FILE_NEW"));
			Assert.Equal("NO_SUCH_KEY", strings.GetString("NO_SUCH_KEY"));
			Assert.Equal("Cépage", strings.GetString("GRID_Cepage"));
		}

		[Fact]
		public void AfterSwitchingToEnglishEveryKeyHasAnEnglishText()
		{
			string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Languages", "English.txt");
			Hashtable english;
			using (Stream stream = File.OpenRead(file))
				english = LanguageStrings.Read(stream);
			Assert.Empty(Missing(english, false));
			Assert.Empty(Missing(english, true));

			LanguageStrings strings = new LanguageStrings();
			strings.Load(file);
			Assert.Equal("New", strings.GetString("MNU_FILE_NEW"));
			Assert.Equal("Shellfish", strings.GetString("_FOOD64"));
		}

		/// <summary>
		/// The statistics chooser names its items with the texts of the keys SmartItemManager
		/// gives (CHART_, SH_, "Period") and of the period names.
		/// </summary>
		[Fact]
		public void EveryNameTheStatisticsChooserLooksUpIsInBothLanguageFiles()
		{
			ArrayList keys = new ArrayList(Enum.GetNames(typeof(PeriodType)));
			string source = File.ReadAllText(Path.Combine(SourceFolder(), "SmartItemManager.cs"));
			// Matches quoted words such as "Period" or "CHART_RACK_BOTTLES". Strings starting with
			// "SI" are skipped below because they name smart items, not texts.
			foreach (Match m in new Regex("\"([A-Z][A-Za-z]*(?:_[A-Z]+)*)\"").Matches(source))
				if (!m.Groups[1].Value.StartsWith("SI"))
					keys.Add(m.Groups[1].Value);
			Assert.True(keys.Contains("Period"));

			LanguageStrings french = new LanguageStrings();
			Hashtable english;
			using (Stream stream = File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Languages", "English.txt")))
				english = LanguageStrings.Read(stream);
			foreach (string key in keys)
			{
				// French must translate the key, and English.txt must list it.
				Assert.NotEqual(key, french.GetString(key));
				Assert.True(english.ContainsKey(key), key);
			}
		}

		[Fact]
		public void AFileLineGivesItsTextAndSkipsCommentsAndBlankLines()
		{
			// The value is split at the first '=' only, so MSG_B keeps "a=b". The line without '='
			// and the line with an empty key are dropped, which leaves 2 entries.
			string text = "# comment\n\nMSG_A=Une ligne\nMSG_B=a=b\nbroken line\n=no key\n";
			Hashtable table = LanguageStrings.Read(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(text)));

			Assert.Equal(2, table.Count);
			Assert.Equal("Une ligne", table["MSG_A"]);
			Assert.Equal("a=b", table["MSG_B"]);
		}

		[Fact]
		public void TheFormsPicturesLoadThroughTheirResourceManagers()
		{
			Assembly application = typeof(LanguageStrings).Assembly;
			string[,] pictures = {
				{ "MibeTo.Application.GWSResult", "pictureBox1.Image" },
				{ "MibeTo.Application.Layer.StartPageAdministration", "lblLegend.Image" },
				{ "MibeTo.Application.Layer.TrackerListPage", "pictureBox1.Image" },
				{ "MibeTo.Application.Layer.UpdateCenterPage", "pictureBox1.Image" } };
			for (int i = 0; i < pictures.GetLength(0); i++)
				Assert.IsAssignableFrom<Image>(new ResourceManager(pictures[i, 0], application).GetObject(pictures[i, 1]));

			// The wizard's pictures come from the import framework's assembly, not the
			// application's.
			ResourceManager wizard = new ResourceManager("MibeTo.Import.Framework.Wizard", typeof(MibeTo.Import.Framework.UIUtility).Assembly);
			Assert.Equal(48, ((Image)wizard.GetObject("picWizard.Image")).Width);
		}
	}
}
