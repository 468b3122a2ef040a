/*
 * Shows one rack of the active cellar in a RackViewer2 inside a resizable window. The rack is
 * picked from a combo box, and the window lets the user open, create, consume, print or export the
 * wine held in a slot. The constructor hooks application, cellar-spy and colour-preference events,
 * builds the controls, the context menu and the legend labels, and OnClosing removes those hooks
 * again. Choosing a rack loads it into the viewer either at once or through a 100 ms debounce
 * timer. Hovering a slot starts a second timer whose tick places a floating preview beside the
 * pointer. Consume and copy actions ask for confirmation, then add to or create a PurchaseSales
 * record dated today.
 */
using System;
using System.Drawing;
using MibeTo.Controls;
using System.Windows.Forms;
using MibeTo.Framework;
using MibeTo.Framework.Core;
using MibeTo.Food;
using MibeTo.Controls.Helper;
using System.Collections;
using MibeTo.Framework.Interface;
using MibeTo.Application.Component;

namespace MibeTo.Application.Layer {

	/// <summary>
	/// Window listing the cellar's racks. It also re-raises slot hover and context-menu events
	/// through RackItemEnter, RackItemLeave and Context, so other code can react to them.
	/// </summary>
	public class RackPage2 : Form {

		/// <summary>
		/// Debounce delay in milliseconds used by waitForPaintRack between the last rack change and
		/// the actual load.
		/// </summary>
		private const int WAIT_TIMER_INTERVAL = 100;

		#region variables

		private Panel panel1;
		private OCButton btnClose;
		private OCButton btnMyLegend;
		private IApplication			m_application			= null;

		/// <summary>
		/// Viewer that draws the selected rack. It is created in CreateControls with m_renderer, so
		/// the renderer must exist first, and it is disposed in OnClosing.
		/// </summary>
		private RackViewer2				rackComponent			= null;
		/// <summary>
		/// Legend popup opened by btnMyLegend_Click and closed, disposed and nulled as soon as it
		/// loses focus.
		/// </summary>
		private WineLegend				m_legend				= null;
		/// <summary>
		/// Context menu shown on right-click. CreateContextMenu fills it with exactly 13 items, and
		/// PrepareContext trims anything appended after those.
		/// </summary>
		private ContextMenu			m_context				= new ContextMenu();

		private Panel panel2;
		private MibeTo.Controls.OCComboBox cmbRackList;
		private Label			lblChoose;
		private Label			label2;
		private PictureBox		pictureBox1;
		private Label			lblAdminRack;

		private LegendLabel		redLegend;
		private LegendLabel		whiteLegend;
		private LegendLabel		rosyLegend;
		private LegendLabel		yellowLegend;
		private LegendLabel		liqueurLegend;
		private LegendLabel		miscLegend;

		/// <summary>
		/// Raised by PrepareContext after the built-in items are reset and before the menu is
		/// shown, so handlers can adjust RackContextMenu for the current slot.
		/// </summary>
		public event EventHandler Context;

		private MenuItem	m_oRack					=null;
		private MenuItem	m_oNote					=null;
		private MenuItem	m_oSales				=null;
		private MenuItem	m_oSniffer				=null;

		private MenuItem	m_mOpenGeneral			=null;
		private MenuItem	m_mOpenRack				=null;
		private MenuItem	m_mOpenNote				=null;
		private MenuItem	m_mOpenSales			=null;
		private MenuItem	m_mOpenImage			=null;
		private MenuItem	m_menuProperty;
		private MenuItem	m_menuSep1;
		private MenuItem	m_menuSep2;
		private MenuItem	m_menuSep3;
		private MenuItem	m_menuSep4;
		private MenuItem	m_open;
		private MenuItem    m_previews;
		private MenuItem	m_new;
		private MenuItem	m_consume;
		private MenuItem    m_consumeShowDialog;
		/// <summary>
		/// Slot currently shown in the preview container, or null once HideInfo has hidden it. It
		/// lets ShowInfo skip reassigning the same item.
		/// </summary>
		private RackItem    m_selected = null;

		private MenuItem	m_print					=null;
		private MenuItem	m_export				=null;
		private MenuItem	m_menuSep5;
		/// <summary>
		/// Spy registered on the active cellar for rack objects. Its Change event reloads the combo
		/// box when racks are added or deleted.
		/// </summary>
		private DefaultSpy m_rackSpy = new DefaultSpy(ObjectType.Rack);
		private IWinePreview m_preview = null;
		private WinePreviewContainer m_previewContainer = null;
		#endregion
		internal Panel panCommandBars;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Rack whose Change event this form is subscribed to. The subscription follows the combo
		/// selection and is removed in OnClosing.
		/// </summary>
		private Rack m_oldRack = null;
		private ICellarRenderer m_renderer = null;
		/// <summary>
		/// Hover timer. It runs once per mouse-enter, with the delay read into m_interval, before
		/// the preview is shown.
		/// </summary>
		private Timer m_showInfoTimer = null;

		#region RackPage
		/// <summary>
		/// Order matters here. InitializeComponent creates panel1, panel2, label2 and pictureBox1,
		/// which CreateControls and CreateLegendLabels use. The renderer must exist before
		/// CreateControls passes it to the viewer. CreateContextMenu needs m_application for its
		/// resource strings.
		/// </summary>
		internal RackPage2(IApplication application)
		{
			InitializeComponent();

			m_application = application;
			// The cast requires the application object to also implement IApplication2, otherwise
			// an InvalidCastException is thrown here.
			m_renderer = ((IApplication2)m_application).CreateCellarRenderer();
			application.Legends.Save += new EventHandler(Legends_Save);
			m_application.ActiveCellar.RegisterSpy(m_rackSpy);
			m_rackSpy.Change += new EventHandler(m_rackSpy_Change);

			CreateControls();
			CreateContextMenu();

            ApplicationHelper.SetIcon(this);
			CreateLegendLabels();

			lblAdminRack.Text = m_application.GetResourceString("MSG_ADD_RACK");

			// With Env/DoNotResizeRackPage set to "1", EnsurePreviewSize never grows the window to
			// fit the preview.
			if(m_application.AppSettings["Env"]["DoNotResizeRackPage"]=="1") {
				autoResize = false;
			}

			ColorPreference.Instance.Changed += new EventHandler(OnColorPrefChanged);

			InitTimer();
		}

