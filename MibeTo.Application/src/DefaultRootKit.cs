/*
 * Base root kit that stores the application passed to OnInitialize; Application stays null until a
 * subclass calls base.OnInitialize.
 */
using System.Windows.Forms;

namespace MibeTo.Application
{
	public class DefaultRootKit : IRootKit
	{
		private IApplication m_application = null;

		internal DefaultRootKit()
		{

		}

		public IApplication Application
		{
			get { return m_application;}
		}

		public virtual void OnInitialize(IApplication application)
		{
			m_application = application;
		}

		public virtual void OnUnInitialize()
		{
		}
	} 
}
