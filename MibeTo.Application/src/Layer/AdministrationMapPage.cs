/*
 * Edits the maps of racks stored in the application's active cellar. A combo box lists the stored
 * maps after a "new map" placeholder entry, a list box shows the cellar's racks sorted by
 * RackComparer, and a MapBuilderControl docked in panel2 displays the chosen map. Choosing an
 * entry runs OnSelectMap and then SetWorkingMap, which passes the map to the builder and to
 * CurrentMap. CurrentMap saves the outgoing map and ends its update before the next one begins.
 * Racks are added from the list at an offset. A context menu, shared with the builder, reorders or
 * removes them, and closing the form saves the last map.
 */
using MibeTo.Controls.Helper;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MibeTo.Framework.Core;
using MibeTo.Application.Component;

namespace MibeTo.Application.Layer
{
	public class AdministrationMapPage : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// The source of resource strings, message boxes and the active cellar, whose collections
		/// fill both lists.
		/// </summary>
		IApplication m_application;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label lblChoose;
		private System.Windows.Forms.Label label2;
		internal System.Windows.Forms.Panel panCommandBars;
		private System.Windows.Forms.ListBox availableRacks;
		private MibeTo.Controls.OCButton addRackButton;
		private System.Windows.Forms.Label label1;
		private MibeTo.Controls.OCButton closeButton;
		private MibeTo.Controls.OCComboBox mapsList;
		/// <summary>
		/// Built in CreateControls rather than in InitializeComponent, and shown inside panel2.
		/// </summary>
		private MapBuilderControl mapBuilder = null;
		private MibeTo.Controls.OCButton createButton;
		private MibeTo.Controls.OCButton refreshButton;
		private System.Windows.Forms.Label titleLabel;
		private MibeTo.Controls.OCTextBox mapName;
		private System.ComponentModel.Container components = null;
		private MibeTo.Controls.OCButton deleteButton;

		/// <summary>
		/// Created when the field is initialised, so CreateControls can pass this instance to the
		/// builder before BuildContextMenu gives it its items.
		/// </summary>
		private ContextMenu context = new ContextMenu();
		private MenuItem sendToBackMenu;
		private MenuItem bringToFrontMenu;
		private MenuItem removeRackMenu;

		/// <summary>
		/// Written only through the CurrentMap setter, so each BeginUpdate is matched by a Save and
		/// EndUpdate.
		/// </summary>
		private Map currentMap = null;
		
		internal AdministrationMapPage(IApplication application)
		{
			// The controls must exist, and m_application must be set, before CreateControls runs,
			// because LoadMaps and LoadRacks read the active cellar. A map is therefore already
			// selected before the captions below are translated.
			InitializeComponent();
			m_application = application;			
			CreateControls();	
			ApplicationHelper.SetIcon(this);
			/*	Translate	*/
			Text = m_application.GetResourceString("MAP_BUILDER_CAPTION");
			addRackButton.Text = m_application.GetResourceString("WIN_ASM_ADD");
			addRackButton.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.close.gif");
			closeButton.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.close.gif");
			deleteButton.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.delete.gif"); 
			closeButton.Text = m_application.GetResourceString("BTN_CLOSE");
			createButton.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.new.gif");
			createButton.Text = m_application.GetResourceString("ADM_RACK_CREATE");
			titleLabel.Text = m_application.GetResourceString("MAP_BUILDER_HELP");						
			refreshButton.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.maprefresh.gif");
			label1.Text = m_application.GetResourceString("MAP_BUILDER_RACKS");
			label2.Text = m_application.GetResourceString("MAP_BUILDER_LIST");										
		}

		/// <summary>
		/// The "-" entry adds a separator. The Popup handler decides on each opening which items
		/// are enabled.
		/// </summary>
		private void BuildContextMenu()
		{
			sendToBackMenu = new MenuItem(m_application.GetResourceString("MAP_BUILDER_SENDTOBACK"));
			bringToFrontMenu = new MenuItem(m_application.GetResourceString("MAP_BUILDER_BRINGTOFRONT"));
			removeRackMenu = new MenuItem(m_application.GetResourceString("MAP_BUILER_REMOVE_RACK"));
			context.MenuItems.Add(bringToFrontMenu);
			context.MenuItems.Add(sendToBackMenu);
			context.MenuItems.Add("-");
			context.MenuItems.Add(removeRackMenu);
			context.Popup += new System.EventHandler(OnPrepareMenuItems);
			sendToBackMenu.Click += new System.EventHandler(OnSendToBackClick);
			removeRackMenu.Click += new System.EventHandler(OnRemoveRackMenuClick);
			bringToFrontMenu.Click += new System.EventHandler(OnBringToFrontClick);
		}

