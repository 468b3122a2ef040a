/*
 * Drives the shared started program through opening and refusing files, the close and backup
 * commands, the new-cellar wizard, window creation, the View menu with no cellar, and hot keys.
 * The constructor closes any open cellar, so each test starts with none. Dialogs that would block
 * are answered through AppFixture.Answer.
 */
using System;
using System.IO;
using System.Windows.Forms;
using MibeTo.Application;
using MibeTo.Application.Wizard;
using MibeTo.Framework.Core;
using Xunit;

namespace MibeTo.Tests
{
	/// <summary>
	/// The started program: opening and closing cellars, its commands and its windows.
	/// </summary>
	[Collection("app")]
	public class ApplicationTests
	{
		private readonly OCApplication m_app;

		public ApplicationTests(AppFixture fixture)
		{
			m_app = fixture.App;
			m_app.Close();
		}

		[Fact]
		public void OpeningACellarRaisesMibeToAndPutsItFirstInTheRecentFiles()
		{
			string path = AppFixture.NewCellar("open");
			int raised = 0;
			EventHandler handler = delegate { raised++; };
			// The handler is attached only around this Open, so the count reflects just this one
			// open.
			m_app.MibeTo += handler;
			m_app.Open(path);
			m_app.MibeTo -= handler;

			Assert.Equal(1, raised);
			Assert.Equal("open", m_app.ActiveCellar.Name);
			Assert.Equal(path, m_app.RecentFiles[0].FilePath);
			Assert.Contains(path, m_app.AppSettings["RecentFiles"]["File0"]);
		}

		[Fact]
		public void AFileThatIsNoCellarIsRefusedWithAMessage()
		{
			string path = Path.GetTempFileName();
			File.WriteAllText(path, "not a cellar");
			// The refusal must show exactly one dialog, answered OK, and leave no cellar open.
			string[] shown = AppFixture.Answer(DialogResult.OK, delegate { m_app.Open(path); });

			Assert.Null(m_app.ActiveCellar);
			Assert.Single(shown);
		}

		[Fact]
		public void TheCloseAndBackupCommandsActOnTheOpenCellar()
		{
			string path = AppFixture.NewCellar("backup");
			m_app.Open(path);
			// The expected backup path is the program path, the Backup folder, and the current
			// short date with its slashes removed, followed by backup.oc. It is deleted first so
			// that its existence afterwards proves the command wrote it.
			string backup = m_app.Path + "Backup" + Path.DirectorySeparatorChar + DateTime.Now.ToShortDateString().Replace("/", "") + "backup.oc";
			File.Delete(backup);

			AppFixture.Answer(DialogResult.OK, delegate { m_app.Commands["BackupCommand"].Execute(); });
			Assert.True(File.Exists(backup));

			bool closed = false;
			m_app.CloseCellar += delegate { closed = true; };
			m_app.Commands["CloseCommand"].Execute();
			Assert.True(closed);
			Assert.Null(m_app.ActiveCellar);
		}

		[Fact]
		public void TheNewCellarWizardClosesTheOpenCellarThenOpensTheNewOne()
		{
			m_app.Open(AppFixture.NewCellar("before"));
			int closed = 0;
			EventHandler handler = delegate { closed++; };
			m_app.CloseCellar += handler;
			NewCellarWizard wizard = new NewCellarWizard(m_app);
			wizard.Params["TYPE"] = false;
			wizard.Params["FILE"] = Path.Combine(Path.GetTempPath(), "wizard-" + Guid.NewGuid().ToString("N") + ".oc");
			wizard.Params["NAME"] = "Nouvelle";
			wizard.Params["DESCRIPTION"] = "";
			// The parameters are set directly and the wizard's third page is loaded, which closes
			// the open cellar and creates and opens the new one.
			wizard.GetWizards()[2].OnWizardLoad();
			m_app.CloseCellar -= handler;
			WindowsCollection wines = m_app.Windows.GetWindows(WindowType.Wine);
			((IWineWindow)wines[wines.Count - 1]).Cancel();
			m_app.Windows.GetWindows(WindowType.Rack).CloseAll();

			Assert.Equal(1, closed);
			Assert.Equal("Nouvelle", m_app.ActiveCellar.Name);
		}

		[Fact]
		public void GetWindowGivesEachWindowTypeItsWindowAndListsIt()
		{
			m_app.Open(AppFixture.NewCellar("windows"));
			WindowType[] types = { WindowType.About, WindowType.Administration, WindowType.CellarProperty,
				WindowType.Configuration, WindowType.Food, WindowType.HelpCenter, WindowType.Legend,
				WindowType.List, WindowType.MapBuilder, WindowType.NewCellar, WindowType.RackBuilder,
				WindowType.Script, WindowType.UpdateCenter, WindowType.Welcome, WindowType.WineTemplate };
			foreach (WindowType type in types)
			{
				// Each of these types is created with no object, and the window must then appear
				// in the program's list for its type.
				IWindow window = m_app.GetWindow(type, null);
				Assert.Equal(type, window.Type);
				Assert.Contains(window, Windows(type));
			}
			Wine wine = (Wine)m_app.ActiveCellar.CreateItem(ObjectType.Wine);
			Assert.Equal(WindowType.Wine, m_app.GetWindow(WindowType.Wine, wine).Type);
			// Asking twice for the Script window must return the same instance.
			Assert.Same(m_app.GetWindow(WindowType.Script), m_app.GetWindow(WindowType.Script));
		}

		private System.Collections.Generic.List<IWindow> Windows(WindowType type)
		{
			// The collection is copied into a List so that Assert.Contains and Assert.Empty can
			// work on it.
			System.Collections.Generic.List<IWindow> list = new System.Collections.Generic.List<IWindow>();
			WindowsCollection windows = m_app.Windows.GetWindows(type);
			for (int i = 0; i < windows.Count; i++)
			{
				list.Add(windows[i]);
			}
			return list;
		}

		/// <summary>
		/// With no cellar open the wine list opens nothing and the program goes on; the notes item
		/// of the View menu is off.
		/// </summary>
		[Fact]
		public void WithNoCellarTheWineListOpensNothingAndTheNotesItemIsOff()
		{
			m_app.Run("OpenWinesEx");
			Assert.Empty(Windows(WindowType.WineList));

			MenuItem view = ((Form)m_app.Parent).Menu.MenuItems[1];
			// OnPopup is protected, so it is invoked by reflection to update the items' states as
			// opening the menu would. With no cellar, only the item captioned MNU_VIEW_NOTES is
			// expected to be disabled.
			typeof(MenuItem).GetMethod("OnPopup", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(view, new object[] { EventArgs.Empty });
			foreach (MenuItem item in view.MenuItems)
				Assert.Equal(item.Text != m_app.GetResourceString("MNU_VIEW_NOTES"), item.Enabled);
		}

		[Fact]
		public void TheHotKeysRunWhatTheyAreMappedTo()
		{
			m_app.ActiveExplorer = ExplorerType.Home;
			// Starting from Home, the key combination mapped to F must switch the explorer to
			// Search.
			m_app.HotKeys.ProcessMessage(new HotKeyMessage(false, true, false, Keys.F));
			Assert.Equal(ExplorerType.Search, m_app.ActiveExplorer);
		}
	}
}
