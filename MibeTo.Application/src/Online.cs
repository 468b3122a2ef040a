using System;
using System.IO;
using System.Windows.Forms;

using MibeTo.Application.Charting;
using MibeTo.Application.Component;
using MibeTo.Application.Layer;

using MibeTo.Controls;
using MibeTo.Controls.Helper;

using MibeTo.Framework;
using MibeTo.Framework.Core;

using MibeTo.Live.Framework;


using MibeTo.Messaging.Core;


namespace MibeTo.Application
{
	/// <summary>
	/// Summary description for Online.
	/// </summary>
	public class Online : DefaultExplorer
	{
        private Component.OnlineExplorer m_onlineControl = null;
        private BannerEngine m_engine = null;
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="application"></param>
        internal Online(IApplication application)
            :
            base(application.GetResourceString("EXP_PARTNERS"))
        {
            SetApplication(application);

            m_onlineControl = new Component.OnlineExplorer(application);
            m_onlineControl.Dock = DockStyle.Fill;
            SetValues("MibeTo Online", "Jean Martin", "Volet MibeTo Online");
            this.SetControl(m_onlineControl);
            m_onlineControl.ClickAds += new EventHandler(m_onlineControl_ClickAds);
            // The banner folder is formed by appending "Online" and the system's separator directly
            // to application.Path (the images are opened by GDI+, which reads the path as given),
            // so the path must end with a separator. The constructor casts application to
            // OCApplication, so it accepts only that type.
            m_engine = new MibeTo.Messaging.Core.BannerEngine(application.Path + "Online" + Path.DirectorySeparatorChar,
                ((OCApplication)application).Settings.Url, 10, 15, ((OCApplication)application).Settings.Proxy);
            m_engine.BannerChange += new EventHandler(m_engine_BannerChange);

            // The engine is created and wired even when connections are disallowed, so m_engine is
            // never null and UnInitialize can call Stop unconditionally. Only the start of
            // fetching depends on AllowConnection.
            if (((OCApplication)application).Settings.AllowConnection)
                m_engine.Start();
        }

        private void m_engine_BannerChange(object sender, EventArgs e)
        {
            m_onlineControl.SetBanner(m_engine.Current);
        }

        /// <summary>
        /// Base uninitialization runs first and the banner engine is stopped after it.
        /// </summary>
        public override void UnInitialize()
        {
            base.UnInitialize();
            m_engine.Stop();
        }        

        private void m_onlineControl_ClickAds(object sender, EventArgs e)
        {
            this.Application.SetCursor(true);
            INavigatorWindow navWindow = (INavigatorWindow)this.Application.GetWindow(WindowType.Navigator, null);
            // With no navigator window, a banner click only toggles the busy cursor.
            if (navWindow != null)
            {
                // Settings.Url is prefixed directly, so it must end with "/". The result is, e.g.,
                // Url + "Redirect.aspx?Type=Ads&Target=" + BannerUid.
                navWindow.SetUrl(((OCApplication)this.Application).Settings.Url + String.Format("Redirect.aspx?Type={0}&Target={1}",
                    "Ads", m_onlineControl.BannerUid));
                navWindow.Show();
            }
            this.Application.SetCursor(false);
        }
        

	}
}
