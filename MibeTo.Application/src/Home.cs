/*
 * Home pane that shows a HomeExplorer and feeds it messages from a MessageEngine. The engine reads
 * from the settings URL through the configured proxy and works in an Online folder under the
 * application path.
 */
using System;
using System.Windows.Forms;
using MibeTo.Messaging.Core;
using MibeTo.Application.Component;

namespace MibeTo.Application
{
	public class Home : DefaultExplorer
	{
		private MessageEngine m_engine = null;
		private HomeExplorer m_homeControl = null;
		
		internal Home(IApplication application) : base(application.GetResourceString("EXP_HOME"))
		{
			SetApplication(application);
		m_homeControl = new HomeExplorer(application);
			m_homeControl.Dock = DockStyle.Fill;
			SetValues("Volet d'accueil","Paul Martin","Volet d'accueil MibeTo!"); 
			SetControl(m_homeControl);
		
                m_engine = new MessageEngine(Application.Path + @"Online\", ((OCApplication)application).Settings.Url, 15, ((OCApplication)application).Settings.Proxy);
                m_engine.Error += new EventHandler(m_engine_Error);
                m_engine.ReadComplete += new EventHandler(m_engine_ReadComplete);
                // The engine starts only when connections are allowed. Otherwise the control shows
                // the message-center error at once, just as it does on any engine Error.
                if (((OCApplication)application).Settings.AllowConnection)
                    m_engine.Start();
                else
                    m_homeControl.SetMessageCenterError();
		}

		private void m_engine_Error(object sender, EventArgs e)
		{
			m_homeControl.SetMessageCenterError();
		}

		private void m_engine_ReadComplete(object sender, EventArgs e)
		{
			m_homeControl.SetMessages(m_engine.Messages);
		}

		public override void UnInitialize()
		{
			base.UnInitialize ();
			m_engine.Stop();
		}
	}
}
