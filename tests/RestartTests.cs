/*
 * Checks that a legend, a wine template and the recent-file entry survive quitting and starting
 * the program again.
 */
using MibeTo.Application;
using MibeTo.Framework.Core;
using Xunit;

namespace MibeTo.Tests
{
	/// <summary>
	/// What the program keeps across a restart: legends, templates and the recent files.
	/// </summary>
	public class RestartTests
	{
		[Fact]
		public void ALegendAndATemplateMadeThroughTheirManagersAreThereAfterARestart()
		{
			string path = AppFixture.NewCellar("restart");
			OCApplication app = AppFixture.Start();
			app.Open(path);
			NameLegend legend = new NameLegend("Margaux");
			app.Legends.Legends.Add(legend);
			app.Legends.PerformSave();
			Wine wine = (Wine)app.ActiveCellar.CreateItem(ObjectType.Wine);
			wine.Name = "Restart " + System.Guid.NewGuid().ToString("N");
			wine.Save();
			int templates = app.WineTemplates.Count;
			app.WineTemplates.Create(wine);
			// Closing before quitting records the cellar in the recent files, which is checked
			// first after the restart.
			app.Close();
			app.Quit();

			app = AppFixture.Start();
			try
			{
				Assert.Equal(path, app.RecentFiles[0].FilePath);
				app.RecentFiles[0].Open();
				Assert.Equal(1, app.Legends.Legends.Count);
				Assert.Equal("Margaux", app.Legends.Legends[0].Value);
				Assert.Equal(templates + 1, app.WineTemplates.Count);
				bool found = false;
				for (int i = 0; i < app.WineTemplates.Count; i++)
				{
					// The template's name starts with the unique wine name, which tells it apart
					// from templates left by other runs.
					if (app.WineTemplates[i].Name.StartsWith(wine.Name))
					{
						found = true;
						// Removing the template keeps the saved list from growing with each run.
						app.WineTemplates.Remove(app.WineTemplates[i]);
						break;
					}
				}
				Assert.True(found);
			}
			finally
			{
				app.Close();
				app.Quit();
			}
		}
	}
}
