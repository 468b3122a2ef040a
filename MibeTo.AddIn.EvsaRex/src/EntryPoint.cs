/*
 * Hooks the add-in into the host. On initialize it stores the application in a named thread data
 * slot for Preview to read, then subscribes to new windows so that each rack window offers a
 * context-menu entry for non-empty cells. Choosing that entry opens MainForm with the cell's
 * current annotation, read from AppSettings["rlp"] by the item's SystemUID, and writes the text
 * back on OK. Preview and RlpRenderer read the same store. The chosen cell is kept in a field
 * between the context event and the click, and the host's MibeTo event clears it.
 */
using System;
using MibeTo.Application;

namespace MibeTo.AddIn.EvsaRex
{		
	public sealed class EntryPoint : IAddIn
	{
		private const string MAIN_MENU_TEXT	= "Suivi des bouteilles";		
		private const string ONE_CLICK		= "Annotez une anomalie pour la bouteille \"{0}\"";		
		private IApplication m_application	= null;
		private MibeTo.Framework.Core.RackItem selectedItem	= null;

		public EntryPoint()
		{
		}
		
		public void OnUnInitialize()
		{
			System.Threading.Thread.FreeNamedDataSlot("slot1");			
		}		

		public void OnRegisterMenus( AddInMenus addInMenus )
		{
			addInMenus.SetMainMenuCaption( "Complément Petitcaviste chargé." );
		}

		public void OnCommand( int command )
		{}

		public void OnInitialize( IApplication application )
		{
			// AllocateNamedDataSlot throws if "slot1" already exists, so each call must be
			// balanced by OnUnInitialize. The stored value is per-thread, so Preview only sees it
			// when it is built on this thread.
			LocalDataStoreSlot slot = System.Threading.Thread.AllocateNamedDataSlot("slot1");
			System.Threading.Thread.SetData(slot, application);
					
			m_application = application;			
			AttachListeners();
		}
	
		private void AttachListeners()
		{
			m_application.NewWindow		+= new WindowEventHandler( OnNewWindow );
			m_application.MibeTo	+= new System.EventHandler( OnMibeTo );
		}

		private void OnNewWindow( object sender, WindowEventArgs e )
		{
			if( e.Window.Type == WindowType.RackWindow )
				( (IRackWindow) e.Window ).WineContext += new ContextMenuEventHandler( OnContext );
		}

		private void OnContext( object sender, ContextMenuEventArgs e )
		{
			if( e.Item.IsEmpty )
				return;

			e.SetMainMenuText( MAIN_MENU_TEXT );
			// The item is kept here because the click handler's arguments do not carry it.
			selectedItem = e.Item;

			// Register menuitems
			e.Register( string.Format( ONE_CLICK,  e.Item.Wine.Name.Trim() ), new EventHandler( OnOneClick ) );			
		}

		public void OnOneClick( object sender, EventArgs e )
		{
			if( selectedItem == null )
				return;

			using( MainForm form = new MainForm() )
			{
				// The dialog opens with the stored annotation, so OK with unchanged text writes
				// the same value back.
				form.Reason = m_application.AppSettings["rlp"][selectedItem.SystemUID];
				if( form.ShowDialog() == System.Windows.Forms.DialogResult.OK )
				{
					m_application.AppSettings["rlp"][selectedItem.SystemUID] = form.Reason;
					if( m_application.ActiveWindow is IRackWindow )
						((IRackWindow) m_application.ActiveWindow).ActiveWine(null);
				}
			}
		}

		private void OnMibeTo( object sender, EventArgs e )
		{
			selectedItem = null;
		}
	}
}
