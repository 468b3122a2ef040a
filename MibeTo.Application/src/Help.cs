/*
 * Help pane that parses a help topic tree from an XML file under the application path. Parsing
 * runs on a background STA thread, and the root is then handed to the tree control on the UI
 * thread. Selecting a HelpContent node, or calling NavigateTo with read set, opens that node's
 * link. Web links open in the navigator window and all other links in the help center window.
 */
using System;
using System.Threading;
using MibeTo.Live.Framework;
using MibeTo.Application.Component;

namespace MibeTo.Application
{
	public class Help : DefaultExplorer
	{
        private const string HELP_CENTER_PATH = @"HelpCenter\Help.xml";
 
		public event EventHandler BusyChange;
		public event EventHandler CoreInstallComplete;

		private HelpCenterExplorer m_helpControl = new HelpCenterExplorer();
		private HelpCenterReader m_reader = null;
		private Thread m_helpTh = null;
		/// <summary>
		/// Holds the result of the recursive Find; NavigateTo clears it before each search.
		/// </summary>
		private HelpComponent m_hcFind = null;
		
		internal Help(IApplication application) : base(application.GetResourceString("EXP_HELP"))
		{
			SetApplication(application);
            this.m_reader = new HelpCenterReader(application.Path + HELP_CENTER_PATH);
			m_helpControl.Size = new System.Drawing.Size(200,200);
			m_helpControl.Change+=new EventHandler(m_helpControl_Change);

			SetValues("Volet d'aide","Paul Martin","Volet d'aide MibeTo!");
			SetControl(m_helpControl);
			m_helpControl.CreateControl();
            m_helpControl.SetApplication(application);
			CreateThread();
		}

		private void FireBusyChange()
		{
			if(BusyChange != null)
			{
				BusyChange(this,EventArgs.Empty);
			}
		}

		private void FireCoreInstallComplete()
		{
			if(CoreInstallComplete != null)
			{
				CoreInstallComplete(this,EventArgs.Empty);
			}
		}

		private void CreateThread ()
		{
			m_helpTh = new Thread(new ThreadStart(this.CreateHelpTopics));
			m_helpTh.ApartmentState = ApartmentState.STA;
			m_helpTh.IsBackground = true;
			m_helpTh.Start();
		}

		private void CreateHelpTopics ()
		{
			if (m_reader.ParseFile())
			{
				// The parsed tree reaches the control only after this delay. BeginInvoke runs
				// Process on the control's thread rather than on this worker thread.
				Thread.Sleep(7000);
				m_helpControl.BeginInvoke(
					new HelpCenterExplorer.BackgroundWorker(Process),
					new object[] {m_reader.Root});

			}
       
			try
			{
				m_helpTh.Abort();
			}
			catch{}
			finally
			{
				if (m_helpTh != null)
					m_helpTh = null;
			}
		}

		private void Process(HelpComponent hp)
		{
			m_helpControl.Process(hp);
		}

		public void NavigateTo(string name,bool read)
		{
			HelpComponent hc = null;
			m_hcFind = null;
			// When no root is loaded, nothing is searched or opened.
			if (m_reader.Root == null) return;
            m_reader.Root.GetIterator().Reset();
			Find(name,m_reader.Root.GetIterator());
			hc = m_hcFind;
			if (read && hc != null)
				ExecuteHelp(hc);
		}

		internal void Find(string name,IHelpIterator iterator)
		{
			// Searches depth-first. Once m_hcFind is set, every deeper call returns at once, but
			// the loop at the current level still compares later siblings, so a later sibling with
			// the same name replaces the match.
			if (m_hcFind != null) return;
			iterator.Reset();
			while (iterator.MoveNext())
			{
				if (iterator.Current.Name == name)
				{
					m_hcFind = iterator.Current;
				}

				Find(name,iterator.Current.GetIterator());
			}
		}

		private void ExecuteHelp(HelpComponent hc)
		{
			Application.SetCursor(true);
			if (hc.Link.StartsWith("http://"))
			{
				INavigatorWindow w = (INavigatorWindow)Application.GetWindow(WindowType.Navigator);
				if (w != null) 
				{
                    w.SetUrl(hc.Link);
                    w.Show();
                }
            }
			else
			{
				IHelpWindow w = (IHelpWindow)Application.GetWindow(WindowType.HelpCenter,null);
				if (w != null) 
				{
                    w.Show();
					w.Navigate(hc.Link);
				}
			}
			Application.SetCursor(false);
		}

		public bool IsBusy 
		{
			get {return false;}
		}

		public void Search(string keywords)
		{
		}

		public void InstallHelp(HelpComponent topic)
		{
		}

		private void m_helpControl_Change(object sender, EventArgs e)
		{
			HelpComponent hp = m_helpControl.Selected;
			if (hp != null && hp is HelpContent)
			{
				ExecuteHelp(hp);
			}
		}
	}
}
