using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using MibeTo.Application;
using MibeTo.Application.Component;
using MibeTo.Framework.Core;
using Xunit;

namespace MibeTo.Tests
{
	/// <summary>
	/// Scripts written in the script window, run from the Scripts menu and compiled by ScriptHost
	/// against the open cellar of the started program; its help topics and the desktop shortcut to
	/// the open cellar.
	/// </summary>
	[Collection("app")]
	public class ScriptsTests : IDisposable
	{
		private readonly OCApplication m_app;
		private readonly string m_path;
		private readonly string m_cache = Path.Combine(Path.GetTempPath(), "scripts-cache-" + Guid.NewGuid().ToString("N"));

		public ScriptsTests(AppFixture fixture)
		{
			m_app = fixture.App;
			m_app.Close();
			m_path = AppFixture.NewCellar("Cave " + Guid.NewGuid().ToString("N"));
			m_app.Open(m_path);
			Wine wine = (Wine)m_app.ActiveCellar.CreateItem(ObjectType.Wine);
			wine.Name = "Margaux";
			wine.Save();
		}

		public void Dispose()
		{
			m_app.Close();
			if (Directory.Exists(m_cache)) Directory.Delete(m_cache, true);
		}

		[Fact]
		public void TheScriptWindowRunsATextThatChangesTheOpenCellarAndAMistakeIsShownNotRun()
		{
			IScriptWindow window = (IScriptWindow)m_app.GetWindow(WindowType.Script, null);
			window.Script = "int bottles = 1;\r\nApp.ActiveCellar.SetInfos(App.ActiveCellar.Name, \"Changée \" + bottles)\r\n";
			string[] shown = AppFixture.Answer(DialogResult.OK, delegate { window.Run(false); });
			Assert.Single(shown);
			Assert.Equal("test", m_app.ActiveCellar.Description);

			// Run as asked to throw: the mistake is raised once the window can run again.
			Assert.Throws<MibeToException>(() => AppFixture.Answer(DialogResult.OK, delegate { window.Run(true); }));
			Form page = Array.Find(m_app.Parent.MdiChildren, form => form is MibeTo.Application.Layer.ScriptPage);
			Assert.True(page.Controls.Find("btnRun", true)[0].Enabled);
			Assert.Equal(Cursors.Default, page.Cursor);

			window.Script = "int bottles = 1;\r\nApp.ActiveCellar.SetInfos(App.ActiveCellar.Name, \"Changée \" + bottles);\r\n";
			window.Run(true);
			Assert.Equal("Changée 1", m_app.ActiveCellar.Description);
		}

		[Fact]
		public void AScriptReadsTheOpenCellarThroughTheApplicationAndIsCompiledOnce()
		{
			string text = "Wine wine = (Wine)App.ActiveCellar.GetCollection(ObjectType.Wine)[0];\r\n"
				+ "App.ActiveCellar.SetInfos(App.ActiveCellar.Name, wine.Name);";

			using (ScriptHost host = new ScriptHost(m_app, text, m_cache + Path.DirectorySeparatorChar))
			{
				Assert.True(host.Compil(), host.Errors);
				Assert.True(host.Run(), host.Errors);
			}
			Assert.Equal("Margaux", m_app.ActiveCellar.Description);

			// The same text again comes from the cache: still one compiled file.
			using (ScriptHost host = new ScriptHost(m_app, text, m_cache + Path.DirectorySeparatorChar))
			{
				Assert.True(host.Compil());
				Assert.True(host.Run());
			}
			Assert.Single(Directory.GetFiles(m_cache));
		}

		[Fact]
		public void AMistakeIsReportedAtItsLineOfTheScriptAndARunTimeErrorByItsMessage()
		{
			using (ScriptHost host = new ScriptHost(m_app, "int bottles = 1;\r\nint rows = ;\r\n", m_cache))
			{
				Assert.False(host.Compil());
				Assert.StartsWith("Ligne 2 :", host.Errors);
				Assert.False(host.Run());
			}
			// A ';' missing at the end is found at the closing brace around the script.
			using (ScriptHost host = new ScriptHost(m_app, "int bottles = 1;\r\nbottles = 2\r\n", m_cache))
			{
				Assert.False(host.Compil());
				Assert.StartsWith("Ligne 2 :", host.Errors);
			}
			using (ScriptHost host = new ScriptHost(m_app, "throw new InvalidOperationException(\"cave vide\");", m_cache))
			{
				Assert.True(host.Compil(), host.Errors);
				Assert.False(host.Run());
				Assert.Contains("cave vide", host.Errors);
			}
		}

		/// <summary>
		/// A script dropped in the scripts folder shows in the Scripts menu once the scripts are
		/// reloaded, and its item runs it on the open cellar.
		/// </summary>
		[Fact]
		public void AReloadedScriptIsInTheScriptsMenuAndItsItemRunsIt()
		{
			string name = "Script " + Guid.NewGuid().ToString("N");
			string folder = Path.Combine(m_app.Path, "Scripts");
			Directory.CreateDirectory(folder);
			string file = Path.Combine(folder, name + ".ocs");
			try
			{
				File.WriteAllText(file, "App.ActiveCellar.SetInfos(App.ActiveCellar.Name, \"Depuis le menu\");\n");
				Assert.Null(MenuItem(m_app, name));

				m_app.Commands["RefreshScriptsCommand"].Execute();
				MenuItem item = MenuItem(m_app, name);
				Assert.NotNull(item);
				item.PerformClick();

				Assert.Equal("Depuis le menu", m_app.ActiveCellar.Description);
			}
			finally
			{
				File.Delete(file);
				m_app.Commands["RefreshScriptsCommand"].Execute();
			}
		}

