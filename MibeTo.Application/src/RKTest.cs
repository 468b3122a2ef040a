/*
 * Keeps one shortcut item at position 0 of the welcome window's shortcut list. OnStart handles a
 * welcome window that is already open, then listens for new windows so later welcome windows are
 * handled too. Each handled window's Changed event puts the item back if it has been removed.
 */
using System;
using System.Windows.Forms;

namespace MibeTo.Application {
	public class RKTest : DefaultRootKit {
	    /// <summary>
	    /// One shared instance is added to every window, and Contains checks its Id, so a window
	    /// never gets a second copy.
	    /// </summary>
	    private ShortcutItem item = new ShortcutItem("TEST", "CommandName", "1 JOUR 1 VIN", "Permet d'importer les fiches d'un jour 1 vin", null);

	    internal RKTest() { }

	    public override void OnInitialize(IApplication application) {
	    }
	    
	    private void test(object sender, EventArgs e) {
	    	System.Windows.Forms.MessageBox.Show(sender.GetType().ToString());
	    }
        
        
		private void OnStart(object sender, EventArgs e) {
			WindowsCollection welcomeWindows = this.Application.Windows.GetWindows(WindowType.Welcome);
			if (welcomeWindows.Count > 0)
				HandleWelcomeWindow((IWelcomeWindow) welcomeWindows[0]);
				
		    this.Application.NewWindow += new WindowEventHandler(OnNewWindow);
		}
		
		private void OnNewWindow(object sender, WindowEventArgs e) {
			if (e.Window.Type == WindowType.Welcome)
				HandleWelcomeWindow((IWelcomeWindow) e.Window);
		}
		
		private void HandleWelcomeWindow(IWelcomeWindow window) {
			// If Add raises Changed, OnChanged finds the item already present and adds nothing.
			window.Shortcuts.Changed += new EventHandler(OnChanged);
		    if (! window.Shortcuts.Contains(item.Id)) {
			    window.Shortcuts.Add(item, 0);
			}
		}
		
		private void OnChanged(object sender, EventArgs e) {
			IWelcomeWindow window = null;
			// Only the first welcome window is checked here, whichever collection raised Changed.
			WindowsCollection list = this.Application.Windows.GetWindows(WindowType.Welcome);
			if (list.Count > 0)
				window = (IWelcomeWindow) list[0];
			
			if (window != null && ! window.Shortcuts.Contains(item.Id)) {
			    window.Shortcuts.Add(item, 0);
			}
		}
	}
}