		/// <summary>
		/// Lays the six colour legends out in two rows under the rack panel, at y 382 and y 400.
		/// Each row starts at x 8 and steps 65 px: red, white and yellow on the first row, rosy,
		/// misc and liqueur on the second, so the last label of each row starts at x 138. The last
		/// labels are 80 px wide instead of 65.
		/// </summary>
		private void CreateLegendLabels() {
			redLegend			= new LegendLabel();
			redLegend.Size		= new Size(65,16);
			redLegend.Location	= new Point(8,382);
			redLegend.Anchor	= AnchorStyles.Bottom | AnchorStyles.Left;
			redLegend.Text		= Utility.GetColorString(m_application,ColorType.Red);

			whiteLegend				= new LegendLabel();
			whiteLegend.Size		= new Size(65,16);
			whiteLegend.Location	= new Point(redLegend.Location.X + 65,382);
			whiteLegend.Anchor		= AnchorStyles.Bottom | AnchorStyles.Left;
			whiteLegend.Text		= Utility.GetColorString(m_application,ColorType.White);

			yellowLegend			= new LegendLabel();
			yellowLegend.Size		= new Size(80,16);
			yellowLegend.Location	= new Point(whiteLegend.Location.X + 65,382);
			yellowLegend.Anchor		= AnchorStyles.Bottom | AnchorStyles.Left;
			yellowLegend.Text		= Utility.GetColorString(m_application,ColorType.Yellow);

			rosyLegend				= new LegendLabel();
			rosyLegend.Size			= new Size(65,16);
			rosyLegend.Location		= new Point(8,400);
			rosyLegend.Anchor		= AnchorStyles.Bottom | AnchorStyles.Left;
			rosyLegend.Text			= Utility.GetColorString(m_application,ColorType.Rosy);

			miscLegend				= new LegendLabel();
			miscLegend.Size			= new Size(65,16);
			miscLegend.Location		= new Point(rosyLegend.Location.X + 65,400);
			miscLegend.Anchor		= AnchorStyles.Bottom | AnchorStyles.Left;
			miscLegend.Text			= Utility.GetColorString(m_application,ColorType.Misc);

			liqueurLegend			= new LegendLabel();
			liqueurLegend.Size		= new Size(80,16);
			liqueurLegend.Location	= new Point(miscLegend.Location.X + 65,400);
			liqueurLegend.Anchor	= AnchorStyles.Bottom | AnchorStyles.Left;
			liqueurLegend.Text		= Utility.GetColorString(m_application,ColorType.Liqueur);

			BindLegendColors();

			this.Controls.Add(redLegend);
			this.Controls.Add(whiteLegend);
			this.Controls.Add(rosyLegend);
			this.Controls.Add(yellowLegend);
			this.Controls.Add(liqueurLegend);
			this.Controls.Add(miscLegend);
			// pictureBox1 sits at the same spot (8,382) as the first legend row, so it is hidden
			// to keep it from covering the labels.
			pictureBox1.Visible						= false;
		}

		/// <summary>
		/// Copies the current ColorPreference colours onto the labels. It is called once at
		/// creation and again from OnColorPrefChanged whenever the preferences change.
		/// </summary>
		private void BindLegendColors() {
			redLegend.LegendColor		= ColorPreference.Instance.Red;
			whiteLegend.LegendColor		= ColorPreference.Instance.White;
			yellowLegend.LegendColor	= ColorPreference.Instance.Yellow;
			rosyLegend.LegendColor		= ColorPreference.Instance.Rosy;
			miscLegend.LegendColor		= ColorPreference.Instance.Misc;
			liqueurLegend.LegendColor	= ColorPreference.Instance.Liqueur;
		}

		private Timer				waitForPaintRack		= null;
		/// <summary>
		/// Cleared in the constructor when DoNotResizeRackPage is "1". It gates the window growth
		/// in EnsurePreviewSize.
		/// </summary>
		private bool				autoResize				= true;
		/// <summary>
		/// Hover delay in ms read in CreateControls. It is kept so that each mouse-enter can reset
		/// the timer interval to it.
		/// </summary>
		private int m_interval=0;

		/// <summary>
		/// The debounce timer exists only when Env/WaitFor is "1". Otherwise waitForPaintRack stays
		/// null, and cmbRackList_SelectedIndexChanged loads the rack synchronously.
		/// </summary>
		private void InitTimer() {
			if(m_application.AppSettings["Env"]["WaitFor"]=="1") {
				waitForPaintRack			= new Timer();
				waitForPaintRack.Interval	= WAIT_TIMER_INTERVAL;
				waitForPaintRack.Tick		+= new EventHandler(OnWaitForPaintRackTick);
			}
		}

		private void CloseWaitForTimer() {
			if(waitForPaintRack!=null) {
				waitForPaintRack.Stop();
				waitForPaintRack.Tick			-= new EventHandler(OnWaitForPaintRackTick);
				waitForPaintRack.Dispose();
			}
		}

		/// <summary>
		/// Restarts the countdown on each rack change. Several selections made within 100 ms of
		/// each other lead to a single load of whichever rack is selected when the timer finally
		/// ticks.
		/// </summary>
		private void StartWaitTimer() {
			waitForPaintRack.Stop();
			waitForPaintRack.Interval	= 1;
			waitForPaintRack.Interval	= WAIT_TIMER_INTERVAL;
			waitForPaintRack.Start();
		}

		/// <summary>
		/// Stops first so the timer fires only once per burst of changes. It then reads Rack at
		/// tick time rather than the rack that started the timer. DoEvents lets the wait cursor
		/// appear before the load and lets the viewer repaint before the cursor is reset.
		/// </summary>
		private void OnWaitForPaintRackTick(object sender, EventArgs e) {			
			waitForPaintRack.Stop();
			waitForPaintRack.Interval	= 1;
			waitForPaintRack.Interval	= WAIT_TIMER_INTERVAL;

			this.Cursor	= Cursors.WaitCursor;
			System.Windows.Forms.Application.DoEvents();
			rackComponent.SetDataSource(Rack); 
			SetTitle();
			System.Windows.Forms.Application.DoEvents();
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Undoes every hook made in the constructor and CreateControls. The singleton
		/// ColorPreference, the application legends, the cellar spy and the selected rack otherwise
		/// keep delegates pointing at this form. Removing with a new delegate works because
		/// delegates compare by target and method.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
			CloseWaitForTimer();
			ColorPreference.Instance.Changed -= new EventHandler(OnColorPrefChanged);

			m_showInfoTimer.Tick		-= new EventHandler(m_showInfoTimer_Tick);
			m_showInfoTimer.Enabled		= false;

			if(m_oldRack!=null) {
				m_oldRack.Change		-= new EventHandler(value_Change);
			}
			m_application.Legends.Save	-= new EventHandler(Legends_Save);
			m_application.ActiveCellar.UnRegisterSpy(m_rackSpy);

			rackComponent.Dispose();
			m_renderer = null;

			m_showInfoTimer.Dispose();

			base.OnClosing(e);
		}

		/// <summary>
		/// Installs the preview shown on hover into the floating container and immediately grows
		/// the window if the preview needs more room.
		/// </summary>
		internal void SetWinePreview(IWinePreview preview) {
			m_preview						= preview;
			m_previewContainer.WinePreview	= preview;
			EnsurePreviewSize();
		}

		/// <summary>
		/// Grows the window but never shrinks it. Width becomes preview width + 50 only when the
		/// current width is below the preview width. Height must be at least twice the preview
		/// height + 200. Example: a 400x150 preview on a 362x458 window gives width 450 and height
		/// 500. A 420 px wide window would keep its width, since 420 is not below 400.
		/// </summary>
		private void EnsurePreviewSize() {
			if(autoResize && m_preview!=null) {
				Size previewSize	= m_preview.GetSize();
				if(base.Size.Width<previewSize.Width) {
					base.Width		= previewSize.Width + 50;
				}

				int height			= previewSize.Height*2 + 200;
				if(base.Height<height) {
					base.Height		= height;
				}
			}
		}