		internal static MenuItem MenuItem(OCApplication app, string scriptName)
		{
			foreach (MenuItem item in app.MainMenuManager.ScriptsConfig.MenuItems)
			{
				ScriptMenuItem script = item as ScriptMenuItem;
				if (script != null && script.Script.ScriptName == scriptName)
					return item;
			}
			return null;
		}

		/// <summary>
		/// F1 shows the help pane; its topic tree is read from the shipped Help.xml, and choosing a
		/// page opens it in the help window.
		/// </summary>
		[Fact]
		public void TheHelpPaneListsTheShippedTopicsAndOpensTheChosenPage()
		{
			m_app.Macros.AnimateHelpCenter.Execute();
			MibeTo.Application.Help help = m_app.Explorers.ActiveExplorer as MibeTo.Application.Help;
			Assert.NotNull(help);

			// The topics are read on a background thread and put in the tree a few seconds later.
			TreeView tree = (TreeView)help.GetControl().Controls[0];
			DateTime end = DateTime.Now.AddSeconds(15);
			while (tree.Nodes.Count == 0 && DateTime.Now < end)
			{
				System.Windows.Forms.Application.DoEvents();
				System.Threading.Thread.Sleep(50);
			}
			Assert.Single(tree.Nodes);
			ArrayList topics = new ArrayList();
			TreeNode scripts = null;
			foreach (TreeNode topic in tree.Nodes[0].Nodes)
			{
				topics.Add(topic.Text);
				foreach (TreeNode page in topic.Nodes)
				{
					if (page.Text == "Les scripts") scripts = page;
				}
			}
			Assert.Contains("Administration", topics.ToArray());
			Assert.NotNull(scripts);

			int before = m_app.Windows.GetWindows(WindowType.HelpCenter).Count;
			tree.SelectedNode = scripts;
			WindowsCollection pages = m_app.Windows.GetWindows(WindowType.HelpCenter);
			Assert.Equal(before + 1, pages.Count);
			Assert.EndsWith(" - Scripts", pages[pages.Count - 1].Caption);
			pages[pages.Count - 1].Close();
		}

		[Fact]
		public void EveryPageTheShippedHelpCenterLinksIsShippedBesideTheProgram()
		{
			string folder = Path.Combine(m_app.Path, "HelpCenter");
			HelpCenterReader reader = new HelpCenterReader(Path.Combine(folder, "Help.xml"));
			Assert.True(reader.ParseFile());

			int pages = 0;
			IHelpIterator topic = reader.Root.GetIterator();
			topic.Reset();
			while (topic.MoveNext())
			{
				Assert.IsType<HelpTopic>(topic.Current);
				IHelpIterator page = topic.Current.GetIterator();
				page.Reset();
				while (page.MoveNext())
				{
					Assert.IsType<HelpContent>(page.Current);
					Assert.True(File.Exists(Path.Combine(folder, page.Current.Link.Replace("%help%", ""))), page.Current.Link);
					pages++;
				}
			}
			Assert.True(pages >= 3);
			Assert.False(new HelpCenterReader(Path.Combine(folder, "None.xml")).ParseFile());
		}

		[Fact]
		public void TheShortcutCommandWritesADesktopEntryThatOpensTheCellar()
		{
			string name = m_app.ActiveCellar.Name;
			string desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
			bool hadDesktop = Directory.Exists(desktop);
			string file = Path.Combine(desktop, "Raccourci vers " + name + ".lnk");
			try
			{
				Assert.Single(AppFixture.Answer(DialogResult.OK, delegate { m_app.Commands["CreateShortcutCommand"].Execute(); }));

				string entry = File.ReadAllText(file);
				Assert.StartsWith("[Desktop Entry]", entry);
				Assert.Contains("Name=Raccourci vers " + name, entry);
				Assert.Contains("\"" + m_path + "\"", entry);

				// Without an open cellar there is nothing to point at: a warning, no file.
				File.Delete(file);
				m_app.Close();
				Assert.Single(AppFixture.Answer(DialogResult.OK, delegate { m_app.Commands["CreateShortcutCommand"].Execute(); }));
				Assert.False(File.Exists(file));
			}
			finally
			{
				if (File.Exists(file)) File.Delete(file);
				if (!hadDesktop && Directory.Exists(desktop)) Directory.Delete(desktop);
			}
		}
	}

	/// <summary>
	/// The default script of the scripts folder, run by the program as it starts and kept out of
	/// the Scripts menu.
	/// </summary>
	public class DefaultScriptTests
	{
		[Fact]
		public void TheDefaultScriptRunsAtStartAndIsNotInTheScriptsMenu()
		{
			string cellar = AppFixture.NewCellar("Cave au démarrage");
			string folder = Path.Combine(Path.GetDirectoryName(typeof(OCApplication).Assembly.Location), "Scripts");
			Directory.CreateDirectory(folder);
			string file = Path.Combine(folder, "Default.ocs");
			// It asks the program to open a cellar once it has started.
			File.WriteAllText(file, "App.OpenAtStartUp = @\"" + cellar + "\";\n");
			OCApplication app = AppFixture.Start();
			try
			{
				Assert.Equal(cellar, app.ActiveCellar.FilePath);
				Assert.Null(ScriptsTests.MenuItem(app, "Default"));
			}
			finally
			{
				File.Delete(file);
				app.Close();
				app.Quit();
			}
		}
	}
}
