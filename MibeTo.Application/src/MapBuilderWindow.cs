/*
 * Hosts an AdministrationMapPage as a modal map editor with its own command bars, exposing the
 * edited Map and routing the bars' help request to the navigator window.
 */
using System.Windows.Forms;
using System.Resources;

using MibeTo.Framework.Core;
using MibeTo.Controls;
using MibeTo.Application.Layer;

namespace MibeTo.Application
{
    public class MapBuilderWindow : DefaultWindow, IMapBuilderWindow
	{
		internal MapBuilderWindow(IApplication application) : base(application, true)
        {
		    mapPage = new AdministrationMapPage(application);
		    
		    // The manager builds its bars into the page's panCommandBars panel, and CommandBars
		    // returns this manager's CommandBarManager, so the bars callers see are the ones set
		    // up here.
		    m_manager = new DefaultCommandBarManager(Application, mapPage.panCommandBars);
		    m_manager.Perform();
		    m_manager.SetValues(true, false);
		    m_manager.RequestHelp += new System.EventHandler(OnHelpRequested);
            new ScreenPositionSaver(Application, mapPage, "MapBuilder");
        }

		AdministrationMapPage mapPage = null;
		DefaultCommandBarManager	m_manager = null;

		#region IMapBuilderWindow implementation

		public Map ActiveMap
		{
			get
			{
				return mapPage.Map;
			}
			set
			{
				mapPage.Map = value;
			}
		}
		#endregion

		#region IDialogWindow implementation
		public DialogResult ShowDialog()
		{
			Application.DisplayingModalDialog = true;

			// After the dialog closes, its size is written to Settings.AdminRackPageSize, the
			// setting that RackBuilderWindow applies to its page on load.
			DialogResult ret = mapPage.ShowDialog(((OCApplication)Application).Parent);
			((OCApplication)Application).Settings.AdminRackPageSize = mapPage.Size;


			
			Application.DisplayingModalDialog = false;
			return ret;
		}
		#endregion
		
		public override WindowType Type
		{
			get	{ return WindowType.MapBuilder; }
		}


		public override CommandBarManager CommandBars
		{
			get	{ return m_manager.CommandBarManager; }
		}

		private void OnHelpRequested(object sender, System.EventArgs e)
		{
			INavigatorWindow	w = (INavigatorWindow)Application.GetWindow(WindowType.Navigator);
			// The help address is plain string concatenation, so Settings.Url needs its trailing
			// separator; Show then opens the address through the navigator window.
			w.SetUrl(((OCApplication)Application).Settings.Url + "1036/Windows/MapBuilder.aspx");
			w.Show();
		}
	}
}