		internal void SetActiveWine(Wine w) {
			rackComponent.SetSelectedWine(w);
		}

		/// <summary>
		/// Edits to existing racks are ignored here; only Add and Delete rebuild the list. If the
		/// reload leaves nothing selected but racks exist, the first one is selected, which in turn
		/// reloads the viewer.
		/// </summary>
		private void m_rackSpy_Change(object sender, EventArgs e) {
			if(m_rackSpy.Action==MibeTo.Framework.Core.ActionType.Add || m_rackSpy.Action==MibeTo.Framework.Core.ActionType.Delete) {
				LoadRacks();
				if(cmbRackList.SelectedIndex<0 && cmbRackList.Items.Count>0) {
					cmbRackList.SelectedIndex	= 0;
				}
			}
		}

		/// <summary>
		/// The window caption follows the selected rack's name, or falls back to the MSG_MY_CELLAR
		/// resource string when no rack is selected.
		/// </summary>
		private void SetTitle() {
			Rack rack		= this.Rack;
			if(rack!=null) {
				this.Text	= rack.Name;
			} else {
				this.Text	= m_application.GetResourceString("MSG_MY_CELLAR");
			}
		}

		#endregion
		#region CreateControls
		/// <summary>
		/// The preview container is added after the viewer and brought to front, so it floats above
		/// the rack drawing. It starts hidden at 1x1, and ShowInfo later moves it and makes it
		/// visible.
		/// </summary>
		private void CreateControls() {
			rackComponent					= new RackViewer2(m_renderer);
			rackComponent.Dock				= DockStyle.Fill;
			rackComponent.SetLegends(m_application.Legends.Legends);

			rackComponent.RackItemDoubleClick	+= new EventHandler(rackComponent_RackItemDoubleClick);
			rackComponent.RackItemMouseEnter	+= new EventHandler(rackComponent_RackItemMouseEnter);
			rackComponent.RackItemMouseLeave	+= new EventHandler(rackComponent_RackItemMouseLeave);
			rackComponent.RackItemRightClick	+= new EventHandler(rackComponent_RackItemRightClick);
			rackComponent.RackItemDragDrop		+= new RackViewerEventHandler(rackComponent_RackItemDragDrop);

			panel2.Controls.Add(rackComponent);

			m_previewContainer				= new WinePreviewContainer();
			m_previewContainer.Visible		= false;
			m_previewContainer.Location		= new Point(0,0);
			m_previewContainer.Size			= new Size(1,1);

			panel2.Controls.Add(m_previewContainer);
			m_previewContainer.BringToFront();

			label2.Text					= m_application.GetResourceString("RACK_TITLE");

			btnClose					= new OCButton();
			// Both buttons are placed from the form width and panel1's bottom edge and anchored
			// bottom-right. btnMyLegend sits 4 px below the panel and btnClose 32 px below it,
			// right under the legend button.
			btnClose.Location			= new Point(this.Width- 130,panel1.Top + panel1.Height + 32);
			btnClose.Size				= new Size(110,24);
			btnClose.Name				= "btnClose";
			btnClose.TabIndex			= 4;
			btnClose.Anchor				= AnchorStyles.Right | AnchorStyles.Bottom;
			btnClose.Image				= RessourceHelper.GetImage("MibeTo.Application.Resources.close.gif");
			btnClose.Text				= m_application.GetResourceString("BTN_CLOSE");
			btnClose.Anchor				= AnchorStyles.Right | AnchorStyles.Bottom;
			btnClose.Click				+= new EventHandler(btnClose_Click);
			this.Controls.Add(btnClose);

			btnMyLegend					= new OCButton();
			btnMyLegend.Location		= new Point(this.Width- 130,panel1.Top+panel1.Height + 4);
			btnMyLegend.Size			= new Size(110,24);
			btnMyLegend.Name			= "btnMyLegend";
			btnMyLegend.TabIndex		= 4;
			btnMyLegend.Anchor			= AnchorStyles.Right | AnchorStyles.Bottom;
			btnMyLegend.Image			= RessourceHelper.GetImage("MibeTo.Application.Resources.close.gif");
			btnMyLegend.Text			= m_application.GetResourceString("RACK_LEGENDS");
			btnMyLegend.Anchor			= AnchorStyles.Right | AnchorStyles.Bottom;
			btnMyLegend.Click			+= new EventHandler(btnMyLegend_Click);
			this.Controls.Add(btnMyLegend);

			cmbRackList					= new MibeTo.Controls.OCComboBox();
			cmbRackList.Anchor			= AnchorStyles.Top | AnchorStyles.Left;	
			// X works out to 88 + 8 + 8 = 104 with the designer sizes of label2, placing the combo
			// right of the caption label.
			cmbRackList.Location		= new System.Drawing.Point(label2.Width + label2.Top + 8,4);
			cmbRackList.Name			= "cmbRackList";
			cmbRackList.Size			= new System.Drawing.Size(230,21);
			cmbRackList.TabIndex		= 0;
			cmbRackList.DropDownStyle	= ComboBoxStyle.DropDownList;

			panel1.Controls.Add(this.cmbRackList);
			// Attached before LoadRacks fills the list, so any selection change made while filling
			// goes through the normal load path.
			cmbRackList.SelectedIndexChanged	+= new EventHandler(cmbRackList_SelectedIndexChanged);

			OCLine line					= new OCLine();
			line.Size					= new Size(panel1.Width,1);
			line.Anchor					= AnchorStyles.Top|AnchorStyles.Left|AnchorStyles.Right;
			line.Location				= new Point(0,label2.Top + label2.Height + 8);

			panel1.Controls.Add(line);

			LoadRacks();

			m_showInfoTimer				= new Timer();
			// Hover delay from RackWindow/ShowDelayInfo, with 300 passed to Utility.GetInt
			// alongside the setting. The timer is only created here; mouse-enter starts it.
			m_interval					= Utility.GetInt(m_application.AppSettings["RackWindow"]["ShowDelayInfo"],300);
			m_showInfoTimer.Interval	= m_interval;
			m_showInfoTimer.Tick		+= new EventHandler(m_showInfoTimer_Tick);
		}
		#endregion

