/*
 * Loads color preferences at startup and hands them to Update at shutdown. While a cellar is open,
 * it keeps a spy on wine objects so that each change refreshes the first wine list window and
 * every table window of subtype "wines". The spy created in OnMibeTo is kept in a field so that
 * OnCloseCellar can unregister that same instance.
 */
namespace MibeTo.Application
{
	using MibeTo.Framework.Core;
	using MibeTo.Live.Framework;
	using System;

	public class RKRefreshObject : DefaultRootKit
	{
		/// <summary>
		/// Replaced each time OnMibeTo runs with a cellar open; OnCloseCellar unregisters only the
		/// most recent one.
		/// </summary>
		DefaultSpyEx defaultSpy = null;

		internal RKRefreshObject()
		{
		}

		public override void OnInitialize(IApplication application)
		{
			base.OnInitialize (application);

			// Reset is called before Load on the shared instance.
			ColorPreference.Instance.Reset();
			ColorPreference.Instance.Load(application);

			application.MibeTo += new EventHandler(OnMibeTo);
			application.CloseCellar += new EventHandler(OnCloseCellar);
			application.ApplicationShutDown += new EventHandler(OnShutDown);
		}

		private void OnMibeTo(object sender, EventArgs e)
		{
			if(this.Application.ActiveCellar == null)
			{
				return;
			}

			defaultSpy = new DefaultSpyEx(ObjectType.Wine);
			defaultSpy.Change += new EventHandler(OnChanged);
			this.Application.ActiveCellar.RegisterSpy(defaultSpy);
		}

		private void OnCloseCellar(object sender, EventArgs e)
		{
			if(this.Application.ActiveCellar == null)
			{
				return;
			}

			this.Application.ActiveCellar.UnRegisterSpy(defaultSpy);
		}

		private void OnChanged(object sender, EventArgs e)
		{
			// A value of "1" for auto_refresh_ex skips the refresh; any other value lets it run.
			if(this.Application.AppSettings["global"]["auto_refresh_ex"] == "1")
			{
				return;
			}

			// The busy cursor is set before both refreshes and cleared after them.
			this.Application.SetCursor(true);
			this.Handle((Wine)defaultSpy.Source, defaultSpy.Action);
			this.Application.SetCursor(false);
		}

		private void Handle(Wine wine, MibeTo.Framework.Core.ActionType action)
		{
			this.RefreshWineListWindow();
			this.RefreshExcelWindow();
		}

		private void RefreshExcelWindow()
		{
			WindowsCollection tables = this.Application.Windows.GetWindows(WindowType.Table);

			if(tables.Count == 0)
			{
				return;
			}

			// Tables with any other SubType are skipped; BeginUpdate and EndUpdate bracket each
			// grid reload.
			for(int index=0;index<tables.Count; index++)
			{
				ITableWindow window = (ITableWindow)tables[index];

				if(window.SubType != "wines")
				{
					continue;
				}

				window.BeginUpdate();
				GridHelper.LoadWinesGrid(window.Table);
				window.EndUpdate();
			}
		}

		private void RefreshWineListWindow()
		{
			WindowsCollection list = this.Application.Windows.GetWindows(WindowType.WineList);
			// Only the first WineList window is refreshed.
			if(list.Count == 0)
			{
				return;
			}

			((IWineListWindow)list[0]).Refresh();
		}

		private void OnShutDown(object sender, EventArgs e)
		{
			ColorPreference.Instance.Update(this.Application);
		}
	}
}
