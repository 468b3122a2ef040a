/*
 * Tests ApplicationSettings against the Settings.xml beside the assembly. The constructor
 * overwrites that file with the project's copy and Dispose writes it back, so every test starts
 * from the same content. Each test writes values through the indexers or Set, calls Save, then
 * builds a new instance to read them back from the file.
 */
using System;
using System.IO;
using MibeTo.Application;
using Xunit;

namespace MibeTo.Tests
{
	/// <summary>
	/// ApplicationSettings against the Settings.xml beside the program; each test starts from the
	/// shipped file (the project's own, since the started program's tests change the copy) and
	/// puts it back afterwards.
	/// </summary>
	public class SettingsTests : IDisposable
	{
		private readonly string m_file;
		private readonly string m_shipped;

		public SettingsTests()
		{
			m_file = Path.Combine(Path.GetDirectoryName(typeof(ApplicationSettings).Assembly.Location), "Settings.xml");
			// The project's own file is found three folders up from the test output folder, not
			// from the copy beside the assembly.
			m_shipped = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "MibeTo.Application", "Settings.xml"));
			File.WriteAllText(m_file, m_shipped);
		}

		public void Dispose()
		{
			File.WriteAllText(m_file, m_shipped);
		}

		[Fact]
		public void SectionsAndKeysAreSavedAndReadBack()
		{
			ApplicationSettings settings = new ApplicationSettings();
			settings["global"]["welcome"] = "0";
			settings["Live"]["Login"] = "Cave de Mâcon";
			settings.CreateOrOpen("Renderer").Set("Active", "NULL");
			// Storing null is read back at 321 as an empty string, not as Get's fallback.
			settings["Application"]["Cellar"] = null;
			settings.Save();

			ApplicationSettings read = new ApplicationSettings();
			Assert.Equal("0", read["global"]["welcome"]);
			Assert.Equal("Cave de Mâcon", read["Live"]["Login"]);
			Assert.Equal("NULL", read["Renderer"].Get("Active", "x"));
			Assert.Equal(string.Empty, read["global"]["disable_sniffer"]);
			// A section that was never written returns Get's fallback "x".
			Assert.Equal("x", read["WinePreview"].Get("Active", "x"));
			Assert.Equal(string.Empty, read["Application"].Get("Cellar", "x"));
		}

		[Fact]
		public void ARemovedSectionIsGoneAfterSavingAndAMissingFileStartsEmpty()
		{
			ApplicationSettings settings = new ApplicationSettings();
			settings["ConfirmWindow"]["DeleteWine"] = "1";
			settings.Save();
			settings.Remove("ConfirmWindow");
			settings.Save();
			Assert.False(new ApplicationSettings().Contains("ConfirmWindow"));

			// With the file deleted, building a new instance creates it again, and an absent
			// section then reads as empty.
			File.Delete(m_file);
			ApplicationSettings fresh = new ApplicationSettings();
			Assert.True(File.Exists(m_file));
			Assert.False(fresh.Contains("Application"));
			Assert.Equal(string.Empty, fresh["Application"]["Url"]);
		}

		[Fact]
		public void TheShippedSettingsPointTheOnlineServiceAtThisMachine()
		{
			string url = new ApplicationSettings()["Application"]["Url"];
			Assert.StartsWith("http://127.0.0.1:", url);
			Assert.EndsWith("/", url);
		}
	}
}
