/*
 * Runs the messaging engines against a local OnlineServer on a free loopback port, which serves
 * files from the test's data folder. The engines work in the background and report through events,
 * so each test waits on a ManualResetEvent for up to 15 seconds before checking results. The
 * working folder where the engines cache downloads is a fresh temporary folder that Dispose
 * removes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using MibeTo.Messaging.Core;
using MibeTo.Stubs;
using Xunit;

namespace MibeTo.Tests
{
	/// <summary>
	/// The messaging engines against the local stand-in of the online service.
	/// </summary>
	public class OnlineServiceTests : IDisposable
	{
		private readonly OnlineServer m_server;
		private readonly string m_url;
		private readonly string m_work;

		public OnlineServiceTests()
		{
			// Port 0 lets the system pick a free port, and the listener is stopped straight away
			// so that OnlineServer can bind to it.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			m_server = new OnlineServer(port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"));
			m_server.Start();
			m_url = "http://127.0.0.1:" + port + "/";
			// The trailing separator matters because the tests build cached file paths by plain
			// concatenation, as in m_work + "b1.png".
			m_work = Path.Combine(Path.GetTempPath(), "online" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
			Directory.CreateDirectory(m_work);
		}

		public void Dispose()
		{
			m_server.Stop();
			Directory.Delete(m_work, true);
		}

		[Fact]
		public void MessagesAreReadAndCachedInTheWorkingFolder()
		{
			MessageEngine engine = new MessageEngine(m_work, m_url, 0, null);
			ManualResetEvent done = new ManualResetEvent(false);
			engine.ReadComplete += delegate { done.Set(); };
			engine.Start();

			Assert.True(done.WaitOne(15000));
			Assert.Equal(2, engine.Messages.Count);
			Assert.Equal("Bienvenue", engine.Messages[0].Title);
			Assert.Equal(MessageType.Link, engine.Messages[1].MessageType);
			Assert.True(File.Exists(m_work + "messages60.xml"));
		}

		[Fact]
		public void ABannerIsDownloadedAndBecomesCurrent()
		{
			BannerEngine engine = new BannerEngine(m_work, m_url, 60, 0, null);
			ManualResetEvent changed = new ManualResetEvent(false);
			engine.BannerChange += delegate { changed.Set(); };
			engine.Start();

			Assert.True(changed.WaitOne(15000));
			Assert.Equal("b1.png", engine.Current.Uid);
			Assert.True(engine.Current.IsLoaded);
			Assert.Equal(468, engine.Current.Image.Width);
			Assert.True(File.Exists(m_work + "b1.png"));
			engine.Stop();
		}

		/// <summary>
		/// Records each reported status and stops waiting on Finish or Error, returning the last
		/// status seen; Connecting remains only if no event arrives, which the wait assertion rules
		/// out.
		/// </summary>
		private static ProgressStatusType Search(FinderEngine engine)
		{
			ProgressStatusType last = ProgressStatusType.Connecting;
			ManualResetEvent done = new ManualResetEvent(false);
			engine.Progress += delegate(object sender, ProgressEventArgs pea)
			{
				last = pea.Status;
				if (pea.Status == ProgressStatusType.Finish || pea.Status == ProgressStatusType.Error)
					done.Set();
			};
			engine.Start();
			Assert.True(done.WaitOne(15000));
			return last;
		}

		[Fact]
		public void AFinderSearchReturnsTheMatchingOffersOnly()
		{
			// A single offer matches 'margaux' for 2001: O2, at a unit price of 98.
			FinderEngine engine = new FinderEngine(m_url + string.Format("Finder.aspx?Search={0}&Year={1}", "margaux", 2001), 1, null);

			Assert.Equal(ProgressStatusType.Finish, Search(engine));
			Assert.Equal(1, engine.Results.Count);
			Assert.Equal("O2", engine.Results[0].SystemUid);
			Assert.Equal(98f, engine.Results[0].UnitPrice);
		}

		[Fact]
		public void AServerErrorReachesTheErrorPaths()
		{
			// Empty search values, a page the server lacks and a message folder with nothing in it
			// must each end on the error path instead of leaving the wait to time out.
			FinderEngine finder = new FinderEngine(m_url + "Finder.aspx?Search=&Year=", 1, null);
			Assert.Equal(ProgressStatusType.Error, Search(finder));

			FinderEngine missing = new FinderEngine(m_url + "Missing.aspx", 1, null);
			Assert.Equal(ProgressStatusType.Error, Search(missing));

			MessageEngine messages = new MessageEngine(m_work, m_url + "nothing/", 0, null);
			ManualResetEvent failed = new ManualResetEvent(false);
			messages.Error += delegate { failed.Set(); };
			messages.Start();
			Assert.True(failed.WaitOne(15000));
		}
	}
}