		#region Dispose
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region CreateContextMenu
		/// <summary>
		/// Builds the 13 fixed entries in the order PrepareContext relies on: property header,
		/// separator, Open submenu, New submenu, separator, previews, separator, the two consume
		/// items, separator, print, export and a trailing separator. The property header's text is
		/// replaced on every right-click.
		/// </summary>
		private void CreateContextMenu() {
			m_mOpenGeneral								= null;
			m_mOpenRack									= null;
			m_mOpenNote									= null;
			m_mOpenSales								= null;
			m_mOpenImage								= null;

			m_menuProperty								= new MenuItem("Propriétés");
			m_open										= new MenuItem(m_application.GetResourceString("RACK_MENU_OPEN"));
			m_new										= new MenuItem(m_application.GetResourceString("RACK_MENU_OPTIONS"));
			m_consume									= new MenuItem(m_application.GetResourceString("RACK_MENU_DRINK"));
			m_consumeShowDialog							= new MenuItem(m_application.GetResourceString("RACK_MENU_DRINK_EX"));
			m_previews									= new MenuItem(m_application.GetResourceString("RACK_MENU_PREVIEW"));

			m_oRack										= new MenuItem(m_application.GetResourceString("RACK_MENU_OPT1"));
			m_oNote										= new MenuItem(m_application.GetResourceString("RACK_MENU_OPT2"));
			m_oSales									= new MenuItem(m_application.GetResourceString("RACK_MENU_OPT3"));
			m_oSniffer									= new MenuItem(m_application.GetResourceString("RACK_MENU_OPT4"));

			// The New submenu holds four entries. Each opens the wine window on a matching tab and
			// then one of its child dialogs.
			m_new.MenuItems.Add(m_oRack);
			m_new.MenuItems.Add(m_oNote);
			m_new.MenuItems.Add(m_oSales);
			m_new.MenuItems.Add(m_oSniffer);

			m_oRack.Click								+= new EventHandler(m_oRack_Click);
			m_oNote.Click								+= new EventHandler(m_oNote_Click);
			m_oSales.Click								+= new EventHandler(m_oSales_Click);
			m_oSniffer.Click							+= new EventHandler(m_oSniffer_Click);
			
			m_mOpenGeneral								= new MenuItem(m_application.GetResourceString("RACK_MENU_OPEN1"));
			m_mOpenRack									= new MenuItem(m_application.GetResourceString("RACK_MENU_OPEN2"));
			m_mOpenNote									= new MenuItem(m_application.GetResourceString("RACK_MENU_OPEN3"));
			m_mOpenSales								= new MenuItem(m_application.GetResourceString("RACK_MENU_OPEN4"));
			m_mOpenImage								= new MenuItem(m_application.GetResourceString("RACK_MENU_OPEN5"));

			m_open.MenuItems.Add(m_mOpenGeneral);
			m_open.MenuItems.Add(m_mOpenRack);
			m_open.MenuItems.Add(m_mOpenNote);
			m_open.MenuItems.Add(m_mOpenSales);
			m_open.MenuItems.Add(m_mOpenImage);

			m_menuProperty.Click						+= new EventHandler(m_menuProperty_Click);
			m_mOpenGeneral.Click						+= new EventHandler(m_mOpenGeneral_Click);
			m_mOpenImage.Click							+= new EventHandler(m_mOpenImage_Click);
			m_mOpenNote.Click							+= new EventHandler(m_mOpenNote_Click);
			m_mOpenRack.Click							+= new EventHandler(m_mOpenRack_Click);
			m_mOpenSales.Click							+= new EventHandler(m_mOpenSales_Click);

			m_menuSep1									= new MenuItem("-");
			m_menuSep2									= new MenuItem("-");
			m_menuSep3									= new MenuItem("-");
			m_menuSep4									= new MenuItem("-");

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
			m_print										= new MenuItem(m_application.GetResourceString("RACK_MENU_PRINT"));
			m_export									= new MenuItem(m_application.GetResourceString("RACK_MENU_EXPORT"));

			m_print.Click								+= new EventHandler(m_print_Click);
			m_export.Click								+= new EventHandler(m_export_Click);

			m_menuSep5									= new MenuItem("-");

			m_context.MenuItems.Add(m_print);
			m_context.MenuItems.Add(m_export);
			m_context.MenuItems.Add(m_menuSep5);

			// Must run after m_previews is created, since it fills that submenu.
			LoadPreview();

			m_consume.Click								+= new EventHandler(m_consume_Click);
			m_consumeShowDialog.Click                   += new EventHandler(OnConsumeDialogEx);
		}
		#endregion

		#region LoadPreview
        /// <summary>
        /// Adds one menu entry per preview registered with the application's WinePreviewManager and
        /// disables the submenu when none exist. Choosing an entry makes it the manager's selected
        /// preview.
        /// </summary>
        private void LoadPreview()
        {
            WinePreviewManager manager = ((OCApplication)m_application).WinePreviewManager;
            if (manager.Count > 0)
            {
                for (int i = 0; i < manager.Count; i++)
                {
                    MenuItem m = new WinePreviewMenuItem(manager[i]);
                    m_previews.MenuItems.Add(m);
                    m.Click += new EventHandler(menu_Click);
                }
            }
            else
            {
                m_previews.Enabled = false;
            }
        }

        private void menu_Click(object sender, EventArgs e)
        {
            ((OCApplication)m_application).WinePreviewManager.Selected = ((WinePreviewMenuItem)sender).WinePreview;
        }
		#endregion

		#region Generated Code
		private void InitializeComponent() {
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblAdminRack = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.lblChoose = new System.Windows.Forms.Label();
			this.panCommandBars = new System.Windows.Forms.Panel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.lblAdminRack);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Location = new System.Drawing.Point(8, 32);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(338, 342);
			this.panel1.TabIndex = 3;
			// 
			// lblAdminRack
			// 
			this.lblAdminRack.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblAdminRack.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblAdminRack.ForeColor = System.Drawing.Color.DarkOrange;
			this.lblAdminRack.Location = new System.Drawing.Point(16, 144);
			this.lblAdminRack.Name = "lblAdminRack";
			this.lblAdminRack.Size = new System.Drawing.Size(304, 40);
			this.lblAdminRack.TabIndex = 13;
			this.lblAdminRack.Text = "Il n\'existe pas d\'emplacement dans votre cave, pour en créer un cliquez-ici";
			this.lblAdminRack.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblAdminRack.Visible = false;
			this.lblAdminRack.Click += new System.EventHandler(this.lblAdminRack_Click);
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(8, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(88, 16);
			this.label2.TabIndex = 12;
			this.label2.Text = "Emplacement";
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel2.Location = new System.Drawing.Point(8, 40);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(322, 294);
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
			this.panCommandBars.Size = new System.Drawing.Size(354, 26);
			this.panCommandBars.TabIndex = 4;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.pictureBox1.Location = new System.Drawing.Point(8, 382);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(216, 48);
			this.pictureBox1.TabIndex = 5;
			this.pictureBox1.TabStop = false;
			// 
			// RackPage2
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(354, 436);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.panCommandBars);
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.MaximizeBox = false;
			this.MinimumSize = new System.Drawing.Size(362, 458);
			this.Name = "RackPage";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Ma cave";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region btnClose_Click
		private void btnClose_Click(object sender, System.EventArgs e) {
			this.Close();
		}
		#endregion

