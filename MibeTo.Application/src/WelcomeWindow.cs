/*
 * Shows the start page as an MDI child and keeps its shortcut list in step with the cellar state.
 * BuildList fills two fixed lists, one for when no cellar is open and one for an open cellar.
 * SetItems refills the items collection bound to the page from one of those lists. The
 * application's MibeTo event selects the open-cellar list and CloseCellar selects the closed one.
 * Both handlers are attached in the constructor and detached when the page closes.
 */
namespace MibeTo.Application
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using MibeTo.Controls.Helper;
	using MibeTo.Application.Layer;

	/// <summary>
	/// Welcome page whose shortcut list swaps between a closed-cellar set and an mibeto set as
	/// cellars open and close.
	/// </summary>
	public class WelcomeWindow : DefaultWindow, IWelcomeWindow
	{
		private StartUpPage2			m_form				= null;
		private ShortcutItemCollection	itemsClosedCellar	= new ShortcutItemCollection();
		private ShortcutItemCollection	itemsOpenedCellar	= new ShortcutItemCollection();
		private ShortcutItemCollection	items				= new ShortcutItemCollection();

		/// <summary>
		/// BuildList must run before EnsureFormCreated, because creating the form calls SetItems,
		/// which copies from the lists BuildList fills.
		/// </summary>
		internal WelcomeWindow(IApplication application) : base (application, false)
		{
			// Build Menu Item List
			BuildList();

			// Ensure it
			EnsureFormCreated();

			// Add Event
			this.Application.MibeTo		+= new EventHandler(OnMibeTo);
			this.Application.CloseCellar	+= new EventHandler(OnCloseCellar);
		}

		private void BuildList()
		{
			// Closed Cellar
			itemsClosedCellar.Add(new ShortcutItem("NEW",	 "NewCellarCommand",				this.Application.GetResourceString("SH_NEW"),		this.Application.GetResourceString("SH_NEW_TEXT"),		RessourceHelper.GetImage("MibeTo.Application.Resources.sinew.gif"))); 
			itemsClosedCellar.Add(new ShortcutItem("OPEN",	 "OpenCommand",						this.Application.GetResourceString("SH_OPEN"),		this.Application.GetResourceString("SH_OPEN_TEXT"),		RessourceHelper.GetImage("MibeTo.Application.Resources.siopen.gif")));
			itemsClosedCellar.Add(new ShortcutItem("LIVE",	 "AddRemoveLiveServiceCommand",		this.Application.GetResourceString("SH_LIVE"),		this.Application.GetResourceString("SH_LIVE_TEXT"),	RessourceHelper.GetImage("MibeTo.Application.Resources.silive.gif")));
			itemsClosedCellar.Add(new ShortcutItem("DISH",	 "FoodCommand",						this.Application.GetResourceString("SH_DISH"),		this.Application.GetResourceString("SH_DISH_TEXT"),	RessourceHelper.GetImage("MibeTo.Application.Resources.sidish.gif")));
			itemsClosedCellar.Add(new ShortcutItem("UPDATE", "UpdateCenterCommand",				this.Application.GetResourceString("SH_UPDATE"),	this.Application.GetResourceString("SH_UPDATE_TEXT"),	RessourceHelper.GetImage("MibeTo.Application.Resources.siupdate.gif")));
			itemsClosedCellar.Add(new ShortcutItem("HELP",	 "ONLINE_HELP",						this.Application.GetResourceString("SH_HELP"),		this.Application.GetResourceString("SH_HELP_TEXT"),	RessourceHelper.GetImage("MibeTo.Application.Resources.sihelp.gif")));
			 
			// Opened Cellar
			itemsOpenedCellar.Add(new ShortcutItem("NEWWINE",  "NewWine",						this.Application.GetResourceString("SH_NEWWINE"),	this.Application.GetResourceString("SH_NEWWINE_TEXT"),	RessourceHelper.GetImage("MibeTo.Application.Resources.sinewwine.gif")));

			// Setting global/disable_rack_window_ex to "1" leaves the RACK shortcut out of the
			// open-cellar list, and any other value keeps it.
			if (this.Application.AppSettings["global"]["disable_rack_window_ex"]!="1")
			{
				itemsOpenedCellar.Add(new ShortcutItem("RACK",	   "ShowRackCommand",			this.Application.GetResourceString("SH_RACK"),		this.Application.GetResourceString("SH_RACK_TEXT"),		RessourceHelper.GetImage("MibeTo.Application.Resources.sirack.gif")));
			}
			
			itemsOpenedCellar.Add(new ShortcutItem("LIST",	   "OpenWinesEx",					this.Application.GetResourceString("SH_LIST"),		this.Application.GetResourceString("SH_LIST_TEXT"),		RessourceHelper.GetImage("MibeTo.Application.Resources.silist.gif")));
			itemsOpenedCellar.Add(new ShortcutItem("ADMIN",	   "AdminCommand",					this.Application.GetResourceString("SH_ADMIN"),		this.Application.GetResourceString("SH_ADMIN_TEXT"),	RessourceHelper.GetImage("MibeTo.Application.Resources.siadmin.gif")));

			// Share Items
			itemsOpenedCellar.Add(itemsClosedCellar["LIVE"]);
			// The open-cellar list reuses the same LIVE, DISH, UPDATE and HELP instances from the
			// closed-cellar list, so those four shortcuts appear in both lists, after the
			// cellar-specific ones.
			itemsOpenedCellar.Add(itemsClosedCellar["DISH"]);
			itemsOpenedCellar.Add(itemsClosedCellar["UPDATE"]);
			itemsOpenedCellar.Add(itemsClosedCellar["HELP"]);
		}

		/// <summary>
		/// Returns the live collection bound to the page; SetItems clears and refills it, so
		/// callers holding it see its contents change.
		/// </summary>
		public ShortcutItemCollection Shortcuts
		{
			get
			{
				return items;
			}
		}

		private void EnsureFormCreated()
		{
			if (m_form == null)
			{
				m_form			= new StartUpPage2(this.Application);
				m_form.MdiParent= (Form) ((OCApplication) this.Application).Parent;

				// Init Events
				m_form.Load			+= new EventHandler(m_form_Load);
				m_form.Closed		+= new EventHandler(m_form_Closed);
				m_form.Activated	+= new EventHandler(m_form_Activated);
	
				// The page is bound to items before SetItems fills it, and the first set shown
				// depends on whether a cellar is already active.
				m_form.SetDataSource(items);

				this.SetItems(this.Application.ActiveCellar != null);
			}
		}

		public override WindowType Type
		{
			get { return WindowType.Welcome; }
		}

		public override string Caption
		{
			get { return m_form.Text; }
			set {}
		}

		public override void Show()
		{
			base.Show ();

			Size windowSize = ((OCApplication) this.Application).Parent.Size;

			// 264 pixels come off the width only while the explorer pane is displayed, and 40
			// always come off the height. With an 800×600 parent and the pane shown, the area is
			// 536×560, so a 300×200 page goes to (268-150, 280-100-50) = (118, 130).
			if (this.Application.DisplayExplorerPane)
			{
				windowSize.Width	-= 264;
			}

			windowSize.Height	-= 40;

			// Get Top/Left Point
			m_form.Location		= new Point(windowSize.Width/2-m_form.Width/2, windowSize.Height/2-m_form.Height/2-50);
			
			// Show It
			m_form.Show();
			
			// Set Focus
			if (!m_form.Focused)
			{
				m_form.Focus();
			}
		}

		public override void Close()
		{
			base.Close ();

			if (m_form != null)
			{
				m_form.Close();
				m_form.Dispose();
			}
		}

		#region PageCall Back

		private void m_form_Load(object sender, EventArgs e)
		{
			FireLoad();
		}

		private void m_form_Closed(object sender, EventArgs e)
		{
			// Detaching here stops the cellar events from calling SetItems for a page that has
			// closed. Removing a newly created delegate works because delegates compare by target
			// and method.
			this.Application.MibeTo		-= new EventHandler(OnMibeTo);
			this.Application.CloseCellar	-= new EventHandler(OnCloseCellar);

			Fire_Close();
		}

		private void m_form_Activated(object sender, EventArgs e)
		{
			FireActivate();
		}

		#endregion

		#region Call Back

		private void OnMibeTo(object sender, EventArgs e)
		{
			this.SetItems(true);
		}

		private void OnCloseCellar(object sender, EventArgs e)
		{
			this.SetItems(false);
		}

		private void SetItems(bool toOpen)
		{
			// Events are switched off while the collection is emptied and refilled, and Notify is
			// called once the new set is in place.
			items.EnableEvents = false;
			items.Clear();

			if (toOpen)
			{
				// After MibeTo fires, items holds NEWWINE, RACK unless disabled, LIST, ADMIN,
				// LIVE, DISH, UPDATE and HELP, in that order.
				items.Add(this.itemsOpenedCellar);
			}
			else
			{
				items.Add(this.itemsClosedCellar);
			}

			items.EnableEvents = true;
			items.Notify();
		}

		#endregion
	}
}
