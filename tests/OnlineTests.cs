/*
 * Runs the program's online features against an OnlineServer on a loopback port: the Live service
 * manager, GWS accounts and stock queries, the update center, the online pane banner, the sniffer
 * and the bug report upload. xUnit builds a new instance for each test, so every test gets its own
 * server over a fresh copy of the data folder. The constructor saves the shared application's Url,
 * Proxy and Live settings and the process default web proxy, then points them all at the server;
 * Dispose restores them, stops the server and deletes the copy. Dialogs are driven by WinForms
 * timers that inspect open forms while a command runs on the same thread.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using MibeTo.Application;
using MibeTo.Application.Component;
using MibeTo.Application.Layer;
using MibeTo.Application.LiveService;
using MibeTo.Live.Framework;
using MibeTo.Messaging.Core;
using MibeTo.Stubs;
using Xunit;

using Core = MibeTo.Framework.Core;

namespace MibeTo.Tests
{
	/// <summary>
	/// The started program's online services against the stand-in (stubs/OnlineServer), run on a
	/// copy of its data folder. The program's Url and Proxy settings point at the stand-in; the
	/// requests that read the proxy of the program's .config (Global Wine Stocks, bug reports)
	/// find none under the test runner and take the process's default proxy, set to the stand-in
	/// too, so nothing leaves the machine.
	/// </summary>
	[Collection("app")]
	public class OnlineTests : IDisposable
	{
		// Accounts of the stand-in's data (data/live/users.xml, data/gws/accounts.xml)
		private const string LIVE_LOGIN = "jean.dupont@cellar-live.example";
		private const string LIVE_PASSWORD = "cave2006";
		private const string GWS_EMAIL = "amateur@cellarbook.example";
		private const string GWS_PASSWORD = "5F3A9C21";
		/// <summary>
		/// Compared verbatim with the key the server returns on activation with GWS_EMAIL and
		/// GWS_PASSWORD.
		/// </summary>
		private const string GWS_KEY = "7E21C4A09B5D4F3E8A61C0D2B7F94E15";

		/// <summary>
		/// The Live settings the constructor saves and Dispose writes back, matched by index with
		/// m_savedLive, so a key added here is saved and restored without other changes.
		/// </summary>
		private static readonly string[] LIVE_KEYS = { "Login", "Password", "AutoConnect", "DisplayAlert" };

		private readonly OCApplication m_app;
		private readonly OnlineServer m_server;
		private readonly string m_work;
		private readonly string m_data;
		private readonly string m_url;
		private readonly IWebProxy m_defaultProxy;
		private readonly string m_savedUrl;
		private readonly string m_savedProxy;
		private readonly string[] m_savedLive = new string[LIVE_KEYS.Length];

		public OnlineTests(AppFixture fixture)
		{
			m_app = fixture.App;
			// A new folder per instance: the server writes into its data (accounts, bug reports),
			// so each test starts from an untouched copy and never changes the build output.
			m_work = Path.Combine(Path.GetTempPath(), "onlinejobs" + Guid.NewGuid().ToString("N"));
			m_data = Path.Combine(m_work, "data");
			Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"), m_data);

			// Binding port 0 makes the system pick a free loopback port; the probe is stopped at
			// once so OnlineServer can bind that same port.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			m_server = new OnlineServer(port, m_data);
			m_server.Start();
			m_url = "http://127.0.0.1:" + port + "/";

			// Saved before the overwrites below so that Dispose can put the shared application
			// back as it was.
			m_savedUrl = m_app.Settings.Url;
			m_savedProxy = m_app.Settings.Proxy;
			for (int i = 0; i < LIVE_KEYS.Length; i++)
				m_savedLive[i] = m_app.AppSettings["Live"][LIVE_KEYS[i]];
			m_app.Settings.Url = m_url;
			// The application's Proxy setting also names the server, so requests sent through that
			// proxy reach it as well.
			m_app.Settings.Proxy = m_url;
			// Alerts off so that connecting and disconnecting show no message box that a test does
			// not answer; the logoff test turns them on on purpose.
			m_app.AppSettings["Live"]["DisplayAlert"] = "0";
			m_defaultProxy = WebRequest.DefaultWebProxy;
			// Requests that set no proxy of their own use WebRequest.DefaultWebProxy, which is
			// process-wide; the previous value is restored in Dispose.
			WebRequest.DefaultWebProxy = new WebProxy(m_url);
		}

		public void Dispose()
		{
			// Turned off again before Disconnect, because tests set DisplayAlert to 1 and a
			// disconnect alert would have nobody to answer it here.
			m_app.AppSettings["Live"]["DisplayAlert"] = "0";
			m_app.LiveManager.Disconnect();
			WebRequest.DefaultWebProxy = m_defaultProxy;
			m_app.Settings.Url = m_savedUrl;
			m_app.Settings.Proxy = m_savedProxy;
			for (int i = 0; i < LIVE_KEYS.Length; i++)
				m_app.AppSettings["Live"][LIVE_KEYS[i]] = m_savedLive[i];
			// Stopped before the folder is deleted, since the server serves files out of m_data.
			m_server.Stop();
			Directory.Delete(m_work, true);
		}

		/// <summary>
		/// Depth-first copy: files of each folder first, then each subfolder through a recursive
		/// call; the target is a new folder, so File.Copy finds no existing file.
		/// </summary>
		private static void Copy(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach (string file in Directory.GetFiles(from))
				File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
			foreach (string folder in Directory.GetDirectories(from))
				Copy(folder, Path.Combine(to, Path.GetFileName(folder)));
		}

		#region Live

		[Fact]
		public void LiveRefusesAWrongPasswordThenSignsInListsAndSubscribesAService()
		{
			LiveManager live = (LiveManager)m_app.LiveManager;
			// A refused sign-in leaves the manager disconnected and offers no installer.
			live.Connect(LIVE_LOGIN, "not-the-password");
			Assert.Equal(ConnectionState.Disconnected, live.State);
			Assert.Null(live.GetInstaller());

			live.Connect(LIVE_LOGIN, LIVE_PASSWORD);
			Assert.Equal(ConnectionState.Connected, live.State);
			// The server must offer at least one service the account lacks, or no service could be
			// subscribed below.
			Assert.True(live.ServerServices.Count > live.UserServices.Count);

			ServiceDescription free = null;
			// Takes the first server service whose SystemId the user list does not know; the
			// indexer gives null for an absent id, as the check after Uninstall also relies on.
			for (int i = 0; i < live.ServerServices.Count && free == null; i++)
			{
				if (live.UserServices[live.ServerServices[i].SystemId] == null)
					free = live.ServerServices[i];
			}
			Assert.NotNull(free);
			int subscribed = live.UserServices.Count;
			// Installing adds exactly one entry, under the same SystemId and with the server's
			// name for it.
			live.GetInstaller().Install(free.SystemId);
			Assert.Equal(subscribed + 1, live.UserServices.Count);
			Assert.Equal(free.Name, live.UserServices[free.SystemId].Name);

			live.GetInstaller().Uninstall(free.SystemId);
			Assert.Null(live.UserServices[free.SystemId]);

			live.Disconnect();
			Assert.Equal(ConnectionState.Disconnected, live.State);
			// Disconnecting also empties the list of services the server offered.
			Assert.Equal(0, live.ServerServices.Count);
		}

		[Fact]
		public void LoggingOffThroughTheMenuSaysItOnce()
		{
			LiveManager live = (LiveManager)m_app.LiveManager;
			live.Connect(LIVE_LOGIN, LIVE_PASSWORD);
			// Alerts are turned on only after Connect, so only messages from the logoff are
			// counted; Answer returns one entry per message it answered, and Assert.Single
			// requires exactly one.
			m_app.AppSettings["Live"]["DisplayAlert"] = "1";
			string[] shown = AppFixture.Answer(DialogResult.OK, delegate { m_app.Commands["LiveDisconnectCommand"].Execute(); });

			Assert.Equal(ConnectionState.Disconnected, live.State);
			Assert.Single(shown);
		}

		/// <summary>
		/// A session that ends while the services window is open (as the keep-alive finds it, on
		/// its timer's thread) closes the window, which says so on its own thread
		/// </summary>
		[Fact]
		public void TheServicesWindowClosesWhenTheSessionEndsOnAnotherThread()
		{
			LiveManager live = (LiveManager)m_app.LiveManager;
			live.Connect(LIVE_LOGIN, LIVE_PASSWORD);
			bool ended = false;
			bool forced = false;
			// Taken before Execute, so the 15-second limit below counts from the command's start.
			DateTime start = DateTime.Now;
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 50;
			// Runs on the UI thread inside the modal loop of the command below, at most one action
			// per tick.
			timer.Tick += delegate
			{
				foreach (Form form in System.Windows.Forms.Application.OpenForms)
				{
					if (!form.Visible)
						continue;
					// First sight of the services window: end the session once, from a thread-pool
					// thread, as the keep-alive would from its timer.
					if (form is LiveServicePage && !ended)
					{
						ended = true;
						ThreadPool.QueueUserWorkItem(delegate { live.Disconnect(); });
					}
					else if (form is LiveServicePage && (DateTime.Now - start).TotalSeconds > 15)
					{
						forced = true;
						form.Close();
					}
					else if (!(form is LiveServicePage) && form.Modal)
					{
						// Any other visible modal form, such as the message that the session
						// ended, is answered OK.
						form.DialogResult = DialogResult.OK;
					}
					else
					{
						// Visible non-modal forms such as the main window are skipped, and the
						// scan goes on.
						continue;
					}
					// Stops after one action; the next tick sees OpenForms as updated by that
					// action.
					break;
				}
			};
			timer.Start();
			try
			{
				// Returns only once the services window has closed, on its own or through the
				// forced close.
				m_app.Commands["AddRemoveLiveServiceCommand"].Execute();
			}
			finally
			{
				timer.Stop();
				timer.Dispose();
			}
			Assert.True(ended);
			Assert.False(forced);
			Assert.Equal(ConnectionState.Disconnected, live.State);
		}

		/// <summary>
		/// The logon command asks through the login form; with automatic connection chosen, the
		/// account is kept in the Live settings and the start's root kit signs in with it.
		/// </summary>
		[Fact]
		public void TheLogonFormKeepsTheAccountForTheAutomaticConnectionAtStart()
		{
			// Clears the stored password and AutoConnect so the asserts below show what the form
			// itself wrote.
			m_app.AppSettings["Live"]["Password"] = string.Empty;
			m_app.AppSettings["Live"]["AutoConnect"] = "0";
			int forms = SignInThroughTheForm(LIVE_LOGIN, LIVE_PASSWORD, true, delegate { m_app.Commands["LiveLoggonCommand"].Execute(); });

			Assert.Equal(1, forms);
			Assert.Equal(ConnectionState.Connected, m_app.LiveManager.State);
			Assert.Equal(LIVE_LOGIN, m_app.AppSettings["Live"]["Login"]);
			Assert.Equal(LIVE_PASSWORD, m_app.AppSettings["Live"]["Password"]);
			Assert.Equal("1", m_app.AppSettings["Live"]["AutoConnect"]);

			m_app.LiveManager.Disconnect();
			// Runs the start-up root kit directly: it signs in with the stored login and password
			// and leaves DisplayAlert at 1.
			new RKAutoConnect().OnInitialize(m_app);
			Assert.Equal(ConnectionState.Connected, m_app.LiveManager.State);
			Assert.Equal("1", m_app.AppSettings["Live"]["DisplayAlert"]);
			m_app.AppSettings["Live"]["DisplayAlert"] = "0";
		}

		[Fact]
		public void WithoutRememberingThePasswordNoneIsKept()
		{
			m_app.AppSettings["Live"]["Password"] = string.Empty;
			m_app.AppSettings["Live"]["AutoConnect"] = "0";
			// The automatic connection is left unticked: the login is still stored, but the
			// password stays empty and AutoConnect stays 0.
			SignInThroughTheForm(LIVE_LOGIN, LIVE_PASSWORD, false, delegate { m_app.Commands["LiveLoggonCommand"].Execute(); });

			Assert.Equal(ConnectionState.Connected, m_app.LiveManager.State);
			Assert.Equal(LIVE_LOGIN, m_app.AppSettings["Live"]["Login"]);
			Assert.Equal(string.Empty, m_app.AppSettings["Live"]["Password"]);
			Assert.Equal("0", m_app.AppSettings["Live"]["AutoConnect"]);
		}

		/// <summary>
		/// Fills the login form when it opens, as a user typing and clicking the connect button,
		/// while the action runs; returns how many login forms opened
		/// </summary>
		private int SignInThroughTheForm(string login, string password, bool autoConnect, Action action)
		{
			int opened = 0;
			// The form already filled; skipping it keeps later ticks from clicking again while it
			// closes, while a new login form instance counts as another opening.
			LoginForm last = null;
			// The automatic connection box is found by its localized caption, so this resource
			// must match the checkbox text.
			string autoText = m_app.GetResourceString("LIV_WND_AUTOCONNECT");
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form form in System.Windows.Forms.Application.OpenForms)
				{
					LoginForm dialog = form as LoginForm;
					if (dialog == null || !dialog.Visible || dialog == last)
						continue;
					last = dialog;
					opened++;
					dialog.UserName = login;
					dialog.Password = password;
					// Only direct children of the dialog are searched for that checkbox.
					foreach (Control control in dialog.Controls)
					{
						if (control is CheckBox && control.Text == autoText)
							((CheckBox)control).Checked = autoConnect;
					}
					((IButtonControl)dialog.AcceptButton).PerformClick();
					break;
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				timer.Stop();
				timer.Dispose();
			}
			return opened;
		}

		#endregion

		#region Global Wine Stocks

		[Fact]
		public void AGwsAccountIsCreatedAndActivatedAndAnAddressCanOnlyRegisterOnce()
		{
			GWSWrapper wrapper = new GWSWrapper(GWSSoftware.MibeTo);
			// CreateAccount answers with GWSResponseTypeEx, ActivateAccount with GWSResponseType;
			// a new account comes back already activated.
			Assert.Equal(GWSResponseTypeEx.Success, wrapper.CreateAccount("nouveau@cellarbook.example", "emptypwd", "Luc", "Garnier", "fr"));
			Assert.True(wrapper.Account.IsActivate);
			Assert.Equal("nouveau@cellarbook.example", wrapper.Account.Email);

			// The same address a second time is refused, as is a string that is not an address.
			Assert.Equal(GWSResponseTypeEx.AccountAlreadyExists, wrapper.CreateAccount("nouveau@cellarbook.example", "emptypwd", "Luc", "Garnier", "fr"));
			Assert.Equal(GWSResponseTypeEx.InvalidEmailAddress, wrapper.CreateAccount("pas-une-adresse", "emptypwd", "Luc", "Garnier", "fr"));
		}

		[Fact]
		public void AnExistingAccountIsActivatedOnlyWithItsPassword()
		{
			GWSWrapper wrapper = new GWSWrapper(GWSSoftware.MibeTo);
			// After a refused activation Account stays null; the right password yields the key
			// held in the server's accounts.
			Assert.Equal(GWSResponseType.InvalidPassword, wrapper.ActivateAccount(new GWSAccount(GWS_EMAIL, "wrong")));
			Assert.Null(wrapper.Account);

			Assert.Equal(GWSResponseType.Success, wrapper.ActivateAccount(new GWSAccount(GWS_EMAIL, GWS_PASSWORD)));
			Assert.Equal(GWS_KEY, wrapper.Account.ActivationKey);
		}

		[Fact]
		public void TheGwsQueryReturnsTheMatchingStockOnlyWithItsPicture()
		{
			GWSWrapper wrapper = new GWSWrapper(GWSSoftware.MibeTo, new GWSAccount(GWS_EMAIL, GWS_PASSWORD, GWS_KEY));
			// Build takes the wrapper, search text, year, currency and an optional reference; with
			// year 9999 the server answers a batch of both Belair wines, with year 2000 a single
			// wine.
			wrapper.Query = GWSSimpleQueryBuilder.Build(wrapper, "belair", 9999, GWSCurrencyType.EUR, null);
			Assert.Equal(GWSResponseType.AvailableWineBatchResult, wrapper.ExecuteQuery());
			ArrayList wines = wrapper.Query.Wines;
			Assert.Equal(2, wines.Count);
			foreach (GWSWine found in wines)
				Assert.Contains("Belair", found.Name);

			wrapper.Query = GWSSimpleQueryBuilder.Build(wrapper, "belair", 2000, GWSCurrencyType.EUR, null);
			Assert.Equal(GWSResponseType.AvailableWineResult, wrapper.ExecuteQuery());
			GWSWine wine = (GWSWine)wrapper.Query.Wines[0];
			Assert.Equal(2000, wine.Year);
			Assert.Equal(62f, wine.Price);
			Assert.True(wine.HasImage);

			string pictures = Path.Combine(m_work, "pictures");
			Directory.CreateDirectory(pictures);
			// The downloader works on another thread; DownloadComplete sets this event, and the
			// wait is bounded at 15 seconds.
			ManualResetEvent downloaded = new ManualResetEvent(false);
			wine.DownloadComplete += delegate { downloaded.Set(); };
			GWSDownloader downloader = new GWSDownloader(pictures);
			downloader.Add(wine);
			downloader.Start();
			Assert.True(downloaded.WaitOne(15000));
			// The saved picture must match the server's file byte for byte.
			Assert.Equal(File.ReadAllBytes(Path.Combine(m_data, "gws/pictures/gws-10452.png")), File.ReadAllBytes(wine.LocalPath));
			// Disposing the Image releases the file lock that Image.FromFile holds, so Dispose can
			// delete the folder.
			using (System.Drawing.Image label = System.Drawing.Image.FromFile(wine.LocalPath))
				Assert.Equal(90, label.Width);

			wrapper.Query = GWSSimpleQueryBuilder.Build(wrapper, "margaux", 9999, GWSCurrencyType.EUR, null);
			Assert.Equal(GWSResponseType.EmptyResult, wrapper.ExecuteQuery());
		}

		[Fact]
		public void AGwsWineImportedIntoTheCellarHasItsCountryRegionAndAppellationOfTheirKinds()
		{
			// A new cellar must be open, since the imported wine is created in the active cellar.
			m_app.Open(AppFixture.NewCellar("gws"));
			GWSWrapper wrapper = new GWSWrapper(GWSSoftware.MibeTo, new GWSAccount(GWS_EMAIL, GWS_PASSWORD, GWS_KEY));
			// The reference argument narrows the search to one stock line.
			wrapper.Query = GWSSimpleQueryBuilder.Build(wrapper, "belair monge", 2000, GWSCurrencyType.EUR, "GWS-10452");
			Assert.Equal(GWSResponseType.AvailableWineResult, wrapper.ExecuteQuery());
			Core.Wine wine = (Core.Wine)m_app.ActiveCellar.CreateItem(Core.ObjectType.Wine);
			((GWSWine)wrapper.Query.Wines[0]).ToMibeTo(wine);

			// Assert.IsType checks the exact type, so country, region and appellation must each be
			// created as their own kind of object.
			Assert.Equal("France", Assert.IsType<Core.Country>(wine.Country).Name);
			Assert.Equal("Bordeaux", Assert.IsType<Core.Area>(wine.Area).Name);
			Assert.Equal("Pomerol", Assert.IsType<Core.Name>(wine.Appellation).Name);
			// The import creates no grape entries.
			Assert.Equal(0, m_app.ActiveCellar.GetCollection(Core.ObjectType.Cepage).Count);
			// Closed so that the shared application has no cellar open for the next test.
			m_app.Close();
		}

		#endregion

		#region Update center

		[Fact]
		public void TheUpdateManagerReadsTheManifestAndDownloadsOneFile()
		{
			UpdateManager manager = new UpdateManager(m_app);
			ManualResetEvent done = new ManualResetEvent(false);
			// Fires on every change of state; the event is set only at Success or Error, so the
			// wait ends on either outcome.
			manager.ConnectionChanged += delegate
			{
				if (manager.ConnectionState == ConnectionStateEx.Success || manager.ConnectionState == ConnectionStateEx.Error)
					done.Set();
			};
			manager.DownloadManifest();
			Assert.True(done.WaitOne(15000));
			Assert.Equal(ConnectionStateEx.Success, manager.ConnectionState);
			Assert.True(manager.IsManifestFileDownloaded());

			// Takes the first file of each type, so the manifest must list at least one General
			// and one Script update.
			UpdateFile general = manager.UpdateFiles.Get(UpdateType.General)[0];
			UpdateFile script = manager.UpdateFiles.Get(UpdateType.Script)[0];
			Assert.Equal("Textes allemands", general.Name);

			// General updates are offered checked, the others are left to the user
			UpdateCenterTreeView tree = new UpdateCenterTreeView(m_app);
			tree.SetDataSource(manager);
			Assert.Equal(2, tree.Nodes.Count);
			Assert.Equal(new object[] { general }, tree.GetSelected().ToArray());

			// The download lands in the application's own update folder, not in the test copy, so
			// it is deleted in finally.
			string target = m_app.Path + "update\\" + Path.GetFileName(general.FilePath);
			try
			{
				Assert.True(general.Download());
				Assert.Equal(File.ReadAllBytes(Path.Combine(m_data, "updates/Deutsch.txt")), File.ReadAllBytes(target));
				Assert.True(general.IsWaitingForInstall());

				// A downloaded update waits for the restart: it is not offered again
				tree.SetDataSource(manager);
				foreach (TreeNode node in tree.Nodes)
					node.Checked = true;
				Assert.Equal(new object[] { script }, tree.GetSelected().ToArray());
			}
			finally
			{
				File.Delete(target);
			}
		}

		/// <summary>
		/// The update center asks for the manifest itself, lists the updates, installs the
		/// checked one and offers the restart; the installed update is no longer offered
		/// </summary>
		[Fact]
		public void TheUpdateCenterListsTheUpdatesInstallsOneAndOffersTheRestart()
		{
			// Installing writes into the application's Languages folder, outside the test copy, so
			// the file is deleted in finally.
			string target = Path.Combine(m_app.Path, "Languages", "Deutsch.txt");
			Form page = null;
			try
			{
				m_app.Commands["UpdateCenterCommand"].Execute();
				// The command opens the update center as an MDI child of the main form.
				foreach (Form child in ((Form)m_app.Parent).MdiChildren)
				{
					if (child is UpdateCenterPage)
						page = child;
				}
				UpdateCenterTreeView tree = Find<UpdateCenterTreeView>(page);
				DateTime start = DateTime.Now;
				// The manifest loads in the background; messages are pumped until the tree shows
				// nodes, for at most 15 seconds.
				while (!(tree.Visible && tree.Nodes.Count > 0) && (DateTime.Now - start).TotalSeconds < 15)
				{
					System.Windows.Forms.Application.DoEvents();
					Thread.Sleep(20);
				}
				Assert.Equal(2, tree.Nodes.Count);

				MibeTo.Controls.OCButton install = null;
				foreach (Control control in page.Controls)
				{
					// The install button is found by its localized caption.
					if (control is MibeTo.Controls.OCButton && control.Text == m_app.GetResourceString("WIN_UPD_INSTALL"))
						install = (MibeTo.Controls.OCButton)control;
				}
				// The restart offer is answered No so the application is not restarted; exactly
				// one message, with the default caption, may be shown.
				string[] shown = AppFixture.Answer(DialogResult.No, delegate { install.PerformClick(); });

				Assert.Equal(new string[] { m_app.GetResourceString("DEFAULT_MSG_CAPTION") }, shown);
				Assert.Equal(File.ReadAllBytes(Path.Combine(m_data, "updates/Deutsch.txt")), File.ReadAllBytes(target));
				Assert.Equal(1, tree.Nodes.Count);
			}
			finally
			{
				if (page != null)
					page.Close();
				File.Delete(target);
			}
		}

		/// <summary>
		/// A file that cannot be replaced (a folder stands in its way, with one of the file's name
		/// inside so that no system copies into it) leaves the update not installed and offered
		/// again, and the installer free
		/// </summary>
		[Fact]
		public void AnUpdateWhoseFileCannotBeReplacedIsNotInstalled()
		{
			UpdateManager manager = new UpdateManager(m_app);
			ManualResetEvent done = new ManualResetEvent(false);
			manager.ConnectionChanged += delegate
			{
				if (manager.ConnectionState == ConnectionStateEx.Success)
					done.Set();
			};
			manager.DownloadManifest();
			Assert.True(done.WaitOne(15000));
			UpdateFile general = manager.UpdateFiles.Get(UpdateType.General)[0];

			string target = Path.Combine(m_app.Path, "Languages", "Deutsch.txt");
			// A folder at the target path, holding a folder with the file's name, makes replacing
			// the file fail.
			Directory.CreateDirectory(Path.Combine(target, "Deutsch.txt"));
			try
			{
				manager.Installer.Add(general);
				// Install returns 0 here, and afterwards the manager is no longer working and the
				// update is neither waiting nor installed.
				Assert.Equal(0, manager.Installer.Install());
				Assert.False(manager.IsWorking());
				Assert.False(general.IsWaitingForInstall());
				Assert.False(general.IsInstalled());
			}
			finally
			{
				// The recursive delete removes both folders created above.
				Directory.Delete(target, true);
			}
		}

		[Fact]
		public void AnUnreachableManifestIsAnErrorState()
		{
			// A path the server does not serve; Dispose restores the saved Url.
			m_app.Settings.Url = m_url + "nothing/";
			UpdateManager manager = new UpdateManager(m_app);
			ManualResetEvent done = new ManualResetEvent(false);
			manager.ConnectionChanged += delegate
			{
				if (manager.ConnectionState == ConnectionStateEx.Success || manager.ConnectionState == ConnectionStateEx.Error)
					done.Set();
			};
			manager.DownloadManifest();
			Assert.True(done.WaitOne(15000));
			Assert.Equal(ConnectionStateEx.Error, manager.ConnectionState);
			Assert.False(manager.IsManifestFileDownloaded());
		}

		#endregion

		#region Online pane

		[Fact]
		public void TheOnlinePaneShowsTheServicesBanner()
		{
			// The pane fetches its banner in the background; messages are pumped until the picture
			// has an image, for at most 30 seconds.
			Online online = new Online(m_app);
			try
			{
				PictureBox picture = Find<PictureBox>(online.GetControl());
				DateTime start = DateTime.Now;
				while (picture.Image == null && (DateTime.Now - start).TotalSeconds < 30)
				{
					System.Windows.Forms.Application.DoEvents();
					Thread.Sleep(50);
				}
				Assert.NotNull(picture.Image);
				Assert.Equal(468, picture.Image.Width);
			}
			finally
			{
				// UnInitialize runs in finally so the pane is released even when the banner never
				// arrives.
				online.UnInitialize();
			}
		}

		#endregion

		#region Sniffer

		[Fact]
		public void TheSnifferListsTheOffersOfTheWine()
		{
			// The page is shown non-modally and fetches offers in the background; the list is
			// searched again on each pass because it may not exist yet.
			using (FinderPage page = new FinderPage(m_app))
			{
				page.SetValues("Château Margaux", "2001");
				page.Show();
				FinderListBox list = null;
				DateTime start = DateTime.Now;
				while ((list == null || !list.Visible) && (DateTime.Now - start).TotalSeconds < 15)
				{
					System.Windows.Forms.Application.DoEvents();
					Thread.Sleep(20);
					list = Find<FinderListBox>(page);
				}
				Assert.True(list.Visible);
				Assert.Equal(1, list.Items.Count);
				// Exactly one offer, whose SystemUid is compared with the expected value.
				Assert.Equal("O2", ((Result)list.Items[0]).SystemUid);
				page.Close();
			}
		}

		/// <summary>
		/// Depth-first search: each child is checked before its descendants, and the first match in
		/// Controls order is returned, or null when none matches.
		/// </summary>
		private static T Find<T>(Control parent) where T : Control
		{
			foreach (Control control in parent.Controls)
			{
				T found = control as T;
				if (found == null)
					found = Find<T>(control);
				if (found != null)
					return found;
			}
			return null;
		}

		#endregion

		#region Bug report

		[Fact]
		public void TheCrashLogIsUploadedToTheStandIn()
		{
			// BugReport reads debug.log beside its assembly; the file's content is saved and
			// restored in finally.
			string log = Path.Combine(Path.GetDirectoryName(typeof(BugReport).Assembly.Location), "debug.log");
			string saved = File.Exists(log) ? File.ReadAllText(log) : null;
			// The marker holds characters with a meaning in URL-encoded data, and a new GUID, so
			// finding it proves this upload arrived intact.
			string marker = "crash &a=1+1 " + Guid.NewGuid().ToString("N");
			try
			{
				File.WriteAllText(log, marker + Environment.NewLine);
				Assert.True(new BugReport().Send());

				string reports = Path.Combine(m_data, "bugreports");
				string stored = null;
				// Polls up to 100 times at 100 ms intervals for a file in the server's bugreports
				// folder that contains the marker.
				for (int i = 0; i < 100 && stored == null; i++)
				{
					if (Directory.Exists(reports))
					{
						foreach (string file in Directory.GetFiles(reports))
						{
							if (File.ReadAllText(file).Contains(marker))
								stored = file;
						}
					}
					if (stored == null)
						Thread.Sleep(100);
				}
				Assert.NotNull(stored);
			}
			finally
			{
				// A log that did not exist before is deleted; otherwise its old content is written
				// back.
				if (saved == null)
					File.Delete(log);
				else
					File.WriteAllText(log, saved);
			}
		}

		#endregion
	}
}