		#region LoadRacks
		/// <summary>
		/// The current Rack is read before the list is refilled and handed to PushBaseItems along
		/// with the sorted rack collection. With no racks, the viewer panel is hidden and the
		/// clickable lblAdminRack offers to build one. The Visible checks only assign when the
		/// state actually changes.
		/// </summary>
		private void LoadRacks()	{
			Rack rack					= Rack;
			ObjectCollection racklist	= m_application.ActiveCellar.GetCollection(ObjectType.Rack);
			racklist.Sort(new RackComparer());
			Utility.PushBaseItems(this.cmbRackList,racklist,rack,false,false);
			
			if(cmbRackList.Items.Count==0) {
				lblAdminRack.Visible		= true;
				if(panel2.Visible) {
					panel2.Visible			= false;
				}
			} else {
				if(lblAdminRack.Visible) {
					lblAdminRack.Visible		= false;
				}
				if(!panel2.Visible) {
					panel2.Visible			= true;
				}
			}
		}

		/// <summary>
		/// Getter returns the combo's selected item or null. The setter matches by SystemUID rather
		/// than by reference. When value is null or not found, the current selection is kept, and
		/// if there is none the first rack is selected. An empty list leaves the index at -1.
		/// </summary>
		public Rack Rack	{
			get {
				if(this.cmbRackList.SelectedIndex>-1) {
					return (Rack)cmbRackList.Items[cmbRackList.SelectedIndex];
				}
				return null;
			}
			set	{
				if(value!=null) {
					for(int i=0;i<cmbRackList.Items.Count;i++) {
						if(((Rack)cmbRackList.Items[i]).SystemUID==value.SystemUID) {
							cmbRackList.SelectedIndex = i;
							break;
						}
					}
				}
				if(cmbRackList.SelectedIndex==-1 && cmbRackList.Items.Count>0) {
					cmbRackList.SelectedIndex	= 0;
				}
			}
		}
		#endregion

		#region cmbRackList_SelectedIndexChanged
		/// <summary>
		/// Moves the Change subscription from the previously selected rack to the new one, so only
		/// edits to the shown rack trigger LoadRacks. It then loads the rack immediately, or
		/// debounced when waitForPaintRack exists.
		/// </summary>
		private void cmbRackList_SelectedIndexChanged(object sender, System.EventArgs e) {
			if(m_oldRack!=null) {
				m_oldRack.Change	-= new EventHandler(value_Change);
			}
			m_oldRack				= this.Rack;
			if(m_oldRack!=null) {
				m_oldRack.Change	+= new EventHandler(value_Change);
			}

			if(waitForPaintRack==null) {
				this.Cursor	= Cursors.WaitCursor;
				System.Windows.Forms.Application.DoEvents();
				rackComponent.SetDataSource(this.Rack);
				SetTitle();
				System.Windows.Forms.Application.DoEvents();
				this.Cursor = Cursors.Default;
			} else {				
				StartWaitTimer();				
			} 
		}
		#endregion

		#region btnSave_Click
		private void btnSave_Click(object sender, System.EventArgs e) {
			this.DialogResult = DialogResult.OK;
		}
		#endregion

		#region rackComponent_RackItemDoubleClick
		/// <summary>
		/// A filled slot opens its wine's window. An empty slot creates a new Wine, gives it the
		/// default notation and records the clicked slot in its RackItemWorkqueue as New before
		/// opening the window. The placeholder name is set only once a window was obtained and
		/// shown.
		/// </summary>
		private void rackComponent_RackItemDoubleClick(object sender, System.EventArgs e) {
			if(rackComponent.Selected!=null) {
				if(!rackComponent.Selected.IsEmpty) {
					Cursor.Current	= Cursors.WaitCursor;
					System.Windows.Forms.Application.DoEvents();
					IWineWindow wineWindow = (IWineWindow)m_application.GetWindow(WindowType.Wine,rackComponent.Selected.Wine);					
					if(wineWindow!=null) {
						wineWindow.Show();
					}
					System.Windows.Forms.Application.DoEvents();
					Cursor.Current	= Cursors.Default;
				} else {
					#region Create new item
					Wine wine						= (Wine)m_application.ActiveCellar.CreateItem(ObjectType.Wine);
					wine.Notation					= Utility.GetWineNotation(m_application);
					wine.RackItemWorkqueue.Set(WorkqueueItemType.New,rackComponent.Selected);

					Cursor.Current					= Cursors.WaitCursor;
					System.Windows.Forms.Application.DoEvents();

					IWineWindow wineWindow = (IWineWindow)m_application.GetWindow(WindowType.Wine,wine);					
					if(wineWindow!=null) {
						wineWindow.Show();
						wine.Name					= m_application.GetResourceString("RACK_NEW_WINE_NAME");
					}
					System.Windows.Forms.Application.DoEvents();
					Cursor.Current	= Cursors.Default;

					#endregion
				}
			}
		}

		/// <summary>
		/// Shared by the Open, New and property menu handlers. It returns null when no slot is
		/// selected or no window could be obtained, so callers must check before calling
		/// ShowChildDialog. The tab is switched after Show.
		/// </summary>
		private IWineWindow ShowWineWindow(TabPageType type) {
			IWineWindow window		=null;
			if(rackComponent.Selected!=null) {
				m_application.SetCursor(true);
				window	=  (IWineWindow)m_application.GetWindow(WindowType.Wine,rackComponent.Selected.Wine);					
				if(window!=null) {
					window.Show();
					window.TabPage		= type;
				}
				m_application.SetCursor(false);
			}
			return window;
		}
		#endregion

		/// <summary>
		/// Every entry into a slot restarts the countdown at m_interval. The preview appears only
		/// when the tick arrives, which then stops the timer.
		/// </summary>
		private void rackComponent_RackItemMouseEnter(object sender, System.EventArgs e) {
			m_showInfoTimer.Interval	= 1000;
			m_showInfoTimer.Interval	= m_interval;
			m_showInfoTimer.Start();
			m_showInfoTimer.Enabled		= true;
		}

		/// <summary>
		/// Hides the preview and raises RackItemLeave.
		/// </summary>
		private void rackComponent_RackItemMouseLeave(object sender, System.EventArgs e) {
			HideInfo();
		}

		internal void SetControlSize() {
			rackComponent.ClearBitmap(false);
		}

		/// <summary>
		/// Runs when the application's legends are saved, and calls ClearBitmap(false) on the
		/// viewer, as SetControlSize does.
		/// </summary>
		private void Legends_Save(object sender, EventArgs e) {
			rackComponent.ClearBitmap(false);
		}

		#region btnMyLegend_Click
		/// <summary>
		/// The EnsureHasLegends command runs first, and the popup only opens if legends exist
		/// afterwards. It opens to the right of the button, with its bottom edge 40 px below the
		/// button's top. Example: button at screen (500,400), width 110, popup height 200 gives
		/// location (610,240).
		/// </summary>
		private void btnMyLegend_Click(object sender, System.EventArgs e) {
			m_application.Commands["EnsureHasLegends"].Execute();	
			if(m_application.Legends.Legends!=null && m_application.Legends.Legends.Count>0) {
				m_legend						= new WineLegend(m_application,m_application.Legends.Legends);
				Point buttonPoint				= this.PointToScreen(btnMyLegend.Location);
				m_legend.Location				= new Point(buttonPoint.X + btnMyLegend.Width,buttonPoint.Y + 40 - m_legend.Height);
				m_legend.LostFocus				+= new EventHandler(m_legend_LostFocus);
				m_legend.Show();			
			}
		}

