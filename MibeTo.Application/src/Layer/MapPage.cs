/*
 * Shows a cellar map through a MapViewerControl and turns events from the rack viewers inside it
 * into wine actions: opening wine windows, creating wines in empty slots, moving or copying
 * bottles, consuming, printing and exporting. Handlers are attached as the viewer adds rack
 * viewers and detached as it removes them. The viewer that last raised an event is kept in
 * rackComponent, which the hover preview, the context menu and the public selection accessors all
 * read. Hovering starts a one-shot timer whose tick shows a floating preview. Legend labels follow
 * the shared color preference.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using MibeTo.Framework;
using MibeTo.Framework.Core;
using MibeTo.Framework.Interface;

using MibeTo.Controls;
using MibeTo.Controls.Helper;
using MibeTo.Application.Component;

namespace MibeTo.Application.Layer
{
	/// <summary>
	/// Description résumée de MapPage.
	/// </summary>
	public class MapPage : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private MibeTo.Controls.OCButton btnClose;
		private MibeTo.Controls.OCButton btnMyLegend;
		private IApplication m_application;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label lblChoose;

		/// <summary>
		/// Internal so other code in the assembly can place command bars in this strip; the
		/// designer docks it to the top of the form.
		/// </summary>
		internal System.Windows.Forms.Panel panCommandBars;
		private MibeTo.Application.Component.MapViewerControl viewerControl;
		private System.Windows.Forms.Label lblAdminMap;

		/// <summary>
		/// Raised by PrepareContext after the standard items are enabled or disabled, just before
		/// the menu opens. Subscribers can append their own items to RackContextMenu here.
		/// </summary>
		public event System.EventHandler Context;

		/// <summary>
		/// Popup created by btnMyLegend_Click and disposed again when it loses focus; null while no
		/// popup is open.
		/// </summary>
		private WineLegend m_legend=null;
		/// <summary>
		/// Single menu shared by every rack viewer. ShowContext opens it over rackComponent, so its
		/// SourceControl is the viewer that the menu handlers cast to RackViewer2.
		/// </summary>
		private ContextMenu m_context = new ContextMenu();
		
		private MenuItem m_oRack=null;
		private MenuItem m_oNote=null;
		private MenuItem m_oSales=null;
		private MenuItem m_oSniffer=null;
		private MenuItem m_mOpenGeneral=null;
		
		private MenuItem m_mOpenRack=null;
		private MenuItem m_mOpenNote=null;
		private MenuItem m_mOpenSales=null;
		
		private MenuItem m_mOpenImage=null;
		private MenuItem m_menuProperty=null;
		private MenuItem m_menuSep1=null;
		
		private MenuItem m_menuSep2=null;
		private MenuItem m_menuSep3=null;
		private MenuItem m_menuSep4=null;
		private MenuItem m_open=null;
		private MenuItem m_previews=null;
		
		private MenuItem m_new=null;
		private MenuItem m_consume=null;
		private MenuItem m_consumeShowDialog=null;
		
		/// <summary>
		/// Slot last shown in the hover preview. ShowInfo compares against it to avoid reassigning
		/// the same item, and HideInfo clears it.
		/// </summary>
		private RackItem m_selected=null;
		private MibeTo.Application.Component.LegendLabel redLegend;
		private MibeTo.Application.Component.LegendLabel whiteLegend;
		private MibeTo.Application.Component.LegendLabel rosyLegend;
		private MibeTo.Application.Component.LegendLabel yellowLegend;
		private MibeTo.Application.Component.LegendLabel liqueurLegend;
		private MibeTo.Application.Component.LegendLabel miscLegend;
		
		/// <summary>
		/// Registered with the active cellar in the constructor and unregistered in OnClosing. Its
		/// Change event re-checks whether the cellar holds any map.
		/// </summary>
		private DefaultSpyEx mapSpy=new DefaultSpyEx(ObjectType.Map);
		
		private MibeTo.Framework.Core.Map map;
		private IWinePreview m_preview=null;
		private MenuItem m_print=null;
		private MenuItem m_export=null;
		private MibeTo.Application.Component.WinePreviewContainer m_previewContainer=null;
		private MenuItem m_menuSep5=null;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Delay between entering a slot and showing its preview; stopped in its own Tick handler
		/// so each hover fires at most once.
		/// </summary>
		private System.Windows.Forms.Timer m_showInfoTimer = null;
		
		/// <summary>
		/// Cleared when the "DoNotResizeRackPage" setting is "1"; when false, EnsurePreviewSize
		/// never enlarges the form.
		/// </summary>
		private bool autoResize=true;
		
		/// <summary>
		/// Hover delay read from the "ShowDelayInfo" setting in CreateControls and reapplied to the
		/// timer on every mouse enter.
		/// </summary>
		private int m_interval = 0;
		
		/// <summary>
		/// Rack viewer that last raised a double-click, hover, right-click or drag event; reset to
		/// null when that viewer is removed from the map.
		/// </summary>
		private RackViewer2 rackComponent = null;
		
		
		public MapPage(IApplication application)
		{
			// Designer controls must exist first, because CreateControls adds controls to panel2
			// and places its buttons relative to panel1.
			InitializeComponent();

			m_application = application;
			// The same subscriptions are undone in OnClosing, since the application, the cellar
			// and the color singleton would otherwise keep references to this closed form.
			application.Legends.Save += new EventHandler(Legends_Save);
						
			m_application.ActiveCellar.RegisterSpy(mapSpy);
			mapSpy.Change += new EventHandler(OnMapSpyChanged);
						
			CreateControls();
			// Must run after CreateControls and before any right-click. LoadPreview, called inside
			// it, fills the preview submenu created here.
			CreateContextMenu();
			
			ApplicationHelper.SetIcon(this);
			
			// Needs m_application already set, since the label texts come from its resources.
			CreateLegendLabels();
			this.lblAdminMap.Text=m_application.GetResourceString("MSG_ADD_MAP");
			
			if(m_application.AppSettings["Env"]["DoNotResizeRackPage"]=="1")
			{
				autoResize=false;
			}
			
			ColorPreference.Instance.Changed +=new EventHandler(OnColorPrefChanged);
			
			// Runs once at start so the add-map link matches the current map count before any spy
			// change arrives.
			SetMapBuilderVisibility();
		}
		
		/// <summary>
		/// Builds two rows of three colour labels anchored bottom-left so they stay under panel1 as
		/// the form is resized. Row one sits at y 382 with x at 8, 73 and 138; row two at y 400
		/// with the same x steps. Each label's position is derived from the previous one, so moving
		/// the first label moves its whole row.
		/// </summary>
		private void CreateLegendLabels()
		{
			redLegend=new LegendLabel();
			this.redLegend.Size = new System.Drawing.Size(65, 16);
			this.redLegend.Location = new System.Drawing.Point(8, 382);
			this.redLegend.Anchor=AnchorStyles.Bottom|AnchorStyles.Left;
			this.redLegend.Text=Utility.GetColorString(m_application, ColorType.Red);

			whiteLegend=new LegendLabel();
			this.whiteLegend.Size = new System.Drawing.Size(65, 16);
			this.whiteLegend.Location = new System.Drawing.Point(redLegend.Location.X+65, 382);
			this.whiteLegend.Anchor=AnchorStyles.Bottom|AnchorStyles.Left;
			this.whiteLegend.Text=Utility.GetColorString(m_application, ColorType.White);

			yellowLegend=new LegendLabel();
			this.yellowLegend.Size = new System.Drawing.Size(80, 16);
			this.yellowLegend.Location = new System.Drawing.Point(whiteLegend.Location.X+65, 382);
			this.yellowLegend.Anchor=AnchorStyles.Bottom|AnchorStyles.Left;
			this.yellowLegend.Text=Utility.GetColorString(m_application, ColorType.Yellow);

			rosyLegend=new LegendLabel();
			this.rosyLegend.Size = new System.Drawing.Size(65, 16);
			this.rosyLegend.Location = new System.Drawing.Point(8, 400);
			this.rosyLegend.Anchor=AnchorStyles.Bottom|AnchorStyles.Left;
			this.rosyLegend.Text=Utility.GetColorString(m_application, ColorType.Rosy);

			miscLegend=new LegendLabel();
			this.miscLegend.Size = new System.Drawing.Size(65, 16);
			this.miscLegend.Location = new System.Drawing.Point(rosyLegend.Location.X+65, 400);
			this.miscLegend.Anchor=AnchorStyles.Bottom|AnchorStyles.Left;
			this.miscLegend.Text=Utility.GetColorString(m_application, ColorType.Misc);

			liqueurLegend=new LegendLabel();
			this.liqueurLegend.Size = new System.Drawing.Size(80, 16);
			this.liqueurLegend.Location = new System.Drawing.Point(miscLegend.Location.X+65, 400);
			this.liqueurLegend.Anchor=AnchorStyles.Bottom|AnchorStyles.Left;
			this.liqueurLegend.Text=Utility.GetColorString(m_application,ColorType.Liqueur);

			BindLegendColors();
					
			this.Controls.Add(this.redLegend);
			this.Controls.Add(this.whiteLegend);
			this.Controls.Add(this.rosyLegend);
			this.Controls.Add(this.yellowLegend);
			this.Controls.Add(this.liqueurLegend);
			this.Controls.Add(this.miscLegend);			
		}
		
		/// <summary>
		/// Copies the current colours from the ColorPreference singleton into the six labels;
		/// called at creation and again on every Changed notification so the legend follows
		/// preference edits.
		/// </summary>
		private void BindLegendColors()
		{
			this.redLegend.LegendColor=ColorPreference.Instance.Red;
			this.whiteLegend.LegendColor=ColorPreference.Instance.White;
			this.yellowLegend.LegendColor=ColorPreference.Instance.Yellow;
			
			this.rosyLegend.LegendColor=ColorPreference.Instance.Rosy;
			this.miscLegend.LegendColor=ColorPreference.Instance.Misc;
			this.liqueurLegend.LegendColor=ColorPreference.Instance.Liqueur;
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// Event handlers compare by target and method, so a freshly built delegate removes the
			// one added earlier.
			ColorPreference.Instance.Changed -=new EventHandler(OnColorPrefChanged);
			
			this.m_showInfoTimer.Tick -= new System.EventHandler(this.m_showInfoTimer_Tick);
			m_showInfoTimer.Enabled=false;
			
			// Setting Map to null goes through the property setter, which unhooks OnMapChanged
			// from the current map and clears the viewer's map as well.
			this.Map=null;
			this.m_application.Legends.Save -= new EventHandler(Legends_Save);
			this.m_application.ActiveCellar.UnRegisterSpy(mapSpy);
			// The timer is stopped and unhooked before disposal so no late tick reaches a closing
			// form.
			this.m_showInfoTimer.Dispose();
			
			base.OnClosing (e);
		}
		
		/// <summary>
		/// Installs the preview shown while hovering a slot and enlarges the form if the new
		/// preview needs more room.
		/// </summary>
		internal void SetWinePreview(IWinePreview preview)
		{
			this.m_preview=preview;
			this.m_previewContainer.WinePreview=preview;
			this.EnsurePreviewSize();
		}

		/// <summary>
		/// Only grows the form, never shrinks it. For a preview of 300 by 150, a form narrower than
		/// 300 becomes 350 wide, and a form shorter than 500 (150 * 2 + 200) becomes 500 high.
		/// Nothing happens when autoResize is false or no preview is set.
		/// </summary>
		private void EnsurePreviewSize()
		{
			if(autoResize==true && m_preview!=null)
			{
				System.Drawing.Size s=m_preview.GetSize();
				const int MARGIN=50;
				
				if(this.Size.Width<s.Width)
				{
					this.Width= s.Width+MARGIN;
				}
				
				int height=(s.Height*2)+200;

				if(this.Height<height)
				{
					this.Height=height;
				}
			}
		}

		internal void SetActiveWine(Wine w)
		{
			this.viewerControl.SetActiveWine(w);
		}		
		
		#region Command definition
		
		private void OnMapSpyChanged(object sender, System.EventArgs e)
		{
			SetMapBuilderVisibility();
		}
		
		private void SetMapBuilderVisibility()
		{
			// An empty map collection means there is nothing to show, so the link inviting the
			// user to build a map is raised above the viewer; otherwise it is hidden behind it.
			if(m_application.ActiveCellar.GetCollection((ushort)ObjectType.Map).Count==0)
			{
				this.lblAdminMap.Visible=true;			
				this.lblAdminMap.BringToFront();
			}
			else
			{
				this.lblAdminMap.Visible=false;			
				this.lblAdminMap.SendToBack();
			}
		}
		
		#endregion // Command definition		
		
		/// <summary>
		/// Uses the map name when a map is set, and falls back to the generic cellar caption when
		/// the map is cleared, for example after it has been deleted.
		/// </summary>
		private void SetTitle()
		{
			if(this.Map!=null) // ultimately, this handles the case of deletion
			{
				this.Text=Map.Name;
			}
			else
			{
				this.Text=m_application.GetResourceString("MSG_MY_CELLAR");
			}
		}
		
		#region Controls Creation
		/// <summary>
		/// Création des composants du livre de cave
		/// </summary>
		private void CreateControls()
		{
			viewerControl = new MibeTo.Application.Component.MapViewerControl();
			this.viewerControl.App=this.m_application;
			this.viewerControl.Dock=DockStyle.Fill;
			this.panel2.Controls.Add(viewerControl);
			// Every rack viewer the map control creates is wired through these two events, so
			// per-rack handlers never need to be attached anywhere else.
			this.viewerControl.RackViewerAdded += new MapViewerEventHandler(OnAddRackViewerControl);
			this.viewerControl.RackViewerRemoved += new MapViewerEventHandler(OnRemoveRackViewerControl);
			
			// m_previewContainer
			m_previewContainer=new WinePreviewContainer();
			this.m_previewContainer.Visible=false;
			this.m_previewContainer.Location=new Point(0,0);
			this.m_previewContainer.Size=new Size(1,1);
			this.panel2.Controls.Add(this.m_previewContainer);
			this.m_previewContainer.BringToFront();
			
			// btnClose
			this.btnClose = new MibeTo.Controls.OCButton();
			// Both buttons are placed from panel1's bottom edge (32 + 343 = 375 at design size):
			// the legend button at 379 and the close button at 407, each 130 pixels left of the
			// form's right edge.
			this.btnClose.Location = new System.Drawing.Point(this.Width-130, panel1.Top+panel1.Height+32);
			this.btnClose.Size = new System.Drawing.Size(110, 24);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 4;
			this.btnClose.Anchor=AnchorStyles.Right|AnchorStyles.Bottom;
			this.btnClose.Image=RessourceHelper.GetImage("MibeTo.Application.Resources.close.gif");
			this.btnClose.Text=m_application.GetResourceString("BTN_CLOSE");
			this.btnClose.Anchor=AnchorStyles.Right|AnchorStyles.Bottom;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.Controls.Add(this.btnClose);
			
			// btnMyLegend
			this.btnMyLegend = new MibeTo.Controls.OCButton();
			this.btnMyLegend.Location = new System.Drawing.Point(this.Width-130, panel1.Top+panel1.Height+4);
			this.btnMyLegend.Size = new System.Drawing.Size(110, 24);
			this.btnMyLegend.Name = "btnMyLegend";
			this.btnMyLegend.TabIndex = 4;
			this.btnMyLegend.Anchor=AnchorStyles.Right|AnchorStyles.Bottom;
			this.btnMyLegend.Image=RessourceHelper.GetImage("MibeTo.Application.Resources.close.gif");
			this.btnMyLegend.Text=m_application.GetResourceString("RACK_LEGENDS");
			this.btnMyLegend.Anchor=AnchorStyles.Right|AnchorStyles.Bottom;
			this.btnMyLegend.Click += new System.EventHandler(this.btnMyLegend_Click);
			this.Controls.Add(this.btnMyLegend);
			
			// The delay is read once here and kept in m_interval for later mouse-enter events.
			this.m_showInfoTimer=new Timer();
			this.m_interval = Utility.GetInt(m_application.AppSettings["RackWindow"]["ShowDelayInfo"],300);
			this.m_showInfoTimer.Interval=this.m_interval;
			this.m_showInfoTimer.Tick += new System.EventHandler(this.m_showInfoTimer_Tick);
		}

		/// <summary>
		/// Création du context menu
		/// </summary>
		private void CreateContextMenu()
		{
			// Resetting the open-submenu fields first means the references below always point to
			// the items of the menu being built now.
			m_mOpenGeneral=null;
			m_mOpenRack=null;
			m_mOpenNote=null;
			m_mOpenSales=null;
			m_mOpenImage=null;				
			
			m_menuProperty = new MenuItem("Propriétés");
			m_open = new MenuItem(m_application.GetResourceString("RACK_MENU_OPEN"));
			m_new = new MenuItem(m_application.GetResourceString("RACK_MENU_OPTIONS"));
			m_consume = new MenuItem(m_application.GetResourceString("RACK_MENU_DRINK"));
			m_consumeShowDialog = new MenuItem(m_application.GetResourceString("RACK_MENU_DRINK_EX"));
			m_previews = new MenuItem(m_application.GetResourceString("RACK_MENU_PREVIEW"));
		
			// add new
			m_oRack = new MenuItem(m_application.GetResourceString("RACK_MENU_OPT1"));
			m_oNote = new MenuItem(m_application.GetResourceString("RACK_MENU_OPT2"));
			m_oSales = new MenuItem(m_application.GetResourceString("RACK_MENU_OPT3"));
			m_oSniffer = new MenuItem(m_application.GetResourceString("RACK_MENU_OPT4"));
			
			m_new.MenuItems.Add(m_oRack);
			m_new.MenuItems.Add(m_oNote);
			m_new.MenuItems.Add(m_oSales);
			m_new.MenuItems.Add(m_oSniffer);

			m_oRack.Click += new EventHandler(m_oRack_Click);
			m_oNote.Click += new EventHandler(m_oNote_Click);
			m_oSales.Click += new EventHandler(m_oSales_Click);
			m_oSniffer.Click += new EventHandler(m_oSniffer_Click);
			
			// open
			m_mOpenGeneral = new MenuItem(m_application.GetResourceString("RACK_MENU_OPEN1"));
			m_mOpenRack = new MenuItem(m_application.GetResourceString("RACK_MENU_OPEN2"));
			m_mOpenNote = new MenuItem(m_application.GetResourceString("RACK_MENU_OPEN3"));
			m_mOpenSales = new MenuItem(m_application.GetResourceString("RACK_MENU_OPEN4"));
			m_mOpenImage = new MenuItem(m_application.GetResourceString("RACK_MENU_OPEN5"));

			m_open.MenuItems.Add(m_mOpenGeneral);
			m_open.MenuItems.Add(m_mOpenRack);
			m_open.MenuItems.Add(m_mOpenNote);
			m_open.MenuItems.Add(m_mOpenSales);
			m_open.MenuItems.Add(m_mOpenImage);

			m_menuProperty.Click +=new EventHandler(m_menuProperty_Click);
			m_mOpenGeneral.Click +=new EventHandler(m_mOpenGeneral_Click);
			m_mOpenImage.Click +=new EventHandler(m_mOpenImage_Click);
			m_mOpenNote.Click +=new EventHandler(m_mOpenNote_Click);
			m_mOpenRack.Click +=new EventHandler(m_mOpenRack_Click);
			m_mOpenSales.Click +=new EventHandler(m_mOpenSales_Click);

			// A MenuItem whose text is "-" is drawn by Windows Forms as a separator line.
			m_menuSep1 = new MenuItem("-");
			m_menuSep2 = new MenuItem("-");
			m_menuSep3 = new MenuItem("-");
			m_menuSep4 = new MenuItem("-");
		

			// Items from here down to m_menuSep5 make up 13 fixed entries: property, separator,
			// open, new, separator, previews, separator, two consume items, separator, print,
			// export and a last separator. PrepareContext relies on this count to drop extra
			// items.
			m_context.MenuItems.Add(m_menuProperty);
			m_context.MenuItems.Add(m_menuSep1);
			m_context.MenuItems.Add(m_open);
			m_context.MenuItems.Add(m_new);
			m_context.MenuItems.Add(m_menuSep2);
			
			m_context.MenuItems.Add(m_previews);
			m_context.MenuItems.Add(m_menuSep3);
			
			m_context.MenuItems.Add(m_consume);
			m_context.MenuItems.Add(m_consumeShowDialog);
			m_context.MenuItems.Add(m_menuSep4);
			
			m_print = new MenuItem(m_application.GetResourceString("RACK_MENU_PRINT"));
			m_export = new MenuItem(m_application.GetResourceString("RACK_MENU_EXPORT"));
			m_print.Click +=new EventHandler(m_print_Click);
			m_export.Click +=new EventHandler(m_export_Click);
			m_menuSep5 = new MenuItem("-");
			
			m_context.MenuItems.Add(m_print);
			m_context.MenuItems.Add(m_export);
			m_context.MenuItems.Add(m_menuSep5);
			
			// Fills the preview submenu after it has been added to the context menu; with no
			// registered previews the submenu is left disabled.
			this.LoadPreview();
			
			m_consume.Click+=new EventHandler(m_consume_Click);
			m_consumeShowDialog.Click+=new EventHandler(this.OnConsumeDialogEx);
		}
				
		/// <summary>
		/// Adds one item per preview registered with the application's WinePreviewManager, each
		/// carrying its preview so menu_Click can select it.
		/// </summary>
		private void LoadPreview()
		{
			// Requires the application object to be an OCApplication; the cast throws otherwise.
			WinePreviewManager m = ((OCApplication)m_application).WinePreviewManager;
			
			if(m.Count>0)
			{
				for(int i=0;i<m.Count;i++)
				{
					MenuItem menu = new WinePreviewMenuItem(m[i]);
					
					this.m_previews.MenuItems.Add(menu);
					menu.Click+=new EventHandler(menu_Click);
				}
			}
			else
			{
				m_previews.Enabled=false;
			}
		}
		
		private void menu_Click(object sender, EventArgs e)
		{
			((OCApplication)m_application).WinePreviewManager.Selected=((WinePreviewMenuItem)sender).WinePreview;
		}

		#endregion // Controls Creation		
		
		#region Legacy
		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblAdminMap = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.lblChoose = new System.Windows.Forms.Label();
			this.panCommandBars = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.lblAdminMap);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Location = new System.Drawing.Point(8, 32);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(400, 343);
			this.panel1.TabIndex = 3;
			// 
			// lblAdminMap
			// 
			this.lblAdminMap.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.lblAdminMap.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblAdminMap.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblAdminMap.ForeColor = System.Drawing.Color.DarkOrange;
			this.lblAdminMap.Location = new System.Drawing.Point(16, 144);
			this.lblAdminMap.Name = "lblAdminMap";
			this.lblAdminMap.Size = new System.Drawing.Size(352, 56);
			this.lblAdminMap.TabIndex = 13;
			this.lblAdminMap.Text = "#NewMap";
			this.lblAdminMap.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblAdminMap.Visible = false;
			this.lblAdminMap.Click += new System.EventHandler(this.lblAdminRack_Click);
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.panel2.Location = new System.Drawing.Point(8, 8);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(384, 320);
			this.panel2.TabIndex = 11;
			// 
			// lblChoose
			// 
			this.lblChoose.Location = new System.Drawing.Point(0, 0);
			this.lblChoose.Name = "lblChoose";
			this.lblChoose.TabIndex = 0;
			// 
			// panCommandBars
			// 
			this.panCommandBars.BackColor = System.Drawing.Color.Gray;
			this.panCommandBars.Dock = System.Windows.Forms.DockStyle.Top;
			this.panCommandBars.Location = new System.Drawing.Point(0, 0);
			this.panCommandBars.Name = "panCommandBars";
			this.panCommandBars.Size = new System.Drawing.Size(416, 26);
			this.panCommandBars.TabIndex = 4;
			// 
			// MapPage
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(416, 437);
			this.Controls.Add(this.panCommandBars);
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.MaximizeBox = false;
			this.MinimumSize = new System.Drawing.Size(424, 464);
			this.Name = "MapPage";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Ma cave";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion // Legacy
		
		#region Event Definition
		
		#region Buttons
		
		/// <summary>
		/// Closing the form runs OnClosing, which releases every subscription the constructor made.
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		
		/// <summary>
		/// Swapping maps moves the Changed subscription from the old map to the new one, hands the
		/// map to the viewer control and refreshes the caption. Assigning null only unhooks and
		/// clears.
		/// </summary>
		public Map Map
		{
			get{return this.map;}
			set
			{
				if(this.map!=null)
				{
					this.map.Changed -= new EventHandler(this.OnMapChanged);
				}
				
				this.map=value;	
				this.viewerControl.Map=this.map;
				
				if(this.map!=null)
				{
					this.map.Changed += new EventHandler(this.OnMapChanged);
				}
				
				this.SetTitle();				
			}
		}
		
		/// <summary>
		/// Setting DialogResult closes the form when it is shown as a modal dialog.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}
		
		/// <summary>
		/// Double clic sur le rack
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void rackComponent_RackItemDoubleClick(object sender, System.EventArgs e)
		{
			// An occupied slot opens its wine's window. An empty slot creates a new wine, queues
			// the slot for that wine, and opens the new wine's window so the user can fill it in.
			this.rackComponent=(RackViewer2)sender;
			
			if(this.rackComponent.Selected!=null)
			{
				if(!this.rackComponent.Selected.IsEmpty)
				{
					Cursor.Current=Cursors.WaitCursor;
					// Lets the wait cursor paint before the window is built.
					System.Windows.Forms.Application.DoEvents();
					
					// Chassis existant
					IWineWindow w=(IWineWindow)this.m_application.GetWindow(WindowType.Wine, new object[]{this.rackComponent.Selected.Wine});
					if(w!=null)
					{
						w.Show();			
					}
					
					System.Windows.Forms.Application.DoEvents();
					Cursor.Current=Cursors.Default;
				}
				else
				{
					// Nouveau chassis
					Wine wine = (Wine)m_application.ActiveCellar.CreateItem(MibeTo.Framework.Core.ObjectType.Wine);
					// A new wine gets the application's default notation, and the clicked slot is
					// queued on its rack workqueue rather than linked directly.
					wine.Notation=Utility.GetWineNotation(m_application);
					wine.RackItemWorkqueue.Set(WorkqueueItemType.Create, this.rackComponent.Selected);
				
					Cursor.Current=Cursors.WaitCursor;
					System.Windows.Forms.Application.DoEvents();

					IWineWindow window=(IWineWindow)this.m_application.GetWindow(WindowType.Wine, new object[]{wine});
					if(window!=null)
					{
						window.Show();
						// The default name is set only when a window was actually returned and
						// shown.
						wine.Name=m_application.GetResourceString("RACK_NEW_WINE_NAME");
					}
					
					System.Windows.Forms.Application.DoEvents();
					Cursor.Current=Cursors.Default;
				}
			}
		}
		
		/// <summary>
		/// Opens the wine window for the slot under the context menu and switches it to the
		/// requested tab. Returns null when the slot has no selection or no window is returned; the
		/// "new item" handlers rely on this before opening child dialogs.
		/// </summary>
		private IWineWindow ShowWineWindow(TabPageType type)
		{
			// SourceControl is the control the menu was shown on, which ShowContext always sets to
			// a rack viewer.
			RackViewer2 m=(RackViewer2)this.m_context.SourceControl;

			IWineWindow window = null;
			if(m.Selected != null)
			{
				this.m_application.SetCursor(true);
				window=(IWineWindow)this.m_application.GetWindow(WindowType.Wine,new object[]{m.Selected.Wine});
				if(window != null)
				{
					window.Show();
					window.TabPage = type;
				}
				this.m_application.SetCursor(false);
			}	
			
			return window;
		}

		/// <summary>
		/// Remembers which viewer is hovered and restarts the one-shot timer, so the preview
		/// appears only after the pointer has rested on a slot for m_interval milliseconds.
		/// </summary>
		private void rackComponent_RackItemMouseEnter(object sender, System.EventArgs e)
		{
			this.rackComponent=(RackViewer2)sender;
			m_showInfoTimer.Interval=1000;
			
			m_showInfoTimer.Interval=this.m_interval;
			m_showInfoTimer.Start();
			m_showInfoTimer.Enabled=true;
		}
		
		/// <summary>
		/// Hides the preview at once and raises RackItemLeave.
		/// </summary>
		private void rackComponent_RackItemMouseLeave(object sender, System.EventArgs e)
		{
			this.HideInfo();			
		}
		
		/// <summary>
		/// Saving legends changes how slots are labelled, so the viewer is redrawn.
		/// </summary>
		private void Legends_Save(object sender, EventArgs e)
		{
			this.viewerControl.Refresh();
		}

		/// <summary>
		/// Runs the EnsureHasLegends command first, then opens the popup only if the application
		/// has at least one legend.
		/// </summary>
		private void btnMyLegend_Click(object sender, System.EventArgs e)
		{
			m_application.Commands["EnsureHasLegends"].Execute();
			
			if(m_application.Legends.Legends!=null && m_application.Legends.Legends.Count>0)
			{
				m_legend = new WineLegend(m_application, m_application.Legends.Legends);
				Point p=PointToScreen(this.btnMyLegend.Location);
				// The popup is placed just right of the button. Its bottom edge sits 40 pixels
				// below the button's top, so a 200-pixel-high popup starts 160 pixels above it.
				m_legend.Location=new Point(p.X + this.btnMyLegend.Width, p.Y+40-m_legend.Height);
				m_legend.LostFocus +=new EventHandler(m_legend_LostFocus);
				m_legend.Show();
			}
		}

		/// <summary>
		/// The popup lives only while focused: on losing focus it is unhooked, closed, disposed and
		/// forgotten, so each click builds a fresh one.
		/// </summary>
		private void m_legend_LostFocus(object sender, EventArgs e)
		{
			m_legend.LostFocus -=new EventHandler(m_legend_LostFocus);
			m_legend.Close();
			m_legend.Dispose();
			m_legend=null;
		}

		/// <summary>
		/// Records the right-clicked viewer, adjusts the menu to its slot, then opens it at the
		/// pointer in that viewer's coordinates.
		/// </summary>
		private void rackComponent_RackItemRightClick(object sender, System.EventArgs e)
		{
			this.rackComponent=(RackViewer2)sender;
			this.PrepareContext();
			this.ShowContext(rackComponent.PointToClient(new Point(Control.MousePosition.X, Control.MousePosition.Y)));
		}
		
		/// <summary>
		/// An occupied slot shows the wine name as the header and enables every action; a blank
		/// name gets a placeholder text. An empty slot shows the slot legend and disables header,
		/// open, new, consume, print and export, leaving previews usable.
		/// </summary>
		private void PrepareContext()
		{
			if(!this.rackComponent.Selected.IsEmpty)
			{
				string name=this.rackComponent.Selected.Wine.Name;
				if(name.Trim().Length==0)
				{
					name="Vin sans nom";
				}
				m_menuProperty.Text=name;
				m_menuProperty.Enabled=true;
				this.m_new.Enabled=true;
				this.m_open.Enabled=true;
				this.m_consume.Enabled=true;
				this.m_print.Enabled=true;
				this.m_export.Enabled=true;
				this.m_consumeShowDialog.Enabled=true;
				
			}
			else
			{
				m_menuProperty.Text="Elément : " + this.rackComponent.Selected.GetLegend();
				this.m_new.Enabled=false;
				this.m_open.Enabled=false;
				this.m_menuProperty.Enabled=false;
				this.m_consume.Enabled=false;
				this.m_consumeShowDialog.Enabled=false;
				this.m_print.Enabled=false;
				this.m_export.Enabled=false;
			}
			
			// Anything past the 13 entries built in CreateContextMenu was appended by a Context
			// subscriber on an earlier opening. With 15 items, indexes 13 and 14 are removed, so
			// subscribers can add again below without duplicates.
			while(m_context.MenuItems.Count>13)
			{
				m_context.MenuItems.RemoveAt(13);
			}
			
			if(this.Context!=null)
			{
				this.Context(this, EventArgs.Empty);
			}
		}
		
		/// <summary>
		/// Exposed so Context subscribers can add their own items to the menu that is about to
		/// open.
		/// </summary>
		public ContextMenu RackContextMenu
		{
			get{return this.m_context;}
		}
		
		/// <summary>
		/// Slot selected in the rack viewer that last raised an event.
		/// </summary>
		public MibeTo.Framework.Core.RackItem Selected
		{
			get {return this.rackComponent.Selected;}
		}
		
		/// <summary>
		/// Showing on rackComponent makes it the menu's SourceControl, which the menu handlers
		/// read.
		/// </summary>
		private void ShowContext(Point p)
		{
			m_context.Show(this.rackComponent, p);
		}
				
		/// <summary>
		/// A slot-to-slot drop either moves the bottle or copies it and asks whether to record a
		/// purchase for the target. A wine dropped from a result list is queued for the target
		/// slot, and its window is opened.
		/// </summary>
		private void rackComponent_RackItemDragDrop(object sender, RackViewerEventArgs e)
		{
			this.Cursor=Cursors.WaitCursor;
			System.Windows.Forms.Application.DoEvents();
			
			if(!e.IsWineDrop) // drop d'une position
			{
				if(e.Action==DragDropType.Move)
				{
					e.Source.MoveTo(e.Target);
				}
				else if(e.Action==DragDropType.Copy)
				{
					e.Source.CopyTo(e.Target);
					ConsumeDialog(false, e.Target, false);
				}
			}
			else // drop d'un vin (from result list)
			{
				e.Wine.RackItemWorkqueue.Set(WorkqueueItemType.Create, e.Target);
				IWineWindow w=(IWineWindow)this.m_application.GetWindow(WindowType.Wine, new object[]{e.Wine});
				if(w!=null)
				{
					w.Show();			
				}
			}
			
			System.Windows.Forms.Application.DoEvents();
			this.Cursor=Cursors.Default;			
		}

		/// <summary>
		/// Asks whether to record a consumption and records one on Yes. The slot's own Consume call
		/// on the next line runs whatever the answer.
		/// </summary>
		private void m_consume_Click(object sender, System.EventArgs e)
		{
			this.Cursor=Cursors.WaitCursor;
			System.Windows.Forms.Application.DoEvents();
			
			RackViewer2 m=(RackViewer2)this.m_context.SourceControl;
			if(!m.Selected.IsEmpty)
			{
				ConsumeDialog(true, m.Selected, false);
				m.Selected.Consume();
			}
			
			System.Windows.Forms.Application.DoEvents();
			this.Cursor=Cursors.Default;
		}

		/// <summary>
		/// Same as m_consume_Click but with the child dialog. Here the slot is consumed only inside
		/// CreateConsumeElement, that is only when the user answers Yes.
		/// </summary>
		private void OnConsumeDialogEx(object sender, System.EventArgs e)
		{
			this.Cursor=Cursors.WaitCursor;
			System.Windows.Forms.Application.DoEvents();
			
			RackViewer2 m=(RackViewer2)this.m_context.SourceControl;
			if(!m.Selected.IsEmpty)
			{
				ConsumeDialog(true, m.Selected, true);
			}
			
			System.Windows.Forms.Application.DoEvents();
			this.Cursor=Cursors.Default;
		}
		
		/// <summary>
		/// Consommation d'un article
		/// </summary>
		/// <param name="consume">Indique s'il s'agit d'une conso ou d'un achat</param>
		/// <param name="item">Article</param>
		/// <param name="showChildDialog">Indique s'il faut montrer la boite à options</param>
		private void ConsumeDialog(bool consume, RackItem item, bool showChildDialog)
		{
			// The confirm window's answer picks the branch: only Yes creates a record, consume
			// true for a consumption and false for a purchase.
			IConfirmDialogWindow win=(IConfirmDialogWindow)this.m_application.GetWindow(WindowType.ConfirmDialog, new object[]{});
			win.Name="ConsumeDialog";
			win.Text=m_application.GetResourceString("MSG_CREATE_CONSUME_ITEM_TITLE");
			win.ShowDialog();
			if(win.AlwaysActionType==AlwaysActionType.Yes)
			{
				if(consume == true)
				{
					this.CreateConsumeElement(item, showChildDialog);
				}
				else
				{
					this.CreatePurchaseElement(item);
				}
			}
		}

		/// <summary>
		/// Find an existing PS element for current day
		/// </summary>
		/// <param name="wine">Wine</param>
		/// <returns>PurchaseSales element if found</returns>
		private PurchaseSales FindSales(Wine wine)
		{
			// Matches the first purchase or sale whose date falls on today's calendar day,
			// comparing year, month and day so the time of day is ignored. Returns null if none
			// matches or the list is empty.
			PurchaseSales ps = null;
			
			DateTime now = System.DateTime.Now;
			
			for(int i=0; i<wine.Purchases.Count;i++)
			{
				PurchaseSales current = (PurchaseSales)wine.Purchases[i];
				if(current.Date.Year==now.Year)
				{
					if(current.Date.Month==now.Month)
					{	
						if(current.Date.Day==now.Day)
						{
							ps=current;
							break;
						}
					}
				}
			}
			
			return ps;
		}
		
		/// <summary>
		/// Création d'un élément de consommation
		/// </summary>
		/// <param name="item">RackItem</param>
		private void CreateConsumeElement(RackItem item, bool showWindow)
		{
			this.Cursor=Cursors.WaitCursor;
			System.Windows.Forms.Application.DoEvents();

			// find existing ps
			PurchaseSales ps = this.FindSales(item.Wine);
			
			if(ps==null)
			{
				ps = (PurchaseSales)m_application.ActiveCellar.CreateItem(MibeTo.Framework.Core.ObjectType.PurchaseSales);
				ps.ConsumeBottles=1;
				// New record: one bottle, with a comment naming the rack and the slot legend.
				ps.Comment=Utility.Format(m_application.GetResourceString("MSG_CREATE_CONSUME_ITEM"),new string[2]{item.Parent.Name, item.GetLegend()});
			}
			else
			{
				ps.ConsumeBottles=(byte)(ps.ConsumeBottles+1);
				// Existing record: one more bottle, and a new comment line for this slot added to
				// the earlier ones.
				ps.Comment=ps.Comment + System.Environment.NewLine + Utility.Format(m_application.GetResourceString("MSG_CREATE_CONSUME_ITEM"),new string[2]{item.Parent.Name, item.GetLegend()});
			}

			// The date is reset to now on both paths, so a reused record keeps today's date.
			ps.Date=System.DateTime.Now;
			ps.Wine=item.Wine;

			Wine wine = item.Wine;
			
			if(showWindow)
			{
				IWineWindow w=null;
				// Looks for an already open window on this wine by reference so the record is
				// shown there instead of in a second window.
				WindowsCollection coll = m_application.Windows.GetWindows(WindowType.Wine);
				for(int i=0; i<coll.Count; i++)
				{
					if(((IWineWindow)coll[i]).Wine == item.Wine)
					{
						w = (IWineWindow)coll[i];
						break;
					}
				}
				
				// The slot is emptied before the window opens, so the window shows the wine
				// without this bottle.
				item.Consume();
				
				bool bCreate = (w==null);
				if(w==null)
				{
					w=(IWineWindow)this.m_application.GetWindow(WindowType.Wine, new object[]{wine});
					w.Show();
				}
				w.ShowChildDialog(WineChildWindowType.PurchaseSales, new object[]{ps});
				
				// A window created here is saved after the dialog closes; an already open window
				// is left for the user to save.
				if(bCreate)
				{
					w.Save();
				}
			}
			else
			{
				// Without a window the record is queued and applied straight away, then the slot
				// is emptied.
				item.Wine.PurchaseWorkqueue.Set(WorkqueueItemType.Create, ps);
				item.Wine.PurchaseWorkqueue.Apply();
				item.Consume();
			}
			System.Windows.Forms.Application.DoEvents();
			this.Cursor=Cursors.Default;
		}
		
		/// <summary>
		/// Création d'un élément d'achat
		/// </summary>
		/// <param name="item">RackItem</param>
		private void CreatePurchaseElement(RackItem item)
		{
			this.Cursor=Cursors.WaitCursor;
			System.Windows.Forms.Application.DoEvents();
			
			// find existing ps
			PurchaseSales ps = this.FindSales(item.Wine);
			
			if(ps==null)
			{
				ps = (PurchaseSales)m_application.ActiveCellar.CreateItem(MibeTo.Framework.Core.ObjectType.PurchaseSales);
				ps.PurchaseBottles=1;
				ps.Comment=Utility.Format(m_application.GetResourceString("MSG_CREATE_SALES_ITEM"),new string[2]{item.Parent.Name, item.GetLegend()});
			}
			else
			{
				ps.PurchaseBottles=(byte)(ps.PurchaseBottles+1);
				ps.Comment=ps.Comment + System.Environment.NewLine + Utility.Format(m_application.GetResourceString("MSG_CREATE_SALES_ITEM"),new string[2]{item.Parent.Name, item.GetLegend()});
			}

			ps.Date=System.DateTime.Now;
			ps.Price=item.Wine.BuyPrice;

			item.Wine.PurchaseWorkqueue.Set(WorkqueueItemType.Create, ps);
			item.Wine.PurchaseWorkqueue.Apply();

			System.Windows.Forms.Application.DoEvents();
			this.Cursor=Cursors.Default;
		}
		#endregion
		
		#region Context Menu
		
		#region Ouvrir
		
		private void m_mOpenGeneral_Click(object sender, System.EventArgs e)
		{
			this.ShowWineWindow(TabPageType.General);
		}
		
		private void m_mOpenImage_Click(object sender, System.EventArgs e)
		{
			this.ShowWineWindow(TabPageType.Picture);
		}
		
		private void m_mOpenNote_Click(object sender, System.EventArgs e)
		{
			this.ShowWineWindow(TabPageType.Notes);
		}
		
		private void m_mOpenRack_Click(object sender, System.EventArgs e)
		{
			this.ShowWineWindow(TabPageType.Rack);
		}
		
		private void m_mOpenSales_Click(object sender, System.EventArgs e)
		{
			this.ShowWineWindow(TabPageType.Sales);
		}
		
		private void m_menuProperty_Click(object sender, System.EventArgs e)
		{
			this.ShowWineWindow(TabPageType.Default);
		}
		#endregion // Ouvrir
		
		#region Nouveau
		
		/// <summary>
		/// Wired to the add-map link shown while the cellar has no map.
		/// </summary>
		private void lblAdminRack_Click(object sender, System.EventArgs e)
		{
			m_application.Commands["ShowMapBuilder"].Execute();
		}
		
		/// <summary>
		/// Opens the wine on the rack tab, then opens the rack-item child dialog there; nothing
		/// happens if no window was opened.
		/// </summary>
		private void m_oRack_Click(object sender, System.EventArgs e)
		{
			IWineWindow w=this.ShowWineWindow(TabPageType.Rack);
			if(w != null)
			{
				w.ShowChildDialog(WineChildWindowType.RackItems);
			}
		}
		
		private void m_oNote_Click(object sender, System.EventArgs e)
		{
			IWineWindow w=this.ShowWineWindow(TabPageType.Notes);
			if(w != null)
			{
				w.ShowChildDialog(WineChildWindowType.Notes);
			}
		}
		
		private void m_oSales_Click(object sender, System.EventArgs e)
		{
			IWineWindow w=this.ShowWineWindow(TabPageType.Sales);
			if(w != null)
			{
				w.ShowChildDialog(WineChildWindowType.PurchaseSales);
			}
		}
		
		/// <summary>
		/// Opens the wine on its default tab before showing the child dialog of this type.
		/// </summary>
		private void m_oSniffer_Click(object sender, System.EventArgs e)
		{
			IWineWindow w=this.ShowWineWindow(TabPageType.Default);
			if(w != null)
			{
				w.ShowChildDialog(WineChildWindowType.Sniffer);
			}
		}
		#endregion // Nouveau
		
		#region Imprimer
		/// <summary>
		/// Builds the predefined wine report for the slot's wine into a unique file under the
		/// application's Cache folder. Any error is logged and reported to the user. Only on
		/// success is the user asked whether to open it. Cursor and animation are restored even
		/// when no report is returned.
		/// </summary>
		private void m_print_Click(object sender, System.EventArgs e)
		{
			m_application.Animate(AnimationType.Work, true);
			m_application.SetCursor(true);
			
			IReport report = m_application.ReportEngine.GetSystemReport(PredefinedReport.Wine);
			if(report !=null)
			{
				RackViewer2 m=(RackViewer2)this.m_context.SourceControl;
				Wine item = m.Selected.Wine;
				
				ArrayList list = new ArrayList();
				list.Add(item);
				
				string destFileName=Utility.GetUniqueFileName(this.m_application.Path + "Cache\\", item.Name, null);
				
				bool b=false;
				try
				{
					report.Create(list, destFileName);
					b=true;
				}
				catch(Exception ex)
				{
					EventLog.Write(ex);
					m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"),m_application.GetResourceString("MSG_REPORT_ERROR"),MessageBoxIcon.Error,MessageBoxButtons.OK);
				}
				
				if(b)
				{
					this.ProcessShellWindow(destFileName);
				}
				
				list=null;
			}
			
			m_application.SetCursor(false);
			m_application.StopAnimate();
		}
		
		/// <summary>
		/// Opens the generated file only when the user answers Yes in the confirm window.
		/// </summary>
		private void ProcessShellWindow(string fileName)
		{
			IConfirmDialogWindow win=(IConfirmDialogWindow)this.m_application.GetWindow(WindowType.ConfirmDialog, new object[]{});
			win.Name="ShellWindow";
			win.Text=m_application.GetResourceString("MSG_SHELL_REPORT");
			win.ShowDialog();
			if(win.AlwaysActionType==AlwaysActionType.Yes)
			{
				this.ExecuteShellWindow(fileName);
			}
		}
		
		private void ExecuteShellWindow(string destFileName)
		{
			IShellWindow win = (IShellWindow)this.m_application.GetWindow(WindowType.Shell, null);
			if(win != null)
			{ 
				win.Start(destFileName);
			}
		}
		
		#endregion // Imprimer	
		
		#region Exporter
		/// <summary>
		/// Proposes the wine's name with the vinoXml extension, then saves that single wine through
		/// its cellar's SaveAs in XML wine format. Success and failure each show a message, and
		/// failures are also logged.
		/// </summary>
		private void m_export_Click(object sender, System.EventArgs e)
		{
			using(SaveFileDialog saveDialog=new SaveFileDialog())
			{
				saveDialog.Filter = "Fichiers vinoXml (*.vinoXml)|*.vinoXml";
				saveDialog.FileName=this.rackComponent.Selected.Wine.Name+".vinoXml";
				if(saveDialog.ShowDialog()==DialogResult.OK)
				{
					try
					{
						RackViewer2 control=(RackViewer2)this.m_context.SourceControl;
						control.Selected.Cellar.SaveAs(saveDialog.FileName, control.Selected.Wine, MibeTo.Framework.FileType.XmlWineData);
						m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"),m_application.GetResourceString("WINE_EXPORT_MSG"),MessageBoxIcon.Information,MessageBoxButtons.OK);
					}
					catch(Exception ex)
					{
						EventLog.Write(ex);
						m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"),m_application.GetResourceString("MSG_EXPORT_ERROR"),MessageBoxIcon.Error,MessageBoxButtons.OK);
					}
				}
			}
		}
		#endregion // Exporter
		#endregion // Context Menu
		
		/// <summary>
		/// Stopping first makes the timer one-shot; listeners of RackItemEnter are raised before
		/// the preview is positioned.
		/// </summary>
		private void m_showInfoTimer_Tick(object sender, System.EventArgs e)
		{
			m_showInfoTimer.Stop();

			this.FireRackItemEnter();
			this.ShowInfo();
		}
		
		/// <summary>
		/// Affichage des info preview
		/// </summary>
		private void ShowInfo()
		{
			EnsurePreviewSize();
			
			if(this.rackComponent.SelectedRackItem != null && !this.rackComponent.SelectedRackItem.IsEmpty)
			{
				Point p=panel2.PointToClient(new Point(Control.MousePosition.X, Control.MousePosition.Y));
				p.X=p.X+8;
				p.Y=p.Y+8;
				
				if(p.X+this.m_previewContainer.Width > panel2.Width)
				{
					p.X=p.X-(m_previewContainer.Width+8);
				}
				
				if(p.Y+this.m_previewContainer.Height > panel2.Height)
				{
					p.Y=p.Y-(m_previewContainer.Height+8);
				}
				
				if(p.Y<0)
				{
					p.Y=0;
				}
				
				if(p.X<0)
				{
					p.X=0;
				}
				
				m_previewContainer.Location=p;
				
				// The item is reassigned only when the hovered slot changed, so hovering the same
				// slot again does not reload the preview.
				if(this.rackComponent.SelectedRackItem != this.m_selected)
				{
					this.m_previewContainer.Item=this.rackComponent.SelectedRackItem;
				}
				
				if(m_previewContainer.Visible==false)
				{
					m_previewContainer.Visible=true;
				}
				
				m_selected=rackComponent.SelectedRackItem;
			}
		}

		/// <summary>
		/// Masque les infos
		/// </summary>
		private void HideInfo()
		{
			if(m_previewContainer.Visible==true)
			{
				m_previewContainer.Visible=false;
				m_selected=null;
			}
			
			this.FireRackItemLeave();
		}
		
		/// <summary>
		/// Raised after the hover delay, before the preview is shown; SelectedRackItem already
		/// points at the slot by then.
		/// </summary>
		public event EventHandler RackItemEnter;
		private void FireRackItemEnter()
		{
			if(RackItemEnter!=null)
			{
				this.RackItemEnter(this, EventArgs.Empty);
			}
		}
		
		/// <summary>
		/// Raised each time the pointer leaves a slot, whether or not a preview was visible.
		/// </summary>
		public event EventHandler RackItemLeave;
		private void FireRackItemLeave()
		{
			if(RackItemLeave!=null)
			{
				this.RackItemLeave(this, EventArgs.Empty);
			}
		}
		
		/// <summary>
		/// The slot under the mouse in the rack last entered, already known when RackItemEnter is
		/// raised.
		/// </summary>
		public RackItem SelectedRackItem
		{
			// Returns null once no viewer has raised an event or the last one was removed.
			get{return this.rackComponent!=null ? this.rackComponent.SelectedRackItem : null;}
		}
		
		/// <summary>
		/// Slot currently shown in the preview, or null while it is hidden.
		/// </summary>
		public RackItem SelectedRackItem2
		{
			get{return this.m_selected;}
		}
		
		#region Window Events
		private void OnColorPrefChanged(object sender, EventArgs e)
		{
			this.BindLegendColors();
		}
		
		private void OnMapChanged(object sender, EventArgs e)
		{
			// nothing to do
		}
		
		/// <summary>
		/// Attaches this form's five slot handlers to a rack viewer the map control has just
		/// created.
		/// </summary>
		private void OnAddRackViewerControl(object sender, MapViewerEventArgs e)
		{
			e.Control.RackItemDoubleClick +=new EventHandler(this.rackComponent_RackItemDoubleClick);
			e.Control.RackItemMouseEnter +=new System.EventHandler(this.rackComponent_RackItemMouseEnter);
			e.Control.RackItemMouseLeave +=new System.EventHandler(this.rackComponent_RackItemMouseLeave);
			e.Control.RackItemRightClick +=new EventHandler(this.rackComponent_RackItemRightClick);
			e.Control.RackItemDragDrop +=new RackViewerEventHandler(this.rackComponent_RackItemDragDrop);
		}
		
		/// <summary>
		/// Detaches the same handlers, and forgets the viewer if it was the current one so later
		/// hover and selection code does not use a removed control.
		/// </summary>
		private void OnRemoveRackViewerControl(object sender, MapViewerEventArgs e)
		{
			e.Control.RackItemDoubleClick -=new EventHandler(this.rackComponent_RackItemDoubleClick);
			e.Control.RackItemMouseEnter -=new EventHandler(this.rackComponent_RackItemMouseEnter);
			e.Control.RackItemMouseLeave -=new EventHandler(this.rackComponent_RackItemMouseLeave);
			e.Control.RackItemRightClick -=new EventHandler(this.rackComponent_RackItemRightClick);
			e.Control.RackItemDragDrop -=new RackViewerEventHandler(this.rackComponent_RackItemDragDrop);
			
			if(object.ReferenceEquals(e.Control, this.rackComponent))
			{
				this.rackComponent=null;
			}
		}
		
		#endregion // Window Events
		
		#endregion // Event Definition
	}
}