		/// <summary>
		/// Switching maps always saves the previous map and ends its update before the new map
		/// begins one. Setting null therefore saves the last map without starting another.
		/// </summary>
		private Map CurrentMap
		{
			get
			{
				return currentMap;
			}
			set
			{
				if (currentMap != null)
				{
					currentMap.Save();
					currentMap.EndUpdate();
				}
				currentMap = value;
				if (currentMap != null)
					currentMap.BeginUpdate();
			}
		}

		/// <summary>
		/// The map must be saved through CurrentMap before the builder is cleared; the form's own
		/// base handling runs last.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			CurrentMap = null;
			mapBuilder.Clear();
			base.OnClosing (e);
		}

		/// <summary>
		/// The builder must exist before LoadMaps, because selecting a map there sets the builder's
		/// map. The menu given to the builder gets its items afterwards, on the same instance.
		/// </summary>
		private void CreateControls()
		{
			mapBuilder = new MapBuilderControl();
			mapBuilder.App = m_application; 
			mapBuilder.Dock = System.Windows.Forms.DockStyle.Fill;
			mapBuilder.SetContextMenu(context);
			panel2.Controls.Add(mapBuilder);
			LoadMaps(true);
			LoadRacks();
			BuildContextMenu();
		}

		
		/// <summary>
		/// When no map is selected yet, this falls back to the placeholder entry.
		/// </summary>
		private void LoadRacks()
		{
			// In CreateControls, LoadMaps(true) has already made a selection, so autoselect is
			// false there. On a refresh, the selected map is kept.
			bool autoselect = mapsList.SelectedIndex == -1;
			availableRacks.BeginUpdate(); 
			availableRacks.Items.Clear();
			ObjectCollection list = (m_application.ActiveCellar.GetCollection(MibeTo.Framework.Core.ObjectType.Rack));
			list.Sort(new RackComparer());
			for (int Cnt=0; Cnt<list.Count;Cnt++)
				availableRacks.Items.Add(list[Cnt]);
			// Each rack is listed by its Name property.
			availableRacks.DisplayMember = "Name";
			availableRacks.ValueMember = "SystemUID";
			availableRacks.EndUpdate();
			if (autoselect)
				mapsList.SelectedIndex = 0;
		}

		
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
		


		#region Windows Form Designer generated code


		/// <summary>
		/// Designer layout and event wiring. The placeholder captions set here are replaced in the
		/// constructor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.refreshButton = new MibeTo.Controls.OCButton();
			this.createButton = new MibeTo.Controls.OCButton();
			this.mapsList = new MibeTo.Controls.OCComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.mapName = new MibeTo.Controls.OCTextBox();
			this.addRackButton = new MibeTo.Controls.OCButton();
			this.availableRacks = new System.Windows.Forms.ListBox();
			this.label2 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.lblChoose = new System.Windows.Forms.Label();
			this.panCommandBars = new System.Windows.Forms.Panel();
			this.closeButton = new MibeTo.Controls.OCButton();
			this.titleLabel = new System.Windows.Forms.Label();
			this.deleteButton = new MibeTo.Controls.OCButton();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.deleteButton);
			this.panel1.Controls.Add(this.refreshButton);
			this.panel1.Controls.Add(this.createButton);
			this.panel1.Controls.Add(this.mapsList);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.mapName);
			this.panel1.Controls.Add(this.addRackButton);
			this.panel1.Controls.Add(this.availableRacks);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Location = new System.Drawing.Point(8, 72);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(664, 352);
			this.panel1.TabIndex = 3;
			// 
			// refreshButton
			// 
			this.refreshButton.BackColor = System.Drawing.Color.Transparent;
			this.refreshButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.refreshButton.DialogResult = System.Windows.Forms.DialogResult.None;
			this.refreshButton.Image = null;
			this.refreshButton.Location = new System.Drawing.Point(208, 96);
			this.refreshButton.Name = "refreshButton";
			this.refreshButton.Size = new System.Drawing.Size(24, 24);
			this.refreshButton.TabIndex = 18;
			this.refreshButton.Click += new System.EventHandler(this.OnRefreshRackClick);
			// 
			// createButton
			// 
			this.createButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.createButton.BackColor = System.Drawing.Color.Transparent;
			this.createButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.createButton.DialogResult = System.Windows.Forms.DialogResult.None;
			this.createButton.Image = null;
			this.createButton.Location = new System.Drawing.Point(16, 320);
			this.createButton.Name = "createButton";
			this.createButton.Size = new System.Drawing.Size(96, 24);
			this.createButton.TabIndex = 17;
			this.createButton.Text = "$créer";
			this.createButton.Click += new System.EventHandler(this.OnCreateMapClick);
			// 
			// mapsList
			// 
			this.mapsList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.mapsList.Location = new System.Drawing.Point(8, 32);
			this.mapsList.Name = "mapsList";
			this.mapsList.Size = new System.Drawing.Size(192, 21);
			this.mapsList.TabIndex = 2;
			this.mapsList.SelectedIndexChanged += new System.EventHandler(this.OnSelectMap);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 96);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(176, 24);
			this.label1.TabIndex = 16;
			this.label1.Text = "#available racks";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// mapName
			// 
			this.mapName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.mapName.DetectUrl = false;
			this.mapName.Location = new System.Drawing.Point(8, 64);
			this.mapName.MaxLength = 60;
			this.mapName.Name = "mapName";
			this.mapName.Size = new System.Drawing.Size(224, 21);
			this.mapName.TabIndex = 4;
			this.mapName.Text = "";
			this.mapName.TextChanged += new System.EventHandler(this.OnSetName);
			// 
			// addRackButton
			// 
			this.addRackButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.addRackButton.BackColor = System.Drawing.Color.Transparent;
			this.addRackButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.addRackButton.DialogResult = System.Windows.Forms.DialogResult.None;
			this.addRackButton.Image = null;
			this.addRackButton.Location = new System.Drawing.Point(128, 320);
			this.addRackButton.Name = "addRackButton";
			this.addRackButton.Size = new System.Drawing.Size(96, 24);
			this.addRackButton.TabIndex = 14;
			this.addRackButton.Text = "$ajouter";
			this.addRackButton.Click += new System.EventHandler(this.OnAddRackClick);
			// 
			// availableRacks
			// 
			this.availableRacks.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left));
			this.availableRacks.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.availableRacks.Location = new System.Drawing.Point(8, 128);
			this.availableRacks.Name = "availableRacks";
			this.availableRacks.Size = new System.Drawing.Size(224, 171);
			this.availableRacks.TabIndex = 6;
			this.availableRacks.DoubleClick += new System.EventHandler(this.OnAddRackClick);
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(8, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(216, 16);
			this.label2.TabIndex = 12;
			this.label2.Text = "#mapname";
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel2.Location = new System.Drawing.Point(240, 8);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(416, 336);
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
			this.panCommandBars.Size = new System.Drawing.Size(680, 26);
			this.panCommandBars.TabIndex = 4;
			// 
			// closeButton
			// 
			this.closeButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.closeButton.BackColor = System.Drawing.Color.Transparent;
			this.closeButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.None;
			this.closeButton.Image = null;
			this.closeButton.Location = new System.Drawing.Point(568, 435);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(96, 24);
			this.closeButton.TabIndex = 15;
			this.closeButton.Text = "$close";
			this.closeButton.Click += new System.EventHandler(this.OnCloseClick);
			// 
			// titleLabel
			// 
			this.titleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.titleLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.titleLabel.Location = new System.Drawing.Point(8, 30);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(664, 42);
			this.titleLabel.TabIndex = 16;
			this.titleLabel.Text = "#mapname";
			// 
			// deleteButton
			// 
			this.deleteButton.BackColor = System.Drawing.Color.Transparent;
			this.deleteButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.deleteButton.DialogResult = System.Windows.Forms.DialogResult.None;
			this.deleteButton.Image = null;
			this.deleteButton.Location = new System.Drawing.Point(208, 32);
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Size = new System.Drawing.Size(24, 24);
			this.deleteButton.TabIndex = 19;
			this.deleteButton.Click += new System.EventHandler(this.OnDeleteClick);
			// 
			// AdministrationMapPage
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(680, 461);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.panCommandBars);
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.MaximizeBox = false;
			this.MinimumSize = new System.Drawing.Size(688, 480);
			this.Name = "AdministrationMapPage";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "$mapeditor";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void btnClose_Click(object sender, System.EventArgs e)
		{		
			Close();
		}

		/// <summary>
		/// Index 0 of the list is the "new map" placeholder, so only indexes above 0 count as real
		/// maps. If no map matches, the placeholder is selected as a fallback.
		/// </summary>
		public Map Map
		{
			get
			{
				// A SelectedIndex of -1 (nothing selected) also returns null.
				if (mapsList.SelectedIndex>0)
					return (Map)mapsList.Items[mapsList.SelectedIndex];
				return null;
			}
			set
			{
				// Matching is by SystemUID, not by reference, so a map object created separately
				// still finds its list entry. The loop starts at 1 to skip the placeholder.
				if (value!=null)
				for (int Cnt=1;Cnt<mapsList.Items.Count;Cnt++)
				{
					if (((Map)mapsList.Items[Cnt]).SystemUID == value.SystemUID)
					{
						// Changing the selection raises SelectedIndexChanged, which runs
						// OnSelectMap and then SetWorkingMap.
						mapsList.SelectedIndex = Cnt;
						break;
					}
				}
				// If no match is found but an entry is already selected, that selection is left
				// unchanged.
				if (mapsList.SelectedIndex==-1 && mapsList.Items.Count > 0)
					mapsList.SelectedIndex = 0;
			}			
		}

		private void SetWorkingMap(Map map)
		{		
			// Creating is only possible while the placeholder is selected; the name box then holds
			// the name for the new map.
			createButton.Enabled = map == null;
			addRackButton.Enabled = map != null;
			deleteButton.Enabled = map != null;
			availableRacks.Enabled = map != null;
			// This assignment raises OnSetName. For a real map, it writes the trimmed text back
			// into that map's Name. For null, the empty text is ignored, because Map returns null.
			mapName.Text = map != null ? map.Name : string.Empty;
			mapBuilder.Map = map;
			// The builder receives the map before CurrentMap switches, so the previous map is
			// saved after the builder has already moved on.
			CurrentMap = map;
		}

		/// <summary>
		/// The placeholder is inserted at index 0 after the stored maps are added. With autoSelect,
		/// the first stored map is chosen, or the placeholder when there are none.
		/// </summary>
		private void LoadMaps(bool autoSelect)
		{
			mapsList.BeginUpdate();
			mapsList.Items.Clear();
			ObjectCollection maps = (m_application.ActiveCellar.GetCollection(MibeTo.Framework.Core.ObjectType.Map));
			for (int Cnt=0; Cnt<maps.Count;Cnt++)
				mapsList.Items.Add(maps[Cnt]);
			mapsList.DisplayMember = "Name";
			mapsList.ValueMember = "SystemUID";
			// Inserting at 0 shifts the stored maps up by one. With two stored maps A and B, the
			// items become placeholder, A, B, and autoSelect picks A at index 1.
			mapsList.Items.Insert(0,new EmptyMap(m_application.GetResourceString("MAP_BUILDER_NEW")));
			mapsList.EndUpdate();
			if (autoSelect)
			{
				if (mapsList.Items.Count > 1)
					mapsList.SelectedIndex = 1;
				else
					mapsList.SelectedIndex = 0;
			}
		}			

		private void OnSelectMap(object sender, System.EventArgs e)
		{
			// The placeholder, or no selection at all, gives SetWorkingMap a null map.
			SetWorkingMap(mapsList.SelectedIndex>0 ? (Map)mapsList.SelectedItem : null);
		}

		private void OnCreateMapClick(object sender, System.EventArgs e)
		{
			// An empty or whitespace-only name is refused with a warning, and no map is created.
			if (mapName.Text.Trim()==string.Empty)
			{
				m_application.ShowMessage("MibeTo",m_application.GetResourceString("LST_ERROR_VALUE"), MessageBoxIcon.Warning, MessageBoxButtons.OK);
				return;
			}
			// Create is only enabled while the placeholder is selected, so CurrentMap is null when
			// a map is created here.
			Map map = (Map)m_application.ActiveCellar.CreateItem(MibeTo.Framework.Core.ObjectType.Map);
			map.Name = mapName.Text.Trim();
			map.Save();
			// The list is rebuilt without auto-selection, and the new map is then selected by
			// SystemUID through Map. The explicit SetWorkingMap call after that saves the same map
			// again and restarts its update.
			LoadMaps(false);
			Map = map;
			SetWorkingMap(map);
		}

		private void OnRefreshRackClick(object sender, System.EventArgs e)
		{
			LoadRacks();
		}

		/// <summary>
		/// Runs for the button and for a double-click in the rack list. It does nothing unless both
		/// a real map and a rack are selected.
		/// </summary>
		private void OnAddRackClick(object sender, System.EventArgs e)
		{
			Map map = Map;
			if (map==null)
				return;
			if (availableRacks.SelectedIndex==-1)
				return;
			if (!map.CanAdd())
			{
				m_application.ShowMessage("MibeTo",m_application.GetResourceString("MAP_BUILER_LIMITS"), MessageBoxIcon.Warning, MessageBoxButtons.OK);
				return;
			}			
			Rack rack =(Rack) availableRacks.SelectedItem;
			MapRackInfo info = new MapRackInfo(map);
			info.Rack = rack;
			// Each added rack starts at 300 by 300.
			info.Height = 300;
			info.Width = 300;
			int count = map.Count;
			// Each new rack is offset 10 units per rack already on the map, so a third rack (count
			// 2) lands at (20, 20). Convert.ToUInt16 throws OverflowException once 10*count
			// exceeds 65535.
			info.X = Convert.ToUInt16(10*count);
			info.Y = Convert.ToUInt16(10*count);
			map.Add(info);
			// The builder is refreshed after map.Add, so ActivateLast acts on a view that includes
			// the new entry.
			mapBuilder.Refresh();
			mapBuilder.ActivateLast();
		}

		/// <summary>
		/// When the form is shown with ShowDialog, setting DialogResult closes it, which runs
		/// OnClosing and saves the current map.
		/// </summary>
		private void OnCloseClick(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// After a deletion, LoadMaps(true) reselects the first remaining map, or the placeholder.
		/// </summary>
		private void OnDeleteClick(object sender, System.EventArgs e)
		{
			// The placeholder yields null here, so it can never be deleted.
			Map map = Map;
			if (map==null)
				return;
			if (m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"),m_application.GetResourceString("ADM_RACK_CONFIRM_DELETE"), MessageBoxIcon.Question, MessageBoxButtons.YesNo)==DialogResult.Yes)
			{
				// The map is deleted while it is still CurrentMap. LoadMaps(true) then changes the
				// selection, and that change passes through the CurrentMap setter.
				map.Delete();
				LoadMaps(true);
			}
		}

		/// <summary>
		/// This renames the selected map on every text change. A blank or whitespace-only name is
		/// not applied, and the box keeps focus. With the placeholder selected, nothing is renamed.
		/// </summary>
		private void OnSetName(object sender, System.EventArgs e)
		{
			Map map = Map;
			if (map==null)
				return;
			if (mapName.Text.Trim()==string.Empty)
			{
				mapName.SelectAll();
				mapName.Focus();
				return;
			}
			map.Name = mapName.Text.Trim();
		}

		/// <summary>
		/// The items are enabled only when the menu opens over a SimpleRackViewer. The click
		/// handlers cast SourceControl on that basis.
		/// </summary>
		private void OnPrepareMenuItems(object sender, System.EventArgs e)
		{
			// SourceControl is the control the menu was opened over. This can be the builder's own
			// background rather than a rack viewer.
			if (context.SourceControl is SimpleRackViewer)
			{
				bringToFrontMenu.Enabled = true;
				sendToBackMenu.Enabled = true;
				removeRackMenu.Enabled = true;
			}
			else
			{
				bringToFrontMenu.Enabled = false;
				sendToBackMenu.Enabled = false;
				removeRackMenu.Enabled = false;
			}
		}

		private void OnSendToBackClick(object sender, System.EventArgs e)
		{
			MapRackInfo info = ((SimpleRackViewer)context.SourceControl).MapRackInfo;
			info.SendToBack();
		}

		private void OnRemoveRackMenuClick(object sender, System.EventArgs e)  
		{
			// CurrentMap is the same map that the builder shows, because SetWorkingMap sets both.
			MapRackInfo info =  ((SimpleRackViewer)context.SourceControl).MapRackInfo;
			// The rack is removed from the map data and from the builder view alike.
			CurrentMap.Remove(info);
			mapBuilder.Remove(info);
			mapBuilder.Refresh();
		}

		private void OnBringToFrontClick(object sender, System.EventArgs e)
		{
			// The builder is refreshed after the change, so the new stacking order is drawn.
			MapRackInfo info = ((SimpleRackViewer)context.SourceControl).MapRackInfo;
			info.BringToFront();
			mapBuilder.Refresh();
		
		}

	}
}