		/// <summary>
		/// Unsubscribes before closing so the handler cannot run again on the disposed popup, then
		/// drops the reference.
		/// </summary>
		private void m_legend_LostFocus(object sender, EventArgs e) {
			m_legend.LostFocus		-= new EventHandler(m_legend_LostFocus);
			m_legend.Close();
			m_legend.Dispose();
			m_legend				= null;		
		}
		#endregion

		#region rackComponent_RackItemRightClick
		/// <summary>
		/// The mouse position is converted to viewer coordinates because the menu is shown relative
		/// to rackComponent.
		/// </summary>
		private void rackComponent_RackItemRightClick(object sender, System.EventArgs e) {
			PrepareContext();
			ShowContext(rackComponent.PointToClient(new Point(Control.MousePosition.X,Control.MousePosition.Y)));
		}

		/// <summary>
		/// For a filled slot the header shows the wine name, or a fixed text when the name is blank
		/// after trimming, and every action is enabled. For an empty slot the header shows the slot
		/// legend and all actions except the previews submenu are disabled. Entries past the 13
		/// built-in ones are removed before Context is raised, so additions from the previous
		/// right-click do not pile up.
		/// </summary>
		private void PrepareContext() {
			if(!rackComponent.Selected.IsEmpty) {
				string name						= rackComponent.Selected.Wine.Name;
				if(name.Trim().Length==0) {
					name						= "Vin sans nom";
				}
				m_menuProperty.Text				= name;
				m_menuProperty.Enabled			= true;
				m_new.Enabled					= true;
				m_open.Enabled					= true;
				m_consume.Enabled				= true;
				m_print.Enabled					= true;
				m_export.Enabled				= true;
				m_consumeShowDialog.Enabled		= true;

			} else {
				m_menuProperty.Text				= "Elément : " + rackComponent.Selected.GetLegend();
				m_new.Enabled					= false;
				m_open.Enabled					= false;
				m_menuProperty.Enabled			= false;
				m_consume.Enabled				= false;
				m_consumeShowDialog.Enabled		= false;
				m_print.Enabled					= false;
				m_export.Enabled				= false;
			}

			while(m_context.MenuItems.Count>13) {
				m_context.MenuItems.RemoveAt(13);
			}
			
			if(Context!=null) {
				Context(this,EventArgs.Empty);
			}
		}

		/// <summary>
		/// Exposed so Context handlers can append entries. Anything they add beyond the 13 built-in
		/// items is removed on the next right-click.
		/// </summary>
		public ContextMenu RackContextMenu {
			get {
				return m_context;
			}
		}

		public RackItem Selected {
			get {
				return rackComponent.Selected;
			}
		}

		private void ShowContext(Point p) {
			m_context.Show(rackComponent,p);
		}
		#endregion

		#region rackComponent_RackItemDragDrop
		/// <summary>
		/// A slot-to-slot drop moves or copies the bottle. After a copy the user is asked whether
		/// to log a purchase for the target slot. Dropping a wine records the target slot in the
		/// wine's RackItemWorkqueue as New and opens its window. Any other action only toggles the
		/// cursor.
		/// </summary>
		private void rackComponent_RackItemDragDrop(object sender, RackViewerEventArgs e) {
			this.Cursor				= Cursors.WaitCursor;
			System.Windows.Forms.Application.DoEvents();

			if(!e.IsWineDrop)
			{

				if(e.Action==DragDropType.Move) {
					e.Source.MoveTo(e.Target);
				} else if(e.Action==DragDropType.Copy) {
					e.Source.CopyTo(e.Target);
					ConsumeDialog(false,e.Target,false);
				}

			} else {
				e.Wine.RackItemWorkqueue.Set(WorkqueueItemType.New,e.Target);
				IWineWindow wineWindow = (IWineWindow)m_application.GetWindow(WindowType.Wine,e.Wine);					
				if(wineWindow!=null) {
					wineWindow.Show();
				}
			}

			System.Windows.Forms.Application.DoEvents();
			this.Cursor				= Cursors.Default;
		}
		#endregion

		#region value_Change
		/// <summary>
		/// Fires when the selected rack changes. The combo list is rebuilt, and LoadRacks reselects
		/// the current rack.
		/// </summary>
		private void value_Change(object sender, EventArgs e) {
			LoadRacks();
		}
		#endregion

		#region m_consume_Click, OnConsumeDialogEx
		/// <summary>
		/// Asks whether to log a consumption, then consumes the slot whatever the answer.
		/// </summary>
		private void m_consume_Click(object sender, System.EventArgs e) {
			Cursor				= Cursors.WaitCursor;
			System.Windows.Forms.Application.DoEvents();
			if(!rackComponent.Selected.IsEmpty) {
				ConsumeDialog(true,rackComponent.Selected,false);
				rackComponent.Selected.Consume();
			}

			System.Windows.Forms.Application.DoEvents();
			Cursor				= Cursors.Default;
		}

        /// <summary>
        /// Passes showChildDialog true, so a confirmed consumption is edited in the wine window's
        /// sales dialog. Unlike m_consume_Click, the slot is consumed only if the user confirms,
        /// inside CreateConsumeElement.
        /// </summary>
        private void OnConsumeDialogEx(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            System.Windows.Forms.Application.DoEvents();
            if (!rackComponent.Selected.IsEmpty)
            {
                ConsumeDialog(true, rackComponent.Selected, true);
            }

            System.Windows.Forms.Application.DoEvents();
            Cursor = Cursors.Default;
        }
		#endregion
		#region ConsumeDialog
		/// <summary>
		/// Shared by consume and copy. Only an AlwaysActionType of Yes creates a record: consume
		/// true adds a consumption, false adds a purchase, and showChildDialog is forwarded to
		/// CreateConsumeElement.
		/// </summary>
		private void ConsumeDialog(bool consume,RackItem item,bool showChildDialog) {
			IConfirmDialogWindow window	= (IConfirmDialogWindow)m_application.GetWindow(WindowType.ConfirmDialog);
			window.Name					= "ConsumeDialog";
			window.Text					= m_application.GetResourceString("MSG_CREATE_CONSUME_ITEM_TITLE");
			window.ShowDialog();
			if(window.AlwaysActionType==AlwaysActionType.Yes)
			{
				if(consume)
				{
					CreateConsumeElement(item,showChildDialog);
				}
				else
				{
					CreatePurchaseElement(item);
				}
			}
		}
		#endregion

