using System;
using System.IO;
using System.Windows.Forms;
using MibeTo.Application;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MibeTo.Tests
{
	/// <summary>
	/// The program started once for the tests that need it, as Main starts it (without the
	/// message loop), with the welcome window and the crash-log offer turned off in its settings.
	/// </summary>
	public sealed class AppFixture : IDisposable
	{
		public readonly OCApplication App;

		public AppFixture()
		{
			App = Start();
		}

		public static OCApplication Start()
		{
			ApplicationSettings settings = new ApplicationSettings();
			settings["global"]["welcome"] = "0";
			settings["global"]["disable_bug_report"] = "1";
			settings["General"]["DisableUpdateCenterMessage"] = "T";
			settings.Save();
			OCApplication app = new OCApplication();
			app.Start();
			return app;
		}

		/// <summary>
		/// A new cellar file in the temporary folder, made by the framework as the new-cellar
		/// wizard makes it
		/// </summary>
		public static string NewCellar(string name)
		{
			string path = Path.Combine(Path.GetTempPath(), name + "-" + Guid.NewGuid().ToString("N") + ".oc");
			new MibeTo.Framework.Core.Application().Create(path, null, name, "test");
			return path;
		}

		/// <summary>
		/// Answers every modal dialog (a message, a confirmation) that opens while the action
		/// runs, as a user clicking the given button; returns the captions of those dialogs
		/// </summary>
		public static string[] Answer(DialogResult answer, Action action)
		{
			System.Collections.Generic.List<string> shown = new System.Collections.Generic.List<string>();
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form form in System.Windows.Forms.Application.OpenForms)
				{
					if (form.Modal && form.Visible)
					{
						shown.Add(form.Text);
						form.DialogResult = answer;
						break;
					}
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
			return shown.ToArray();
		}

		public void Dispose()
		{
			App.Close();
			App.Quit();
		}
	}

	[CollectionDefinition("app")]
	public class AppCollection : ICollectionFixture<AppFixture>
	{
	}
}
