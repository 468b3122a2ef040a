/*
 * Explorer pane that hosts a live statistics control filling the whole pane, with its title taken
 * from the EXP_LIVESTATS resource string. The pane creates one chart list, gives it to the control
 * at construction and exposes it through Charts. Code that uses the pane therefore shares the same
 * list with the control.
 */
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
	/// Summary description for Explorer.
	/// </summary>	
	public class LiveExplorer : DefaultExplorer
	{		
        private Component.LiveStatsExplorer m_liveStatsControl = null;
        internal ChartList m_charts = new ChartList();
     
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="application"></param>
        internal LiveExplorer(IApplication application)
            :
            base(application.GetResourceString("EXP_LIVESTATS"))
        {            
            SetApplication(application);
            m_liveStatsControl = new Component.LiveStatsExplorer(application, m_charts);
            m_liveStatsControl.Dock = DockStyle.Fill;
            SetValues("Volet statistiques", "Jean Martin", "Volet statistiques");
            this.SetControl(m_liveStatsControl);
        }        

        internal ChartList Charts
        {
            get
            {
                return m_charts;
            }
        }

        
	}	
}