		#region CreateConsumeElement
		/// <summary>
		/// Returns the first purchase or sale of the wine whose date falls on today's calendar day,
		/// ignoring the time. Example: a record from 09:15 today matches at 18:00, one from
		/// yesterday evening does not. It returns null when there is none, so same-day actions
		/// accumulate in one record.
		/// </summary>
		private PurchaseSales FindSales(Wine wine) {
			PurchaseSales item	= null;
			DateTime now	= DateTime.Now;
			for(int i=0;i<wine.Purchases.Count;i++) {
				PurchaseSales temp	= (PurchaseSales)wine.Purchases[i];
				if(temp.Date.Year==now.Year) {
					if(temp.Date.Month==now.Month) {
						if(temp.Date.Day==now.Day) {
							item		= temp;
							break;
						}
					}
				}
			}
			return item;
		}

		/// <summary>
		/// A new record starts with one consumed bottle. An existing same-day record gets its count
		/// raised by one and the message appended on a new line, so a third bottle today yields 3
		/// and three comment lines. With showWindow, an open window for this wine is reused;
		/// otherwise one is opened and saved after the dialog. Without it, the record is applied
		/// through PurchaseWorkqueue.
		/// </summary>
		private void CreateConsumeElement(RackItem item,bool showWindow) {
			this.Cursor			= Cursors.WaitCursor;
			System.Windows.Forms.Application.DoEvents();
			PurchaseSales sales	= FindSales(item.Wine);

			if(sales==null) {
				sales						= (PurchaseSales)m_application.ActiveCellar.CreateItem(ObjectType.PurchaseSales);
				sales.ConsumeBottles		= 1;
				sales.Comment				= Utility.Format(m_application.GetResourceString("MSG_CREATE_CONSUME_ITEM"),item.Parent.Name,item.GetLegend());
			} else {
				sales.ConsumeBottles++;
				sales.Comment				= sales.Comment + Environment.NewLine + Utility.Format(m_application.GetResourceString("MSG_CREATE_CONSUME_ITEM"),item.Parent.Name,item.GetLegend());
			}
			sales.Date						= DateTime.Now;
			sales.Wine						= item.Wine;
			Wine wine						= item.Wine;

			if(showWindow) {
				IWineWindow window			= null;
                WindowsCollection windows = m_application.Windows.GetWindows(WindowType.Wine);
				for(int i=0;i<windows.Count;i++) {
					// Wine windows are matched by reference to the slot's Wine object.
					if(((IWineWindow)windows[i]).Wine==item.Wine) {
						window			= (IWineWindow)windows[i];
						break;
					}
				}
				item.Consume();
				bool saveChanges			= false;
				if(window==null) {
					window					= (IWineWindow)m_application.GetWindow(WindowType.Wine,wine);
					window.Show();
					saveChanges				= true;
				}

				window.ShowChildDialog(WineChildWindowType.PurchaseSales,sales);
				// Only a window opened here is saved automatically. An already open window is left
				// for the user to save.
				if(saveChanges) {
					window.Save();
				}

			} else {
				item.Wine.PurchaseWorkqueue.Set(WorkqueueItemType.New,sales);
				item.Wine.PurchaseWorkqueue.Apply();
				item.Consume();
			}
			System.Windows.Forms.Application.DoEvents();
			this.Cursor			= Cursors.Default;
		}
		#endregion

		#region CreatePurchaseElement
		/// <summary>
		/// Same same-day lookup as consumption but counts purchased bottles, so one record can hold
		/// both purchases and consumptions of a day. The price is refreshed from the wine's
		/// BuyPrice, and the record is always applied directly without opening a window.
		/// </summary>
		private void CreatePurchaseElement(RackItem item) {
			this.Cursor			= Cursors.WaitCursor;
			System.Windows.Forms.Application.DoEvents();
			PurchaseSales sales	= FindSales(item.Wine);

			if(sales==null) {
				sales						= (PurchaseSales)m_application.ActiveCellar.CreateItem(ObjectType.PurchaseSales);
				sales.PurchaseBottles		= 1;
				sales.Comment				= Utility.Format(m_application.GetResourceString("MSG_CREATE_SALES_ITEM"),item.Parent.Name,item.GetLegend());
			} else {
				sales.PurchaseBottles++;
				sales.Comment				= sales.Comment + Environment.NewLine + Utility.Format(m_application.GetResourceString("MSG_CREATE_SALES_ITEM"),item.Parent.Name,item.GetLegend());
			}
			 
			sales.Date						= DateTime.Now;
			sales.Price						= item.Wine.BuyPrice;
			item.Wine.PurchaseWorkqueue.Set(WorkqueueItemType.New,sales);
			item.Wine.PurchaseWorkqueue.Apply();
			
			System.Windows.Forms.Application.DoEvents();
			this.Cursor			= Cursors.Default;
		}
		#endregion

		#region m_mOpen_Click
		/// <summary>
		/// Each Open submenu entry opens the selected wine's window on its matching tab. The
		/// property header uses the Default tab.
		/// </summary>
		private void m_mOpenGeneral_Click(object sender, System.EventArgs e) {
			ShowWineWindow(TabPageType.General);
		}

		private void m_mOpenImage_Click(object sender, System.EventArgs e) {
			ShowWineWindow(TabPageType.Picture);
		}

		private void m_mOpenNote_Click(object sender, System.EventArgs e) {
			ShowWineWindow(TabPageType.Notes);
		}

		private void m_mOpenRack_Click(object sender, System.EventArgs e) {
			ShowWineWindow(TabPageType.Rack);
		}

		private void m_mOpenSales_Click(object sender, System.EventArgs e) {
			ShowWineWindow(TabPageType.Sales);
		}

		private void m_menuProperty_Click(object sender, System.EventArgs e) {
			ShowWineWindow(TabPageType.Default);
		}
		#endregion

		/// <summary>
		/// Reachable only while lblAdminRack is visible, which LoadRacks allows only when the
		/// cellar has no racks.
		/// </summary>
		private void lblAdminRack_Click(object sender, System.EventArgs e) {
			m_application.Macros.RackBuilder.Execute();
		}

		#region m_oRack_Click
		/// <summary>
		/// The New submenu handlers open the wine window on a related tab, then the matching
		/// creation dialog. The sniffer entry uses the Default tab.
		/// </summary>
		private void m_oRack_Click(object sender, System.EventArgs e) {
			IWineWindow window			= ShowWineWindow(TabPageType.Rack);
			if(window!=null) {
				window.ShowChildDialog(WineChildWindowType.RackItems);
			}
		}
		#endregion

		#region m_oNote_Click
		private void m_oNote_Click(object sender, System.EventArgs e) {
			IWineWindow window			= ShowWineWindow(TabPageType.Notes);
			if(window!=null) {
				window.ShowChildDialog(WineChildWindowType.Notes);
			}
		}
		#endregion

		#region m_oSales_Click
		private void m_oSales_Click(object sender, System.EventArgs e) {
			IWineWindow window			= ShowWineWindow(TabPageType.Sales);
			if(window!=null) {
				window.ShowChildDialog(WineChildWindowType.PurchaseSales);
			}
		}
		#endregion

		#region m_oSniffer_Click
		private void m_oSniffer_Click(object sender, System.EventArgs e) {
			IWineWindow window			= ShowWineWindow(TabPageType.Default);
			if(window!=null) {
				window.ShowChildDialog(WineChildWindowType.Sniffer);
			}
		}
		#endregion

