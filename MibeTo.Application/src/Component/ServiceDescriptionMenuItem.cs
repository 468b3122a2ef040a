/*
 * A menu item captioned with a live service description's Name that keeps the description, so a
 * click handler can read it back through Service.
 */
namespace MibeTo.Application.Component
{
	/// <summary>
	/// Summary description for ServiceDescriptionMenuItem.
	/// </summary>
	public class ServiceDescriptionMenuItem : System.Windows.Forms.MenuItem
	{
		// Service Description
		private MibeTo.Application.LiveService.ServiceDescription m_service;

		// constructor
		internal ServiceDescriptionMenuItem(MibeTo.Application.LiveService.ServiceDescription service):base(service.Name)
		{
			m_service = service;
		}

		// Get ServiceDescription
		public MibeTo.Application.LiveService.ServiceDescription Service
		{
			get
			{
				return m_service;
			}
		}
	}
}
