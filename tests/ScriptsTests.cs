using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using MibeTo.Application;
using MibeTo.Framework.Core;
using Xunit;

namespace MibeTo.Tests
{
	/// <summary>
	/// Scripts compiled and run against an open cellar, the shipped help topics and the desktop
	/// shortcut to the open cellar.
	/// </summary>
	public class ScriptsTests : IDisposable
	{
		private readonly string m_path = Path.Combine(Path.GetTempPath(), "scripts-" + Guid.NewGuid().ToString("N") + ".oc");
		private readonly string m_cache = Path.Combine(Path.GetTempPath(), "scripts-cache-" + Guid.NewGuid().ToString("N"));
		private readonly MibeTo.Framework.Core.Application m_cellars = new MibeTo.Framework.Core.Application();
		private readonly ArrayList m_calls = new ArrayList();

		public void Dispose()
		{
			m_cellars.Close();
			foreach (string f in Directory.GetFiles(Path.GetTempPath(), Path.GetFileNameWithoutExtension(m_path) + "*"))
			{
				File.Delete(f);
			}
			if (Directory.Exists(m_cache)) Directory.Delete(m_cache, true);
		}

		/// <summary>
		/// The program as a script or a command sees it: the open cellar, the resource keys as
		/// texts; the debug lines and messages are kept, as "name:text", in m_calls.
		/// </summary>
		private sealed class Fake : RealProxy
		{
			private readonly ScriptsTests m_test;

			public Fake(ScriptsTests test) : base(typeof(IApplication))
			{
				m_test = test;
			}

			public override IMessage Invoke(IMessage msg)
			{
				IMethodCallMessage call = (IMethodCallMessage)msg;
				object result = null;
				switch (call.MethodName)
				{
					case "get_ActiveCellar": result = m_test.m_cellars.ActiveCellar; break;
					case "GetResourceString": result = call.InArgs[0]; break;
					case "WriteDebug": m_test.m_calls.Add("WriteDebug:" + call.InArgs[0]); break;
					case "ShowMessage": m_test.m_calls.Add("ShowMessage:" + call.InArgs[1]); break;
				}
				Type type = ((MethodInfo)call.MethodBase).ReturnType;
				if (result == null && type.IsValueType && type != typeof(void))
					result = Activator.CreateInstance(type);
				return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
			}
		}

		private IApplication OpenCellar(string name)
		{
			m_cellars.Create(m_path, null, name, "Sous la maison");
			m_cellars.Open(m_path);
			Wine wine = (Wine)m_cellars.ActiveCellar.CreateItem(ObjectType.Wine);
			wine.Name = "Margaux";
			wine.Save();
			return (IApplication)new Fake(this).GetTransparentProxy();
		}

		[Fact]
		public void AScriptReadsTheOpenCellarThroughTheApplicationAndIsCompiledOnce()
		{
			IApplication app = OpenCellar("Cave de test");
			string text = "Wine wine = (Wine)App.ActiveCellar.GetCollection(ObjectType.Wine)[0];\r\n"
				+ "App.WriteDebug(App.ActiveCellar.Name + \" / \" + wine.Name);";

			using (ScriptHost host = new ScriptHost(app, text, m_cache + Path.DirectorySeparatorChar))
			{
				Assert.True(host.Compil(), host.Errors);
				Assert.True(host.Run(), host.Errors);
			}
			Assert.Contains("WriteDebug:Cave de test / Margaux", m_calls.ToArray());

			// The same text again comes from the cache: still one compiled file.
			using (ScriptHost host = new ScriptHost(app, text, m_cache + Path.DirectorySeparatorChar))
			{
				Assert.True(host.Compil());
				Assert.True(host.Run());
			}
			Assert.Single(Directory.GetFiles(m_cache));
		}

		[Fact]
		public void AMistakeIsReportedAtItsLineOfTheScriptAndARunTimeErrorByItsMessage()
		{
			IApplication app = OpenCellar("Cave");
			using (ScriptHost host = new ScriptHost(app, "int bottles = 1;\r\nint rows = ;\r\n", m_cache))
			{
				Assert.False(host.Compil());
				Assert.StartsWith("Ligne 2 :", host.Errors);
				Assert.False(host.Run());
			}
			using (ScriptHost host = new ScriptHost(app, "throw new InvalidOperationException(\"cave vide\");", m_cache))
			{
				Assert.True(host.Compil(), host.Errors);
				Assert.False(host.Run());
				Assert.Contains("cave vide", host.Errors);
			}
		}

		[Fact]
		public void TheShippedHelpCenterListsItsTopicsAndEveryPageItLinksIsShipped()
		{
			string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HelpCenter");
			HelpCenterReader reader = new HelpCenterReader(Path.Combine(folder, "Help.xml"));
			Assert.True(reader.ParseFile());

			ArrayList topics = new ArrayList();
			int pages = 0;
			IHelpIterator topic = reader.Root.GetIterator();
			topic.Reset();
			while (topic.MoveNext())
			{
				Assert.IsType<HelpTopic>(topic.Current);
				topics.Add(topic.Current.Name);
				IHelpIterator page = topic.Current.GetIterator();
				page.Reset();
				while (page.MoveNext())
				{
					Assert.IsType<HelpContent>(page.Current);
					Assert.True(File.Exists(Path.Combine(folder, page.Current.Link.Replace("%help%", ""))), page.Current.Link);
					pages++;
				}
			}
			Assert.Contains("Administration", topics.ToArray());
			Assert.True(pages >= 3);
		}

		[Fact]
		public void TheShortcutCommandWritesADesktopEntryThatOpensTheCellar()
		{
			string name = "Cave " + Guid.NewGuid().ToString("N");
			IApplication app = OpenCellar(name);
			string desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
			bool hadDesktop = Directory.Exists(desktop);
			string file = Path.Combine(desktop, "Raccourci vers " + name + ".lnk");
			try
			{
				new CreateShortcutCommand(app).Execute();

				Assert.Contains("ShowMessage:SHORTCUT_OK", m_calls.ToArray());
				string entry = File.ReadAllText(file);
				Assert.StartsWith("[Desktop Entry]", entry);
				Assert.Contains("Name=Raccourci vers " + name, entry);
				Assert.Contains("\"" + m_path + "\"", entry);
			}
			finally
			{
				if (File.Exists(file)) File.Delete(file);
				if (!hadDesktop && Directory.Exists(desktop)) Directory.Delete(desktop);
			}
		}
	}
}
