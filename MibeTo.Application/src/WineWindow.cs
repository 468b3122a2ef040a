/*
 * Hosts a WineWindow1 form for one wine as an MDI child and exposes its editing operations through
 * IWineWindow. The form is created in the constructor with the wine, and its Load, Closed,
 * Activated and TextChanged events are relayed to the base window. A WineCommandBarManager is
 * built on the form's command-bar panel. Show and ShowChildDialog both check whether the wine has
 * been marked deleted before doing anything: Show then warns and closes, while ShowChildDialog
 * returns silently.
 */
namespace MibeTo.Application
{
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Windows.Forms;

	using MibeTo.Controls;
	using MibeTo.Framework;
	using MibeTo.Framework.Core;

	using MibeTo.Application.Wizard;

	public class WineWindow : DefaultWindow, IWineWindow
	{
		#region Static

		private MibeTo.Application.Layer.WineWindow1	m_form		= null;

		private WineCommandBarManager						m_manager	= null;

		private MibeTo.Framework.Core.Wine				m_wine		= null;

		#endregion

		#region Ctor & Init

		internal WineWindow(IApplication application, MibeTo.Framework.Core.Wine wine) : base (application, true)
		{
			// The wine is stored before EnsureFormCreated because the form is constructed with
			// m_wine.
			m_wine = wine;

			EnsureFormCreated();
		}

		private void EnsureFormCreated()
		{
			if (m_form == null)
			{
				m_form			= new MibeTo.Application.Layer.WineWindow1(this.Application, m_wine);
				m_form.MdiParent= (Form) ((OCApplication) this.Application).Parent;

				// Init Events
				m_form.Load			+= new EventHandler(m_form_Load);
				m_form.Closed		+= new EventHandler(m_form_Closed);
				m_form.Activated	+= new EventHandler(m_form_Activated);
		
				m_form.TextChanged	+= new EventHandler(m_form_TextChanged);

				// Put CommandBarManager
				m_manager			= new WineCommandBarManager(this.Application, m_form.panCommandBars, this);
				m_manager.Perform();
			}
		}

		#endregion

		#region DefaultWindow Members

		public override MibeTo.Controls.CommandBarManager CommandBars
		{
			get
			{
				return m_manager.CommandBarManager;
			}
		}

		public override WindowType Type
		{
			get { return WindowType.Wine; }
		}

		public override string Caption
		{
			get { return m_form.Text; }
			set {}
		}

		public override System.Drawing.Point Location
		{
			get
			{
				return m_form.Location;
			}
			set
			{
				m_form.StartPosition = FormStartPosition.Manual;
				m_form.Location = value;
			}
		}

		public override Size Size
		{
			get	{ return m_form.Size;	}
			// Size is read from the form, and assigning it has no effect.
			set {}
		}

		public override void Show()
		{
			base.Show ();

			// Check if wine not delete
			if (m_wine != null && m_wine.State == ObjectState.Deleted)
			{
				// A deleted wine is not shown: the user gets a warning, and the window closes
				// itself through Close, which also disposes the form.
				this.Application.ShowMessage(this.Application.GetResourceString("DEFAULT_MSG_CAPTION"), this.Application.GetResourceString("WIN_CANNOT_OPEN_WINE"), MessageBoxIcon.Warning, MessageBoxButtons.OK);

				this.Close();
				return;
			}

			// Each Show of a wine that is not deleted resets the form to the default tab page.
			m_form.SetTabPage(TabPageType.Default);

			m_form.Show();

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
			Fire_Close();
		}

		private void m_form_Activated(object sender, EventArgs e)
		{
			FireActivate();
		}

		private void m_form_TextChanged(object sender, EventArgs e)
		{
			FireCaptionChange();
		}

		#endregion

		#endregion

		#region IWineWindow Members

		public MibeTo.Framework.Core.Wine Wine
		{
			get { return m_wine; }
		}

		public void Cancel()
		{
			m_form.CancelChanges();
		}

		public void Save()
		{
			m_form.SaveWine(true);
		}

		public void Apply()
		{
			m_form.Apply();
		}

		public TabPageType TabPage
		{
			get { return m_form.GetTabPageType();	}
			set { m_form.SetTabPage(value);			}
		}

		public void SetWineImage(string path)
		{
			m_form.SetWineImage(path);
		}

		/// <summary>
		/// A type that matches none of the branches below is ignored.
		/// </summary>
		public void ShowChildDialog(WineChildWindowType type, params object[] args)
		{
			// Check if wine not delete
			if (m_wine != null && m_wine.State == ObjectState.Deleted)
			{
				return;
			}

			// Rack
			if (type == WineChildWindowType.RackItems)
			{
				this.m_form.ShowDialogRackItems(null);
			}
			// Sales
			else if (type == WineChildWindowType.PurchaseSales)
			{
				PurchaseSales item = null;

				// Get item from args
				if (args != null && args.Length==1 && args[0] is PurchaseSales)
				{
					item = (PurchaseSales) args[0];
				}

				if (item == null)
				{
					// New Item
					item		= (PurchaseSales) this.Application.ActiveCellar.CreateItem(ObjectType.PurchaseSales);

					// Set Internal Values
					item.Wine	= m_wine;
				}

				// Show It
				m_form.ShowPurchaseWindow(item);
			}
			// Notes
			else if (type == WineChildWindowType.Notes)
			{
				// new
				MibeTo.Framework.Core.Note item = (MibeTo.Framework.Core.Note) this.Application.ActiveCellar.CreateItem(ObjectType.Note);

				// Set Internal Values
				item.Wine		= m_wine;
				// In this branch a note always starts as a new record linked to this wine, with
				// its notation taken from Utility.GetNotation.
				item.Notation	= Utility.GetNotation(this.Application);

				// Show It
				m_form.ShowNoteWindow(item);
			}
			// Picture
			else if (type == WineChildWindowType.Picture)
			{
				// Show It
				m_form.ShowImageDialog();
			}
			// Sniffers
			else if (type == WineChildWindowType.Sniffer)
			{
				// Show It
				m_form.ShowSnifferDialog();
			}
			// Assemblies
			else if (type == WineChildWindowType.Assemblies)
			{
				// Show It
				m_form.ShowAssembliesWindow();
			}
		}

		#endregion
	}
}
