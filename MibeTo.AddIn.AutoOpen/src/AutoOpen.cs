/*
 * Reopens the last recorded file at startup: OnInitialize must run first because it subscribes to
 * the application's events, and the path travels through the "AddIn"/"Auto" setting, written by
 * the MibeTo handler and read by the startup handler.
 */
using MibeTo.Application;

namespace MibeTo.AddIn.AutoOpen
{
	public class AutoOpen : IAddIn
	{
		private IApplication m_application = null;

		public AutoOpen()
		{

		}
		public void OnUnInitialize()
		{

		}
		public void OnCommand(int command)
		{
		}
		public void OnInitialize(IApplication application)
		{
			m_application = application;
			CreateEvents();
		}
		private void CreateEvents()
		{
			m_application.ApplicationStartUp += new System.EventHandler(m_application_ApplicationStartUp);
			m_application.MibeTo += new System.EventHandler(m_application_MibeTo);
		}
		public void OnRegisterMenus(AddInMenus addInMenus)
		{
			addInMenus.SetMainMenuCaption("Ouverture automatique chargée");
		}

		private void m_application_ApplicationStartUp(object sender, System.EventArgs e)
		{
			// Skipped when a startup file was already requested, so the stored path does not
			// override it.
			if (m_application.OpenAtStartUp == null)
			{
				string fichierCave = m_application.AppSettings["AddIn"]["Auto"];
				if (fichierCave != null && fichierCave != string.Empty && System.IO.File.Exists(fichierCave))
				{
					m_application.Open(fichierCave);
				}
			}
		}

		private void m_application_MibeTo(object sender, System.EventArgs e)
		{
			// With no active cellar, the previously stored path is kept.
			if (m_application.ActiveCellar != null)
			{
				m_application.AppSettings["AddIn"]["Auto"] = m_application.ActiveCellar.FilePath;
			}
			System.Windows.Forms.Application.DoEvents();
		}
	}
}