		#region m_print_Click, ProcessShellWindow, ExecuteShellWindow
		/// <summary>
		/// Renders the built-in Wine report for the selected wine into a uniquely named file under
		/// the application's Cache folder. A failure in report.Create is logged and reported, and
		/// only a successful render offers to open the file. The cursor and animation are reset
		/// whether or not a report was found.
		/// </summary>
		private void m_print_Click(object sender, System.EventArgs e) {
			m_application.Animate(AnimationType.Work,true);

			m_application.SetCursor(true);
			IReport report								= m_application.ReportEngine.GetSystemReport(PredefinedReport.Wine);
			if(report!=null) {
				Wine wine				= rackComponent.Selected.Wine;
				ArrayList list			= new ArrayList();
				list.Add(wine);

				string destFileName	= Utility.GetUniqueFileName(m_application.Path + "Cache\\",wine.Name,null);
				bool passed			= false;
				try {
					report.Create(list,destFileName);
					passed			= true;
				} catch(Exception ex) {
					EventLog.Write(ex);
					m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"),
						m_application.GetResourceString("MSG_REPORT_ERROR"),
						MessageBoxIcon.Error,
						MessageBoxButtons.OK);
				}

				if(passed) {
					ProcessShellWindow(destFileName); 
				}

				list	= null;
			}
			
			m_application.SetCursor(false);

			m_application.StopAnimate();
		}

		/// <summary>
		/// Asks through a confirmation window named "ShellWindow". Only a Yes answer hands the file
		/// to the shell window.
		/// </summary>
		private void ProcessShellWindow(string fileName) {
			IConfirmDialogWindow window	= (IConfirmDialogWindow)m_application.GetWindow(WindowType.ConfirmDialog);
			window.Name								= "ShellWindow";
			window.Text								= m_application.GetResourceString("MSG_SHELL_REPORT");
			window.ShowDialog();
			if(window.AlwaysActionType==AlwaysActionType.Yes) {
				ExecuteShellWindow(fileName);
			}
		}

		private void ExecuteShellWindow(string destFileName) {
			IShellWindow window		= (IShellWindow)m_application.GetWindow(WindowType.Shell,null);
			if(window!=null) {
				window.Start(destFileName);
			}
		}
		#endregion

		#region m_export_Click
		/// <summary>
		/// Saves the selected wine alone as a vinoXml file through the slot's cellar, proposing the
		/// wine name as the file name. Success and failure each show a message, and errors are also
		/// logged. The using block disposes the dialog on every path.
		/// </summary>
		private void m_export_Click(object sender, System.EventArgs e) {
			using(SaveFileDialog dialog=new SaveFileDialog()) {
				dialog.Filter="Fichiers vinoXml (*.vinoXml)|*.vinoXml";
				dialog.FileName	= rackComponent.Selected.Wine.Name + ".vinoXml";
				if(dialog.ShowDialog()==DialogResult.OK) {
					try {
						rackComponent.Selected.Cellar.SaveAs(dialog.FileName,rackComponent.Selected.Wine,MibeTo.Framework.FileType.vinoXML);
                        m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"),
							m_application.GetResourceString("WINE_EXPORT_MSG"),
							MessageBoxIcon.Information,
							MessageBoxButtons.OK);
					}
					catch(Exception ex) {
						EventLog.Write(ex);
						m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"),
							m_application.GetResourceString("MSG_EXPORT_ERROR"),
							MessageBoxIcon.Error,
							MessageBoxButtons.OK);
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Stopping makes the hover timer one-shot. RackItemEnter is raised before ShowInfo, so
		/// anything a handler changes, such as a preview set through SetWinePreview, is already in
		/// effect when the window size and popup position are computed.
		/// </summary>
		private void m_showInfoTimer_Tick(object sender, System.EventArgs e) {
			m_showInfoTimer.Stop();
			FireRackItemEnter();
			ShowInfo();
		}

		/// <summary>
		/// Places the preview 8 px right of and below the pointer, flips it to the other side when
		/// it would overflow panel2, then clamps at 0. Example: panel 322 wide, container 150 wide,
		/// pointer at x 200 gives 208, and since 358 &gt; 322 it becomes 50. Empty slots show
		/// nothing.
		/// </summary>
		private void ShowInfo() {			
			EnsurePreviewSize();

			if(rackComponent.SelectedRackItem!=null && !rackComponent.SelectedRackItem.IsEmpty) {
				Point p			= panel2.PointToClient(new Point(Control.MousePosition.X,Control.MousePosition.Y));
				p.X				+=8;
				p.Y				+=8;

				if(p.X + m_previewContainer.Width>panel2.Width) {
					p.X			-= m_previewContainer.Width + 8;
				}

				if(p.Y + m_previewContainer.Height>panel2.Height) {
					p.Y			-= m_previewContainer.Height + 8;
				}

				if(p.Y<0) {
					p.Y			= 0;
				}
				if(p.X<0) {
					p.X			= 0;
				}

				m_previewContainer.Location	= p;
				// The item is reassigned only when the hovered slot changed, so hovering the same
				// slot again does not reload the preview.
				if(rackComponent.SelectedRackItem!=m_selected) {
					m_previewContainer.Item		= rackComponent.SelectedRackItem;
				}
				if(!m_previewContainer.Visible) {
					m_previewContainer.Visible	= true;
				}
				m_selected	= rackComponent.SelectedRackItem;
			}
		}

		/// <summary>
		/// m_selected is cleared only when the preview was visible, so the next hover on the same
		/// slot reassigns the item. RackItemLeave is raised in every case.
		/// </summary>
		private void HideInfo() {
			if(m_previewContainer.Visible) {
				m_previewContainer.Visible	= false;
				m_selected					= null;
			}

			FireRackItemLeave();
		}

		public event EventHandler RackItemEnter;
		private void FireRackItemEnter() {
			if(RackItemEnter!=null) {
				RackItemEnter(this,EventArgs.Empty);
			}
		}

		public event EventHandler RackItemLeave;
		private void FireRackItemLeave() {
			if(RackItemLeave!=null) {
				RackItemLeave(this,EventArgs.Empty);
			}
		}

		/// <summary>
		/// The slot under the mouse, already known when RackItemEnter is raised.
		/// </summary>
		public RackItem SelectedRackItem {
			get {
				return rackComponent.SelectedRackItem;
			}
		}

		/// <summary>
		/// Slot last shown in the preview, which can differ from SelectedRackItem while the hover
		/// delay is still running. It is null after the preview is hidden.
		/// </summary>
		public RackItem SelectedRackItem2 {
			get {
				return m_selected;
			}
		}

		/// <summary>
		/// Subscribed in the constructor to the ColorPreference singleton and removed in OnClosing.
		/// It keeps the legend swatches in step with the user's colour settings.
		/// </summary>
		private void OnColorPrefChanged(object sender, EventArgs e) {
			BindLegendColors();
		}

    }
}
