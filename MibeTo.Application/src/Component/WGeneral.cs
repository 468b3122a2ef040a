/*
 * Edits the general fields of one wine record. BindDataToUI fills text boxes and combos from the
 * record, and each field writes back to the record when focus leaves it. The record's
 * PropertyChanged handler pushes changes the other way: a text box is rewritten only when its
 * value differs from the record, and a combo is rebuilt around the new value. Spies registered
 * with the active cellar reload a combo's list when they raise Change. Text that matches no combo
 * entry asks the user whether to create that item. Small image buttons added in code open list
 * windows or carry tooltips, three events let the host react to clicks, and Clear must run before
 * the control is dropped.
 */
using System;
using Frn=MibeTo.Framework;
using MibeTo.Framework.Core;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MibeTo.Framework.Interface;
using MibeTo.Controls;
using MibeTo.Controls.Helper;

namespace MibeTo.Application.Component
{
	/// <summary>
	/// Holds one Wine and one IApplication for its whole life; every control added in code and
	/// every handler attached here refers to these two.
	/// </summary>
	public class WGeneral : UserControl
	{
		private Label label1;
		private MibeTo.Controls.OCTextBox txtRef;
		private Label label2;
		private Label label3;
		private Label label4;
		private Label label5;
		private MibeTo.Controls.OCAutoCompleteComboBox cmbOwner;
		private Label label6;
		private MibeTo.Controls.OCAutoCompleteComboBox cmbCountry;
		private MibeTo.Controls.OCAutoCompleteComboBox cmbArea;
		private Label label7;
		private Label label8;
		private Label label9;
		private Label label10;
		private Label label11;
		private Label label12;
		private Label label13;
		private Label label14;
		private Label label15;
		private Label label16;
		private Label label17;
		private Label label18;
		private Label label19;
		private Label label21;
		/// <summary>
		/// Made multiline in CreateResources; its Leave handler writes the comment text to the
		/// record.
		/// </summary>
		private MibeTo.Controls.OCCommentEx txtComment;
		private MibeTo.Controls.OCAutoCompleteComboBox cmbCepage;
		private MibeTo.Controls.OCAutoCompleteComboBox cmbAppellation;
		private MibeTo.Controls.OCAutoCompleteComboBox cmbCategory;
		private MibeTo.Controls.OCComboBox cmbColour;
		private MibeTo.Controls.OCAutoCompleteComboBox cmbClassement;
		private MibeTo.Controls.OCAutoCompleteComboBox cmbBottleType;
		/// <summary>
		/// Drinking window and peak window years, each stored on the record as a ushort, with 0
		/// meaning not set.
		/// </summary>
		private MibeTo.Controls.OCTextBox txtMinDate;
		private MibeTo.Controls.OCTextBox txtMaxDate;
		private MibeTo.Controls.OCTextBox txtBestMax;
		private MibeTo.Controls.OCTextBox txtBestMin;
		/// <summary>
		/// Buy price and estimated price, stored on the record as floats.
		/// </summary>
		private MibeTo.Controls.OCTextBox txtPrice;
		private MibeTo.Controls.OCTextBox txtCurrentPrice;
		/// <summary>
		/// Only its Location is read by the code, to place visualNoteControl.
		/// </summary>
		private MibeTo.Controls.StarsControl wineNote;
		private MibeTo.Controls.OCTextBox txtYear;
		private MibeTo.Controls.OCTextBox txtName;
		private Label label22;
		/// <summary>
		/// Minimum serving temperature, stored as a byte; ocMaxTemperature holds the maximum.
		/// </summary>
		private MibeTo.Controls.OCTextBox txtTemp;
		private Label label20;
		private MibeTo.Controls.OCTextBox txtDegree;
		private System.Windows.Forms.Label lGroupGeneral;
		private System.Windows.Forms.Label lGroupClassification;
		private System.Windows.Forms.Label lGroupYearDish;
		private System.Windows.Forms.Label lblCuvee;
		private MibeTo.Controls.OCTextBox txtCuvee;
		/// <summary>
		/// Clicking it raises RequestPrice; its image and tooltip are set in CreateResources.
		/// </summary>
		private System.Windows.Forms.PictureBox requestPrice;
		private Label label23;
		private MibeTo.Controls.OCTextBox	ocMaxTemperature;
		/// <summary>
		/// Its image is set in the constructor and its tooltip in SetToolTips; a click raises
		/// RequestFinder.
		/// </summary>
		private System.Windows.Forms.PictureBox picSniffer;
		#region Code généré par le Concepteur Windows Form
		
		/// <summary>
		/// Supplies settings, resource strings, windows and the active cellar; it must be set
		/// before RegisterSpy and every later setup step.
		/// </summary>
		private	IApplication			m_application			=	null;
		/// <summary>
		/// The record under edit; Leave and change handlers write into it, and its PropertyChanged
		/// event drives updates back to the controls.
		/// </summary>
		private	Wine					m_wine					=	null;
		/// <summary>
		/// Fills the colour combo from the colour enum and maps the selection back to a colour.
		/// </summary>
		private	ComboBoxEnumHelper		m_helper				=	new	ComboBoxEnumHelper	();
		/// <summary>
		/// One spy per combo-backed object type. RegisterSpy hands each spy to the active cellar
		/// and hooks its Change event to reload the matching combo. UnRegisterSpy hands the spies
		/// back.
		/// </summary>
		private	DefaultSpy				m_countrySpy			=	new	DefaultSpy		(ObjectType.Country				);
		private	DefaultSpy				m_areaSpy				=	new	DefaultSpy		(ObjectType.Area				);
		private	DefaultSpy				m_cepageSpy				=	new	DefaultSpy		(ObjectType.Cepage				);
		private	DefaultSpy				m_appellationSpy		=	new	DefaultSpy		(ObjectType.Appellation			);
		private	DefaultSpy				m_categorySpy			=	new	DefaultSpy		(ObjectType.Category			);
		private	DefaultSpy				m_classificationSpy		=	new	DefaultSpy		(ObjectType.Classification		);
		private	DefaultSpy				m_bottleSpy				=	new	DefaultSpy		(ObjectType.BottleType			);
		private	DefaultSpy				m_ownerSpy				=	new	DefaultSpy		(ObjectType.Owner				);

		/// <summary>
		/// Dish chooser built in CreateResources from the record's Food value; null until then.
		/// </summary>
		private	WFood					m_chooseFood			=	null;
		/// <summary>
		/// Shared by every admin button; stays null when tooltips are turned off.
		/// </summary>
		private	OCToolTip				adminButtonTip			=	null;

		/// <summary>
		/// SetCepageTip attaches it to the grape label on first use; later calls only update its
		/// Text.
		/// </summary>
		private OCToolTip multipleCepageTip = null;


		/// <summary>
		/// Note editor created in CreateResources from the record's Notation and GeneralNote; its
		/// Changed event writes the note straight to the record.
		/// </summary>
		private	NewNoteControlEx		visualNoteControl		=	null;

		/// <summary>
		/// Backing delegates for the three public events; a null field means there is no
		/// subscriber.
		/// </summary>
		private	EventHandler			m_onRequestFinder		=	null;
		private	EventHandler			m_onShowAssemblies		=	null;
		private	EventHandler			m_onRequestPrice		=	null;
		/// <summary>
		/// Guards add and remove on all three backing delegates.
		/// </summary>
		private	readonly object			lockObject				=	new object ();
		
	#region Event Handler

		/// <summary>
		/// Add and remove are serialized under lockObject; raising the event reads the field
		/// without the lock.
		/// </summary>
		public event EventHandler RequestFinder
		{
			add
			{
				lock (lockObject)
				{
					m_onRequestFinder = (EventHandler)Delegate.Combine (m_onRequestFinder, value);
				}
			}
			remove
			{
				lock (lockObject)
				{
					m_onRequestFinder = (EventHandler)Delegate.Remove (m_onRequestFinder, value);
				}
			}
		}
		
		/// <summary>
		/// Raises RequestFinder for the sniffer icon; it does nothing when there are no
		/// subscribers.
		/// </summary>
		void FireRequestFinder ()
		{
			if (m_onRequestFinder != null)
				m_onRequestFinder (this, EventArgs.Empty);
		}
	#endregion
	
		#endregion
		
		/// <summary>
		/// The order matters: spies are registered before binding, CreateResources builds
		/// m_chooseFood and the note control before events are hooked, and the tooltips must exist
		/// before the admin buttons so they can be attached.
		/// </summary>
		internal	WGeneral	(IApplication application, Wine wine)
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent				();
			
			// Both fields must be set before RegisterSpy and BindDataToUI, which reach the cellar
			// and the record through them.
			m_wine	=	wine;
			m_application	=	application;
			
			RegisterSpy			();
			CreateResources		();
			
			// The controls are filled before CreateEvents runs, so nothing written here is handled
			// as a user edit.
			BindDataToUI		();
			
			picSniffer.Image		=	RessourceHelper.GetImage	("MibeTo.Application.Resources.sniffer.gif");
			
			// m_chooseFood exists only after CreateResources, so this hookup cannot move above it.
			m_chooseFood.RequestDishList	+=	new EventHandler(m_chooseFood_RequestDishList);
			
			CreateEvents		();
			// Replaces the designer's fixed label texts with the application's resource strings.
			SetStringResources	();
			
			SetToolTips			();
			
			// Runs after SetToolTips so that adminButtonTip is set when the tooltips are turned
			// on.
			CreateAdminListElements	();
			// Runs last, after BindDataToUI has filled the grape combo, so its first entry can be
			// swapped for the right placeholder.
			SetCepageTip	();
		}
		
		/// <summary>
		/// Adds an admin button beside each of the eight combos that list cellar objects. The
		/// colour combo gets none, since its list comes from the colour enum.
		/// </summary>
		private	void	CreateAdminListElements	()
		{
			// Any value other than "0", including a missing setting, shows the shortcuts.
			if (m_application.AppSettings["WineWindow"]["ShowAdminShortcuts"] != "0")
			{
				CreateAdminButton	(cmbOwner			,	ObjectType.Owner				);
				CreateAdminButton	(cmbCountry			,	ObjectType.Country				);
				CreateAdminButton	(cmbArea			,	ObjectType.Area					);
				CreateAdminButton	(cmbAppellation		,	ObjectType.Appellation			);
				CreateAdminButton	(cmbCepage			,	ObjectType.Cepage				);
				CreateAdminButton	(cmbCategory		,	ObjectType.Category				);
				CreateAdminButton	(cmbClassement		,	ObjectType.Classification		);
				CreateAdminButton	(cmbBottleType		,	ObjectType.BottleType			);
			}
		}
		
		/// <summary>
		/// Narrows the combo by 16 pixels and places a 16 by 16 button 2 pixels to its right,
		/// inside the combo's own parent.
		/// </summary>
		private	void	CreateAdminButton	(ComboBox source, ObjectType type)
		{
			// The button keeps its combo and object type, which ShowAdminListWindowClick reads
			// back when it is clicked.
			AdminButton	ab	=	new	AdminButton	(source , RessourceHelper.GetImage ("MibeTo.Application.Resources.showadmlist.gif"), type);
			// The width is reduced before the button is placed, so Location.X + Width + 2 already
			// uses the narrowed width.
			source.Width				-=	16;
			
			ab.Size					=	new	Size (16,16);
			// For example, cmbOwner at x 80 with width 368 becomes width 352, so the button goes
			// to x 80 + 352 + 2 = 434 and ends at 450, inside the 456-pixel panel.
			ab.Location				=	new	Point (source.Location.X + source.Width + 2, source.Location.Y);

			ab.Click					+=	new EventHandler (ShowAdminListWindowClick);
			// Added to the combo's parent rather than to this control, so it shares the combo's
			// coordinate space.
			source.Parent.Controls		.Add (ab);
			
			if	(adminButtonTip != null)
			{
				ToolTipHelper.Set	(ab, adminButtonTip);
			}
			
			ab.BringToFront	();
		}
		
		/// <summary>
		/// Puts an 11 by 11 info icon just left of the label and moves the label 8 pixels right to
		/// make room; imagePath null gives a tooltip with no image.
		/// </summary>
		private	void	SetInfoButton	(Control parent, string imagePath, string caption, string text)
		{
			// Built with no combo and ObjectType.Unknown, and no Click handler is attached, so the
			// icon only carries a tooltip.
			AdminButton	b	=	new	AdminButton	(null , RessourceHelper.GetImage ("MibeTo.Application.Resources.info.gif"), ObjectType.Unknown);
			
			b.Size					=	new	Size (11,11);
			// For lGroupGeneral at (8, 100), the icon lands at (5, 105) and the label then moves
			// to x 16.
			b.Location				=	new	Point (parent.Location.X - 3, parent.Location.Y + 5);
			
			parent.Left				+=	8;
			
			parent.Parent.Controls	.Add (b);
			
			// With neither caption nor text, the icon is added without a tooltip.
			if	(caption == null && text == null)
			{
				return;
			}
			
			OCToolTip	ab	=	null;
			if	(imagePath != null)
			{
				ab	=	new	OCToolTip	(caption, text, RessourceHelper.GetImage (imagePath));
			}
			else
			{
				ab	=	new	OCToolTip	(caption, text, null);
			}

			// The tooltip is attached to the icon, not to the label beside it.
			ToolTipHelper.Set		(b, ab);
			
			b.BringToFront	();
		}
		
		/// <summary>
		/// Refreshes the grape tooltip and the placeholder at index 0 of the grape combo from the
		/// saved assemblies and the pending assembly work queue.
		/// </summary>
		internal	void	SetCepageTip	()
		{
			// Tooltips are off only when the setting is exactly "0".
			if (m_application.AppSettings["WineWindow"]["ShowToolTip"] != "0")
			{
				// The tooltip is created once and attached to the grape label; later calls only
				// update its text.
				if (multipleCepageTip == null)
				{
					multipleCepageTip	=	new OCToolTip(m_application.GetResourceString	("WIN_ALLOW_CEP_CAPTION"),
						m_application.GetResourceString	("WIN_ALLOW_CEP_TEXT"), null);
					ToolTipHelper.Set(label10, multipleCepageTip);
				}
				
				// Pending added items count too, so the tooltip switches to the assembly list
				// before the queue is committed.
				if	(m_wine.Assemblies.Count > 0 || m_wine.AssemblyWorkqueue.ItemAdded > 0)
				{
					System.Text.StringBuilder	sb	=	new	System.Text.StringBuilder();
					
					// Lists saved assemblies unless the queue marks them as pending additions.
					// Each line is the percent, a percent sign and the grape; a Percent of 60, for
					// example, gives a line starting "60% ".
					for	(int	i	=	0; i < m_wine.Assemblies.Count; i++)
					{
						Assembly	assembly	=	(Assembly)m_wine.Assemblies[i];
						
						//	Propre
						if	(m_wine.AssemblyWorkqueue.GetType	(assembly) != WorkqueueItemType.Add)
						{
							sb.Append	(assembly.Percent.ToString() + "% " + assembly.Cepage.ToString() + "\n");
						}
					}
					
					// Then walks the queued items that are not in the saved list; the Contains
					// check keeps an assembly that is both saved and queued from being listed
					// twice.
					for	(int i = 0; i < m_wine.AssemblyWorkqueue.Count; i++)
					{
						AssemblyWorkqueueItem	assembly	=	m_wine.AssemblyWorkqueue[i];
						
						// Adds queued items that are not yet in the saved list, again leaving out
						// pending additions.
						if	(!m_wine.Assemblies.Contains (assembly.Item) && assembly.ItemType != WorkqueueItemType.Add)
						{
							sb.Append	(assembly. Item.Percent.ToString() + "% " + assembly.Item.Cepage.ToString() + "\n");
						}
					}
					
					// Drops the trailing newline left by the last appended line; on an empty
					// builder nothing is removed.
					if	(sb.Length > 0)
					{
						sb.Remove (sb.Length - 1, 1);
					}
					
					// The list is formatted into the WIN_ALLOW_CEP_TEXT resource; when both loops
					// skipped every item, an empty list is formatted in.
					multipleCepageTip.Text				=	Utility.Format(m_application.GetResourceString	("WIN_ALLOW_CEP_TEXT"), sb.ToString ());

					// Index 0 holds the "no value" entry; it gets the EmptyEx variant while the
					// wine has assemblies and the plain Empty variant otherwise.
					if	(this.cmbCepage.Items.Count > 0)
					{
						this.cmbCepage.Items[0]	=	NullItem.EmptyEx;
					}
					
					
				}
				else
				{
					// With no assemblies and no pending additions, the WIN_ALLOW_CEP_NONE resource
					// is formatted in instead of a list.
					multipleCepageTip.Text				=	Utility.Format(m_application.GetResourceString	("WIN_ALLOW_CEP_TEXT"), m_application.GetResourceString	("WIN_ALLOW_CEP_NONE"));

					if	(this.cmbCepage.Items.Count > 0)
					{
						this.cmbCepage.Items[0]	=	NullItem.Empty;
					}
					
					
				}
			}
		}
		
		private	void	SetToolTips	()
		{
			// When tooltips are off, adminButtonTip stays null and the admin buttons get no
			// tooltip.
			if (m_application.AppSettings["WineWindow"]["ShowToolTip"] != "0")
			{
				// The sniffer tooltip carries its own image, unlike the admin and group tooltips,
				// which pass null.
				OCToolTip	sniffer	=	new	OCToolTip(m_application.GetResourceString	("MAIN_CB_SNIFFER_CAPTION"),
							m_application.GetResourceString	("MAIN_CB_SNIFFER_TEXT"),
							RessourceHelper.GetImage ("MibeTo.Application.Resources.cb.sniffer.gif"));
				ToolTipHelper.Set(this.picSniffer, sniffer);

				adminButtonTip		=	new OCToolTip (m_application.GetResourceString	("WIN_TIP_LIST_CAPTION"), m_application.GetResourceString	("WIN_TIP_LIST_TEXT"), null);
				
				
				// Each group heading gets an info icon with its own caption and text. With
				// tooltips off, these icons are not created at all and the headings keep their
				// designer position.
				SetInfoButton	(lGroupGeneral			, null , m_application.GetResourceString	("WIN_GROUP1_CAPTION"), m_application.GetResourceString	("WIN_GROUP1_TEXT"));
				SetInfoButton	(lGroupClassification	, null , m_application.GetResourceString	("WIN_GROUP2_CAPTION"), m_application.GetResourceString	("WIN_GROUP2_TEXT"));
				SetInfoButton	(lGroupYearDish			, null , m_application.GetResourceString	("WIN_GROUP3_CAPTION"), m_application.GetResourceString	("WIN_GROUP3_TEXT"));
			}
		}

		private	void	SetStringResources	()
		{
			// label15, label16 and label23 all read WIN_TO, because each sits between a pair of
			// range boxes.
			label1		.Text	=	m_application.GetResourceString	("WIN_REF");
			label2		.Text	=	m_application.GetResourceString	("WIN_YEAR");
			label3		.Text	=	m_application.GetResourceString	("WIN_NOTE");
			label4		.Text	=	m_application.GetResourceString	("WIN_NAME");
			label5		.Text	=	m_application.GetResourceString	("WIN_OWNER");
			label6		.Text	=	m_application.GetResourceString	("WIN_COUNTRY");
			label7		.Text	=	m_application.GetResourceString	("WIN_AREA");
			label10		.Text	=	m_application.GetResourceString	("WIN_CEPAGE");
			label11		.Text	=	m_application.GetResourceString	("WIN_APP");
			label9		.Text	=	m_application.GetResourceString	("WIN_CATEGORY");
			label8		.Text	=	m_application.GetResourceString	("WIN_COLOR");
			label13		.Text	=	m_application.GetResourceString	("WIN_CLASSIFICATION");
			label12		.Text	=	m_application.GetResourceString	("WIN_BOTTLE");
			label14		.Text	=	m_application.GetResourceString	("WIN_START_DATE");
			label15		.Text	=	m_application.GetResourceString	("WIN_TO");
			label16		.Text	=	m_application.GetResourceString	("WIN_TO");
			label23		.Text	=	m_application.GetResourceString	("WIN_TO");
			label17		.Text	=	m_application.GetResourceString	("WIN_BEST_DATE");
			label18		.Text	=	m_application.GetResourceString	("WIN_BUY_PRICE");
			label19		.Text	=	m_application.GetResourceString	("WIN_ESTIMATE");
			label22		.Text	=	m_application.GetResourceString	("WIN_TEMP");
			label20		.Text	=	m_application.GetResourceString	("WIN_DEGREE");
			label21		.Text	=	m_application.GetResourceString	("WIN_COMMENT");
			lGroupGeneral		.Text	=	m_application.GetResourceString	("WIN_GROUP1");
			lGroupClassification.Text	=	m_application.GetResourceString	("WIN_GROUP2");
			lGroupYearDish		.Text	=	m_application.GetResourceString	("WIN_GROUP3");
		}

		/// <summary>
		/// Edits are written to the wine on Leave, not on each keystroke or selection, so the
		/// record changes only when focus moves off a field.
		/// </summary>
		private	void	CreateEvents	()
		{
			// Record changes made anywhere, including those from this panel's own handlers, come
			// back through m_wine_PropertyChanged.
			m_wine.PropertyChanged						+=	new	PropertyChangedEventHandler	(m_wine_PropertyChanged);
			
			// The note and dish controls write on their own change events, not on Leave.
			visualNoteControl.Changed					+=	new	EventHandler	(wineNote_Change);
			m_chooseFood.Change							+=	new	EventHandler	(m_chooseFood_Change);
			
			txtTemp.Leave								+=	new	EventHandler	(txtTemp_Leave);
			this.ocMaxTemperature.Leave					+=	ocMaxTemperature_Leave;
			txtYear.Leave								+=	new	EventHandler	(txtYear_Leave);
			txtBestMax.Leave							+=	new	EventHandler	(txtBestMax_Leave);
			txtBestMin.Leave							+=	new	EventHandler	(txtBestMin_Leave);
			txtComment.Leave							+=	new	EventHandler	(txtComment_Leave);
			txtCurrentPrice.Leave						+=	new	EventHandler	(txtCurrentPrice_Leave);
			txtDegree.Leave								+=	new	EventHandler	(txtDegree_Leave);
			txtMaxDate.Leave							+=	new	EventHandler	(txtMaxDate_Leave);
			txtMinDate.Leave							+=	new	EventHandler	(txtMinDate_Leave);
			txtPrice.Leave								+=	new	EventHandler	(txtPrice_Leave);
			txtRef.Leave								+=	new	EventHandler	(txtRef_Leave);
			txtName.Leave								+=	new	EventHandler	(txtName_Leave);
			txtCuvee.Leave								+=	new	EventHandler	(txtCuvee_Leave);
			
			// The *_SelectedIndexChanged handlers are attached to Leave, so they run when focus
			// leaves, not when the selection changes.
			cmbAppellation.Leave						+=	new	EventHandler	(cmbAppellation_SelectedIndexChanged);

			cmbArea.Leave								+=	new	EventHandler	(cmbArea_SelectedIndexChanged);
			cmbBottleType.Leave							+=	new	EventHandler	(cmbBottleType_SelectedIndexChanged);
			cmbCategory.Leave							+=	new	EventHandler	(cmbCategory_SelectedIndexChanged);
			cmbCepage.Leave								+=	new	EventHandler	(cmbCepage_SelectedIndexChanged);
			cmbClassement.Leave							+=	new	EventHandler	(cmbClassement_SelectedIndexChanged);
			cmbCountry.Leave							+=	new	EventHandler	(cmbCountry_SelectedIndexChanged);
			// The owner combo uses cmbOwner_Click, which follows the same Leave logic as the other
			// combos.
			cmbOwner.Leave								+=	new	EventHandler	(cmbOwner_Click);
			cmbColour.Leave								+=	new	EventHandler	(cmbColour_SelectedIndexChanged);
		}

		/// <summary>
		/// Controls added here come after InitializeComponent; BringToFront keeps the lines and the
		/// note control above the designer controls they overlap.
		/// </summary>
		void CreateResources ()
		{
			//
			//	Multi-ligne pour cb commentaire
			//
			txtComment.Multiline						=	true;
			//
			//	Controle choix des plats
			//
			m_chooseFood								=	new	WFood (m_wine.Food, m_application);
			// Placed at y 430, just under the comment box, which spans y 400 to 428.
			m_chooseFood.Location						=	new Point (8, 430);
			Controls									.Add (m_chooseFood);

			//	Ligne Première
			OCLine	l1									=	new OCLine	();
			// The separator lines take the panel width at this point in construction.
			l1.Size										=	new Size (Width, 1);
			// Each line sits 20 pixels below its group heading; lGroupGeneral's top of 100 puts
			// the first line at y 120.
			l1.Location									=	new Point (0, lGroupGeneral.Top + 20);
			l1.BackColor								=	Color.Orange;
			Controls									.Add (l1);
			l1											.BringToFront	();
			//	Ligne Deuxièmer
			OCLine	l2									=	new OCLine	();
			l2.Size										=	new Size (Width, 1);
			l2.Location									=	new Point (0, lGroupClassification.Top + 20);
			l2.BackColor								=	Color.Orange;
			Controls									.Add (l2);
			l2											.BringToFront	();
			//	Ligne Troisiemer
			OCLine	l3									=	new OCLine	();
			l3.Size										=	new Size (Width, 1);
			l3.Location									=	new Point (0, lGroupYearDish.Top + 20);
			l3.BackColor								=	Color.Orange;
			Controls									.Add (l3);
			l3											.BringToFront	();
			
			//
			//	Note visuelle
			//
			visualNoteControl							=	new	NewNoteControlEx (m_wine.Notation, m_wine.GeneralNote);
			// Sits on top of the designer star control at the same location; the designer control
			// is never wired.
			visualNoteControl.Location					=	wineNote.Location;
			Controls									.Add (visualNoteControl);
			visualNoteControl							.BringToFront	();
			
			// This tooltip is built whatever the ShowToolTip setting says.
			OCToolTip	tt								=	new OCToolTip	(m_application.GetResourceString ("MNU_GWS"), m_application.GetResourceString ("GWS_REQUEST_PRICE"), null);
			ToolTipHelper.Set							(requestPrice, tt);
			
			//
			//	Liaison des cepages
			//
			AdminButton	ab								=	new	AdminButton	(null , RessourceHelper.GetImage ("MibeTo.Application.Resources.plus.gif"), ObjectType.Unknown);
			ab.Size										=	new	Size (11,11);
			// Same layout as SetInfoButton: an 11 by 11 icon left of the grape label, with the
			// label moved 8 pixels right.
			ab.Location									=	new	Point (label10.Location.X - 3, label10.Location.Y + 6);
			
			// For label10 at (8, 192), the icon sits at (5, 198) and the label moves to x 16.
			label10.Left								+=	8;
			
			label10.Parent.Controls						.Add (ab);
			
			// Clicking the plus icon raises ShowAssemblies, the same event as clicking the grape
			// label.
			ab.Click									+=	new EventHandler	(OnRequestAssembliesClick);

			requestPrice.Image							=	RessourceHelper.GetImage("MibeTo.Application.Resources.gws.gwstb.gif");
			
			// Only "1" hides the sniffer icon.
			if	(m_application.AppSettings["global"]["disable_sniffer"] == "1")
			{
				this.picSniffer.Visible	=	false;
			}
		}

		/// <summary>
		/// Registers the eight spies with the active cellar and hooks each Change event to the
		/// handler that reloads its combo.
		/// </summary>
		private	void	RegisterSpy	()
		{
			m_application.ActiveCellar.RegisterSpy		(m_countrySpy);
			m_countrySpy.Change							+=	new	EventHandler	(m_countrySpy_Change);
			m_application.ActiveCellar.RegisterSpy		(m_areaSpy);
			m_areaSpy.Change							+=	new	EventHandler	(m_areaSpy_Change);
			m_application.ActiveCellar.RegisterSpy		(m_cepageSpy);
			m_cepageSpy.Change							+=	new	EventHandler	(m_cepageSpy_Change);
			m_application.ActiveCellar.RegisterSpy		(m_appellationSpy);
			m_appellationSpy.Change						+=	new	EventHandler	(m_appellationSpy_Change);
			m_application.ActiveCellar.RegisterSpy		(m_categorySpy);
			m_categorySpy.Change						+=	new	EventHandler	(m_categorySpy_Change);
			m_application.ActiveCellar.RegisterSpy		(m_classificationSpy);
			m_classificationSpy.Change					+=	new	EventHandler	(m_classificationSpy_Change);
			m_application.ActiveCellar.RegisterSpy		(m_bottleSpy);
			m_bottleSpy.Change							+=	new	EventHandler	(m_bottleSpy_Change);
			m_application.ActiveCellar.RegisterSpy		(m_ownerSpy);
			m_ownerSpy.Change							+=	new	EventHandler	(m_ownerSpy_Change);
		}
		
		/// <summary>
		/// Must mirror RegisterSpy so the cellar drops every spy; the Change handlers stay attached
		/// to the spies themselves.
		/// </summary>
		private	void	UnRegisterSpy	()
		{
			m_application.ActiveCellar.UnRegisterSpy	(m_countrySpy);
			m_application.ActiveCellar.UnRegisterSpy	(m_areaSpy);
			m_application.ActiveCellar.UnRegisterSpy	(m_appellationSpy);
			m_application.ActiveCellar.UnRegisterSpy	(m_categorySpy);
			m_application.ActiveCellar.UnRegisterSpy	(m_classificationSpy);
			m_application.ActiveCellar.UnRegisterSpy	(m_bottleSpy);
			m_application.ActiveCellar.UnRegisterSpy	(m_ownerSpy);
			m_application.ActiveCellar.UnRegisterSpy	(m_cepageSpy);
		}
		
		/// <summary>
		/// Numeric fields equal to 0 are left blank, the same "not set" rule the PropertyChanged
		/// handler applies.
		/// </summary>
		private	void	BindDataToUI	()
		{
			// Each combo is filled by the shared utility from the active cellar for its object
			// type, given the record's current value. The two true flags here differ from the
			// PropertyChanged reloads, which pass false last.
			Utility.PushBaseItems	(m_application.ActiveCellar, this.cmbOwner			, ObjectType.Owner		, m_wine.Owner			,	true, true);
			Utility.PushBaseItems	(m_application.ActiveCellar, this.cmbCountry		, ObjectType.Country	, m_wine.Country		,	true, true);
			Utility.PushBaseItems	(m_application.ActiveCellar, this.cmbArea			, ObjectType.Area		, m_wine.Area			,	true, true);
			Utility.PushBaseItems	(m_application.ActiveCellar, this.cmbBottleType		, ObjectType.BottleType	, m_wine.BottleType		,	true, true);
			Utility.PushBaseItems	(m_application.ActiveCellar, this.cmbCategory		, ObjectType.Category	, m_wine.Category		,	true, true);
			Utility.PushBaseItems	(m_application.ActiveCellar, this.cmbClassement	, ObjectType.Classification
																								, m_wine.Classification	,	true, true);
			Utility.PushBaseItems	(m_application.ActiveCellar, this.cmbAppellation	, ObjectType.Appellation, m_wine.Appellation	,	true, true);
			// Colour is an enum list filled by the helper, not a cellar object list.
			m_helper												.PushColorType	(this.cmbColour			, m_wine.WineColor								, m_application);

			Utility.PushBaseItems	(m_application.ActiveCellar, this.cmbCepage			, ObjectType.Cepage		, m_wine.Cepage			,	true, true);
			
			this.txtRef.Text				=	m_wine.Reference;
			this.txtCuvee.Text				=	m_wine.Cuvee;
			// A Year of 0 leaves the box empty; 1998 shows as "1998".
			if (m_wine.Year != 0)
			{
				this.txtYear.Text				=	m_wine.Year.ToString();
			}
			this.txtName.Text				=	m_wine.Name;
			this.txtComment.Text			=	m_wine.Comment;

			if	(m_wine.BuyPrice != 0)
			{
				this.txtPrice.Text				=	m_wine.BuyPrice.ToString();
			}
			
			if	(m_wine.EvaluatePrice != 0)
			{
				this.txtCurrentPrice.Text		=	m_wine.EvaluatePrice.ToString();
			}
			
			if	(m_wine.TemperatureMax != 0)
			{
				this.ocMaxTemperature.Text		=	m_wine.TemperatureMax.ToString();
			}
			if	(m_wine.Temperature != 0)
			{
				this.txtTemp.Text		=	m_wine.Temperature.ToString();
			}
			
			if	(m_wine.ConsumeMin != 0)
			{
				this.txtMinDate.Text			=	m_wine.ConsumeMin.ToString();
			}
			
			if	(m_wine.ConsumeMax != 0)
			{
				this.txtMaxDate.Text			=	m_wine.ConsumeMax.ToString();
			}
			
			if	(m_wine.BestMin != 0)
			{
				this.txtBestMin.Text			=	m_wine.BestMin.ToString();
			}

			if	(m_wine.BestMax != 0)
			{
				this.txtBestMax.Text			=	m_wine.BestMax.ToString();
			}
			
			if	(m_wine.Degree != 0)
			{
				this.txtDegree.Text				=	m_wine.Degree.ToString();
			}			
		}
		
		/// <summary>
		/// Rebuilds a combo after the shared list changed elsewhere, keeping the current selection
		/// when there is one.
		/// </summary>
		private	void	ReloadComboItems (ComboBox target, ObjectType type)
		{
			// A null combo is ignored.
			if	(target == null)
			{
				return;
			}

			// Index 0 is the "no value" entry, so only a later selection is kept across the
			// reload.
			if	(target.SelectedIndex > 0)
			{
				// The selected entry is passed back in so the rebuilt list can keep it; for
				// example, a SelectedIndex of 3 passes the object at Items[3].
				BaseObject	o	=	(BaseObject)target.Items[target.SelectedIndex];
				if	(o != null)
				{
					Utility.PushBaseItems(m_application.ActiveCellar, target, type, o ,	true, true);
				}
				else
				{
					Utility.PushBaseItems(m_application.ActiveCellar, target, type, null,	true, true);
				}
			}
			else
			{
				// With index 0 or -1, the list is rebuilt with no value to keep.
				Utility.PushBaseItems(m_application.ActiveCellar, target, type, null	,	true, true);
			}
		}
		
		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; detaching from the record and the
			// cellar is left to Clear.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur de composants
		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.txtRef = new MibeTo.Controls.OCTextBox();
			this.txtYear = new MibeTo.Controls.OCTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.txtName = new MibeTo.Controls.OCTextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.cmbOwner = new MibeTo.Controls.OCAutoCompleteComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.cmbCountry = new MibeTo.Controls.OCAutoCompleteComboBox();
			this.cmbArea = new MibeTo.Controls.OCAutoCompleteComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.cmbColour = new MibeTo.Controls.OCComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.cmbCategory = new MibeTo.Controls.OCAutoCompleteComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.cmbCepage = new MibeTo.Controls.OCAutoCompleteComboBox();
			this.label10 = new System.Windows.Forms.Label();
			this.cmbAppellation = new MibeTo.Controls.OCAutoCompleteComboBox();
			this.label11 = new System.Windows.Forms.Label();
			this.cmbBottleType = new MibeTo.Controls.OCAutoCompleteComboBox();
			this.label12 = new System.Windows.Forms.Label();
			this.cmbClassement = new MibeTo.Controls.OCAutoCompleteComboBox();
			this.label13 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.txtMinDate = new MibeTo.Controls.OCTextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.txtMaxDate = new MibeTo.Controls.OCTextBox();
			this.txtBestMax = new MibeTo.Controls.OCTextBox();
			this.label16 = new System.Windows.Forms.Label();
			this.txtBestMin = new MibeTo.Controls.OCTextBox();
			this.label17 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.txtPrice = new MibeTo.Controls.OCTextBox();
			this.txtCurrentPrice = new MibeTo.Controls.OCTextBox();
			this.label19 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.txtComment = new MibeTo.Controls.OCCommentEx();
			this.wineNote = new MibeTo.Controls.StarsControl();
			this.label22 = new System.Windows.Forms.Label();
			this.txtTemp = new MibeTo.Controls.OCTextBox();
			this.txtDegree = new MibeTo.Controls.OCTextBox();
			this.label20 = new System.Windows.Forms.Label();
			this.picSniffer = new System.Windows.Forms.PictureBox();
			this.lGroupGeneral = new System.Windows.Forms.Label();
			this.lGroupClassification = new System.Windows.Forms.Label();
			this.lGroupYearDish = new System.Windows.Forms.Label();
			this.lblCuvee = new System.Windows.Forms.Label();
			this.txtCuvee = new MibeTo.Controls.OCTextBox();
			this.requestPrice = new System.Windows.Forms.PictureBox();
			this.label23 = new System.Windows.Forms.Label();
			this.ocMaxTemperature = new MibeTo.Controls.OCTextBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Reférence";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtRef
			// 
			this.txtRef.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtRef.DetectUrl = false;
			this.txtRef.Location = new System.Drawing.Point(80, 8);
			this.txtRef.MaxLength = 10;
			this.txtRef.Name = "txtRef";
			this.txtRef.Size = new System.Drawing.Size(112, 21);
			this.txtRef.TabIndex = 2;
			this.txtRef.Text = "";
			// 
			// txtYear
			// 
			this.txtYear.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtYear.DetectUrl = false;
			this.txtYear.Location = new System.Drawing.Point(272, 8);
			this.txtYear.MaxLength = 4;
			this.txtYear.Name = "txtYear";
			this.txtYear.Size = new System.Drawing.Size(40, 21);
			this.txtYear.TabIndex = 4;
			this.txtYear.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(208, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 23);
			this.label2.TabIndex = 4;
			this.label2.Text = "Millésime";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(320, 8);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(32, 23);
			this.label3.TabIndex = 6;
			this.label3.Text = "Note";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 40);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(56, 23);
			this.label4.TabIndex = 7;
			this.label4.Text = "Nom";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtName
			// 
			this.txtName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtName.DetectUrl = false;
			this.txtName.Location = new System.Drawing.Point(80, 40);
			this.txtName.MaxLength = 60;
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(288, 21);
			this.txtName.TabIndex = 6;
			this.txtName.Text = "";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 72);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(64, 23);
			this.label5.TabIndex = 9;
			this.label5.Text = "Propriétaire";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmbOwner
			// 
			this.cmbOwner.Location = new System.Drawing.Point(80, 72);
			this.cmbOwner.Name = "cmbOwner";
			this.cmbOwner.Size = new System.Drawing.Size(368, 21);
			this.cmbOwner.TabIndex = 8;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 128);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(64, 23);
			this.label6.TabIndex = 11;
			this.label6.Text = "Pays";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmbCountry
			// 
			this.cmbCountry.DropDownWidth = 192;
			this.cmbCountry.Location = new System.Drawing.Point(80, 128);
			this.cmbCountry.Name = "cmbCountry";
			this.cmbCountry.Size = new System.Drawing.Size(152, 21);
			this.cmbCountry.TabIndex = 10;
			// 
			// cmbArea
			// 
			this.cmbArea.DropDownWidth = 192;
			this.cmbArea.Location = new System.Drawing.Point(296, 128);
			this.cmbArea.Name = "cmbArea";
			this.cmbArea.Size = new System.Drawing.Size(152, 21);
			this.cmbArea.TabIndex = 12;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(248, 128);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(48, 23);
			this.label7.TabIndex = 13;
			this.label7.Text = "Région";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmbColour
			// 
			this.cmbColour.Location = new System.Drawing.Point(304, 248);
			this.cmbColour.Name = "cmbColour";
			this.cmbColour.Size = new System.Drawing.Size(144, 21);
			this.cmbColour.TabIndex = 20;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(248, 248);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(56, 23);
			this.label8.TabIndex = 17;
			this.label8.Text = "Couleur";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmbCategory
			// 
			this.cmbCategory.DropDownWidth = 192;
			this.cmbCategory.Location = new System.Drawing.Point(80, 248);
			this.cmbCategory.Name = "cmbCategory";
			this.cmbCategory.Size = new System.Drawing.Size(152, 21);
			this.cmbCategory.TabIndex = 18;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 248);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(64, 23);
			this.label9.TabIndex = 15;
			this.label9.Text = "Catégorie";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmbCepage
			// 
			this.cmbCepage.DropDownWidth = 192;
			this.cmbCepage.Location = new System.Drawing.Point(80, 192);
			this.cmbCepage.Name = "cmbCepage";
			this.cmbCepage.Size = new System.Drawing.Size(152, 21);
			this.cmbCepage.TabIndex = 16;
			// 
			// label10
			// 
			this.label10.Cursor = System.Windows.Forms.Cursors.Hand;
			this.label10.Location = new System.Drawing.Point(8, 192);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(72, 23);
			this.label10.TabIndex = 19;
			this.label10.Text = "Cépage";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label10.Click += new System.EventHandler(this.CepageClick);
			// 
			// cmbAppellation
			// 
			this.cmbAppellation.Location = new System.Drawing.Point(80, 160);
			this.cmbAppellation.Name = "cmbAppellation";
			this.cmbAppellation.Size = new System.Drawing.Size(368, 21);
			this.cmbAppellation.TabIndex = 14;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(8, 160);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(64, 23);
			this.label11.TabIndex = 21;
			this.label11.Text = "Appellation";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmbBottleType
			// 
			this.cmbBottleType.DropDownWidth = 184;
			this.cmbBottleType.Location = new System.Drawing.Point(304, 280);
			this.cmbBottleType.Name = "cmbBottleType";
			this.cmbBottleType.Size = new System.Drawing.Size(144, 21);
			this.cmbBottleType.TabIndex = 24;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(248, 280);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(56, 23);
			this.label12.TabIndex = 25;
			this.label12.Text = "Bouteille";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmbClassement
			// 
			this.cmbClassement.DropDownWidth = 192;
			this.cmbClassement.Location = new System.Drawing.Point(80, 280);
			this.cmbClassement.Name = "cmbClassement";
			this.cmbClassement.Size = new System.Drawing.Size(152, 21);
			this.cmbClassement.TabIndex = 22;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(8, 280);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(64, 23);
			this.label13.TabIndex = 23;
			this.label13.Text = "Classement";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(8, 336);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(64, 23);
			this.label14.TabIndex = 27;
			this.label14.Text = "Boire de";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtMinDate
			// 
			this.txtMinDate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtMinDate.DetectUrl = false;
			this.txtMinDate.Location = new System.Drawing.Point(80, 336);
			this.txtMinDate.MaxLength = 4;
			this.txtMinDate.Name = "txtMinDate";
			this.txtMinDate.Size = new System.Drawing.Size(40, 21);
			this.txtMinDate.TabIndex = 26;
			this.txtMinDate.Text = "";
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(136, 336);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(16, 23);
			this.label15.TabIndex = 29;
			this.label15.Text = "à";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtMaxDate
			// 
			this.txtMaxDate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtMaxDate.DetectUrl = false;
			this.txtMaxDate.Location = new System.Drawing.Point(160, 336);
			this.txtMaxDate.MaxLength = 4;
			this.txtMaxDate.Name = "txtMaxDate";
			this.txtMaxDate.Size = new System.Drawing.Size(40, 21);
			this.txtMaxDate.TabIndex = 28;
			this.txtMaxDate.Text = "";
			// 
			// txtBestMax
			// 
			this.txtBestMax.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtBestMax.DetectUrl = false;
			this.txtBestMax.Location = new System.Drawing.Point(392, 336);
			this.txtBestMax.MaxLength = 4;
			this.txtBestMax.Name = "txtBestMax";
			this.txtBestMax.Size = new System.Drawing.Size(40, 21);
			this.txtBestMax.TabIndex = 32;
			this.txtBestMax.Text = "";
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(368, 336);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(16, 23);
			this.label16.TabIndex = 33;
			this.label16.Text = "à";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtBestMin
			// 
			this.txtBestMin.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtBestMin.DetectUrl = false;
			this.txtBestMin.Location = new System.Drawing.Point(312, 336);
			this.txtBestMin.MaxLength = 4;
			this.txtBestMin.Name = "txtBestMin";
			this.txtBestMin.Size = new System.Drawing.Size(40, 21);
			this.txtBestMin.TabIndex = 30;
			this.txtBestMin.Text = "";
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(248, 336);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(64, 23);
			this.label17.TabIndex = 31;
			this.label17.Text = "Apogée de";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(8, 368);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(64, 23);
			this.label18.TabIndex = 35;
			this.label18.Text = "Prix d\'achat";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtPrice
			// 
			this.txtPrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPrice.DetectUrl = false;
			this.txtPrice.Location = new System.Drawing.Point(80, 368);
			this.txtPrice.MaxLength = 7;
			this.txtPrice.Name = "txtPrice";
			this.txtPrice.Size = new System.Drawing.Size(48, 21);
			this.txtPrice.TabIndex = 34;
			this.txtPrice.Text = "";
			this.txtPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// txtCurrentPrice
			// 
			this.txtCurrentPrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCurrentPrice.DetectUrl = false;
			this.txtCurrentPrice.Location = new System.Drawing.Point(200, 368);
			this.txtCurrentPrice.MaxLength = 7;
			this.txtCurrentPrice.Name = "txtCurrentPrice";
			this.txtCurrentPrice.Size = new System.Drawing.Size(48, 21);
			this.txtCurrentPrice.TabIndex = 38;
			this.txtCurrentPrice.Text = "";
			this.txtCurrentPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(136, 368);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(64, 23);
			this.label19.TabIndex = 37;
			this.label19.Text = "Estimation";
			this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(8, 400);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(72, 23);
			this.label21.TabIndex = 40;
			this.label21.Text = "Commentaire";
			this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtComment
			// 
			this.txtComment.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtComment.Location = new System.Drawing.Point(80, 400);
			this.txtComment.MaxLength = 200;
			this.txtComment.Name = "txtComment";
			this.txtComment.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			this.txtComment.ShowSelectionMargin = true;
			this.txtComment.Size = new System.Drawing.Size(368, 28);
			this.txtComment.TabIndex = 42;
			this.txtComment.Text = "";
			// 
			// wineNote
			// 
			this.wineNote.DisabledImage = null;
			this.wineNote.ForeColor = System.Drawing.Color.Orange;
			this.wineNote.Location = new System.Drawing.Point(360, 8);
			this.wineNote.Name = "wineNote";
			this.wineNote.Note = 1;
			this.wineNote.SelectedImage = null;
			this.wineNote.Size = new System.Drawing.Size(88, 21);
			this.wineNote.TabIndex = 42;
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(357, 368);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(16, 23);
			this.label22.TabIndex = 43;
			this.label22.Text = "T°";
			this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtTemp
			// 
			this.txtTemp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtTemp.DetectUrl = false;
			this.txtTemp.Location = new System.Drawing.Point(378, 368);
			this.txtTemp.MaxLength = 2;
			this.txtTemp.Name = "txtTemp";
			this.txtTemp.Size = new System.Drawing.Size(24, 21);
			this.txtTemp.TabIndex = 40;
			this.txtTemp.Text = "";
			this.txtTemp.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// txtDegree
			// 
			this.txtDegree.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtDegree.DetectUrl = false;
			this.txtDegree.Location = new System.Drawing.Point(312, 368);
			this.txtDegree.MaxLength = 4;
			this.txtDegree.Name = "txtDegree";
			this.txtDegree.Size = new System.Drawing.Size(40, 21);
			this.txtDegree.TabIndex = 39;
			this.txtDegree.Text = "";
			this.txtDegree.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(272, 368);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(40, 23);
			this.label20.TabIndex = 45;
			this.label20.Text = "Degré";
			this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// picSniffer
			// 
			this.picSniffer.Cursor = System.Windows.Forms.Cursors.Hand;
			this.picSniffer.Location = new System.Drawing.Point(376, 40);
			this.picSniffer.Name = "picSniffer";
			this.picSniffer.Size = new System.Drawing.Size(72, 26);
			this.picSniffer.TabIndex = 47;
			this.picSniffer.TabStop = false;
			this.picSniffer.Click += new System.EventHandler(this.picSniffer_Click);
			// 
			// lGroupGeneral
			// 
			this.lGroupGeneral.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lGroupGeneral.ForeColor = System.Drawing.Color.Gray;
			this.lGroupGeneral.Location = new System.Drawing.Point(8, 100);
			this.lGroupGeneral.Name = "lGroupGeneral";
			this.lGroupGeneral.Size = new System.Drawing.Size(280, 23);
			this.lGroupGeneral.TabIndex = 49;
			this.lGroupGeneral.Text = "Emplacement géographique";
			this.lGroupGeneral.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lGroupClassification
			// 
			this.lGroupClassification.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lGroupClassification.ForeColor = System.Drawing.Color.Gray;
			this.lGroupClassification.Location = new System.Drawing.Point(8, 220);
			this.lGroupClassification.Name = "lGroupClassification";
			this.lGroupClassification.Size = new System.Drawing.Size(280, 23);
			this.lGroupClassification.TabIndex = 50;
			this.lGroupClassification.Text = "Classification";
			this.lGroupClassification.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lGroupYearDish
			// 
			this.lGroupYearDish.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lGroupYearDish.ForeColor = System.Drawing.Color.Gray;
			this.lGroupYearDish.Location = new System.Drawing.Point(8, 308);
			this.lGroupYearDish.Name = "lGroupYearDish";
			this.lGroupYearDish.Size = new System.Drawing.Size(280, 23);
			this.lGroupYearDish.TabIndex = 51;
			this.lGroupYearDish.Text = "Conservation, prix et associations";
			this.lGroupYearDish.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblCuvee
			// 
			this.lblCuvee.Location = new System.Drawing.Point(248, 192);
			this.lblCuvee.Name = "lblCuvee";
			this.lblCuvee.Size = new System.Drawing.Size(48, 23);
			this.lblCuvee.TabIndex = 52;
			this.lblCuvee.Text = "Cuvée";
			this.lblCuvee.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtCuvee
			// 
			this.txtCuvee.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCuvee.DetectUrl = false;
			this.txtCuvee.Location = new System.Drawing.Point(296, 192);
			this.txtCuvee.MaxLength = 250;
			this.txtCuvee.Name = "txtCuvee";
			this.txtCuvee.Size = new System.Drawing.Size(152, 21);
			this.txtCuvee.TabIndex = 17;
			this.txtCuvee.Text = "";
			// 
			// requestPrice
			// 
			this.requestPrice.Cursor = System.Windows.Forms.Cursors.Hand;
			this.requestPrice.Location = new System.Drawing.Point(254, 370);
			this.requestPrice.Name = "requestPrice";
			this.requestPrice.Size = new System.Drawing.Size(16, 16);
			this.requestPrice.TabIndex = 53;
			this.requestPrice.TabStop = false;
			this.requestPrice.Click += new System.EventHandler(this.OnRequestPriceClick);
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(408, 368);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(16, 23);
			this.label23.TabIndex = 54;
			this.label23.Text = "à";
			this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ocMaxTemperature
			// 
			this.ocMaxTemperature.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ocMaxTemperature.DetectUrl = false;
			this.ocMaxTemperature.Location = new System.Drawing.Point(424, 368);
			this.ocMaxTemperature.MaxLength = 2;
			this.ocMaxTemperature.Name = "ocMaxTemperature";
			this.ocMaxTemperature.Size = new System.Drawing.Size(24, 21);
			this.ocMaxTemperature.TabIndex = 41;
			this.ocMaxTemperature.Text = "";
			this.ocMaxTemperature.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// WGeneral
			// 
			this.Controls.Add(this.label20);
			this.Controls.Add(this.ocMaxTemperature);
			this.Controls.Add(this.label23);
			this.Controls.Add(this.requestPrice);
			this.Controls.Add(this.txtCuvee);
			this.Controls.Add(this.lblCuvee);
			this.Controls.Add(this.lGroupYearDish);
			this.Controls.Add(this.lGroupClassification);
			this.Controls.Add(this.lGroupGeneral);
			this.Controls.Add(this.picSniffer);
			this.Controls.Add(this.txtDegree);
			this.Controls.Add(this.txtTemp);
			this.Controls.Add(this.label22);
			this.Controls.Add(this.wineNote);
			this.Controls.Add(this.txtComment);
			this.Controls.Add(this.label21);
			this.Controls.Add(this.txtCurrentPrice);
			this.Controls.Add(this.label19);
			this.Controls.Add(this.txtPrice);
			this.Controls.Add(this.label18);
			this.Controls.Add(this.txtBestMax);
			this.Controls.Add(this.label16);
			this.Controls.Add(this.txtBestMin);
			this.Controls.Add(this.label17);
			this.Controls.Add(this.txtMaxDate);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.txtMinDate);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.cmbBottleType);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.cmbClassement);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.cmbAppellation);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.cmbCepage);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.cmbColour);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.cmbCategory);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.cmbArea);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.cmbCountry);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.cmbOwner);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.txtYear);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtRef);
			this.Controls.Add(this.label1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "WGeneral";
			this.Size = new System.Drawing.Size(456, 462);
			this.ResumeLayout(false);

		}
		#endregion
		
		#region Handler externes
		/// <summary>
		/// Each spy handler rebuilds only its own combo and keeps the current selection through
		/// ReloadComboItems.
		/// </summary>
		private void m_ownerSpy_Change(object sender, EventArgs e)
		{
			ReloadComboItems(cmbOwner			, ObjectType.Owner);
		}

		private void m_countrySpy_Change(object sender, EventArgs e)
		{
			ReloadComboItems(cmbCountry			, ObjectType.Country);
		}

		private void m_areaSpy_Change(object sender, EventArgs e)
		{
			ReloadComboItems(cmbArea			, ObjectType.Area);
		}

		private void m_cepageSpy_Change(object sender, EventArgs e)
		{
			ReloadComboItems(cmbCepage			, ObjectType.Cepage);
		}

		private void m_appellationSpy_Change(object sender, EventArgs e)
		{
			ReloadComboItems(cmbAppellation		, ObjectType.Appellation);
		}

		private void m_categorySpy_Change(object sender, EventArgs e)
		{
			ReloadComboItems(cmbCategory		, ObjectType.Category);
		}

		private void m_classificationSpy_Change(object sender, EventArgs e)
		{
			ReloadComboItems(cmbClassement		, ObjectType.Classification);
		}

		private void m_bottleSpy_Change(object sender, EventArgs e)
		{
			ReloadComboItems(cmbBottleType		, ObjectType.BottleType);
		}

		private void m_chooseFood_RequestDishList(object sender, EventArgs e)
		{
			// Focusing the dish control first makes a field still being edited raise Leave and
			// write its value.
			m_chooseFood.Focus();
			
			// Dish suggestions need a real appellation; with none, or with the placeholder
			// selected, a message is shown instead.
			if	(this.cmbAppellation.SelectedIndex > -1 && !(cmbAppellation.Items[cmbAppellation.SelectedIndex] is NullItem))
			{
				// The appellation entry is read as a Name, and its Name string is what the
				// explorer pane searches for.
				Name o	=	(Name)cmbAppellation.Items[cmbAppellation.SelectedIndex];
				
				IExplorerWindow		i					=	(IExplorerWindow)m_application.GetWindow	(WindowType.ExplorerPane	, null);
				
				i.SearchFood	(o.Name);
				
				m_application.Animate	(AnimationType.Food, false);
				
				i	=	null;
			}
			else
			{
				// No selection (-1) and the NullItem at index 0 both land here.
				m_application.ShowMessage	(m_application.GetResourceString("DEFAULT_MSG_CAPTION"),
					m_application.GetResourceString("WIN_MORE_DISH"),
					MessageBoxIcon.Information,
					MessageBoxButtons.OK);
			}
			
		}

		private void label23_Click	(object sender, EventArgs e)
		{
			FireRequestFinder	();
		}
		/// <summary>
		/// Takes focus first so the field being edited raises Leave and saves before the finder
		/// opens.
		/// </summary>
		private void picSniffer_Click(object sender, EventArgs e)
		{
			this.picSniffer.Focus();
			FireRequestFinder	();
		}

		/// <summary>
		/// Maps each property name the record reports to the one control that shows it; names not
		/// listed are ignored.
		/// </summary>
		private void m_wine_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Text fields are only rewritten when the record differs from the box, which keeps the
			// caret and selection when the change came from this panel's own Leave handler.
			if	(e.PropertyName == "Name")
			{
				if	(m_wine.Name != txtName.Text)
				{
					txtName.Text				=	m_wine.Name;
				}
			}
			else if	(e.PropertyName == "Comment")
			{
				if	(m_wine.Comment != txtComment.Text)
				{
					txtComment.Text				=	m_wine.Comment;
				}
			}
			else if	(e.PropertyName == "Reference")
			{
				if	(m_wine.Reference != txtRef.Text)
				{
					txtRef.Text					=	m_wine.Reference;
				}
			}
			else if	(e.PropertyName == "Cuvee")
			{
				if	(m_wine.Cuvee != txtCuvee.Text)
				{
					txtCuvee.Text				=	m_wine.Cuvee;
				}
			}
			
			else if	(e.PropertyName == "Temperature")
			{
				// Compares against the parsed text rather than the raw string, so an echo of the
				// value just written from this box leaves the user's typing untouched; unparsable
				// text reads as 0 here.
				byte	temp		=	Utility.TryParse	(this.txtTemp.Text, (byte)0);
				if	(m_wine.Temperature != temp)
				{
					// Zero is the "not set" value for this field, so it is shown as an empty box
					// rather than "0".
					if	(m_wine.Temperature != 0)
					{
						txtTemp.Text				=	m_wine.Temperature.ToString();
					}
					else
					{
						txtTemp.Text				=	string.Empty;
					}
				}
			}
			
			else if	(e.PropertyName == "TemperatureMax")
			{
				// Same echo check and zero rule as Temperature, applied to the maximum temperature
				// box.
				byte	temp		=	Utility.TryParse	(this.ocMaxTemperature.Text, (byte)0);
				if	(m_wine.TemperatureMax != temp)
				{
					if	(m_wine.TemperatureMax != 0)
					{
						ocMaxTemperature.Text				=	m_wine.TemperatureMax.ToString();
					}
					else
					{
						ocMaxTemperature.Text				=	string.Empty;
					}
				}
			}
			
			else if	(e.PropertyName == "Year")
			{
				// For example, with the box showing 2005: a record Year of 2005 leaves it alone,
				// 2010 rewrites it to "2010", and 0 empties it.
				ushort	t	=	Utility.TryParse	(this.txtYear.Text, (ushort)0);
				if	(m_wine.Year != t)
				{
					if	(m_wine.Year != 0)
					{
						txtYear.Text	=	m_wine.Year.ToString();
					}
					else
					{
						txtYear.Text	=	string.Empty;
					}
				}
				
			}
			else if	(e.PropertyName == "BestMax")
			{
				ushort	t	=	Utility.TryParse	(this.txtBestMax.Text, (ushort)0);
				if	(m_wine.BestMax != t)
				{
					if	(m_wine.BestMax != 0)
					{
						txtBestMax.Text				=	m_wine.BestMax.ToString();
					}
					else
					{
						txtBestMax.Text				=	string.Empty;
					}
				}
			}
			
			else if	(e.PropertyName == "BestMin")
			{
				ushort	t	=	Utility.TryParse	(this.txtBestMin.Text, (ushort)0);
				if	(m_wine.BestMin != t)
				{
					if	(m_wine.BestMin != 0)
					{
						txtBestMin.Text				=	m_wine.BestMin.ToString();
					}
					else
					{
						txtBestMin.Text				=	string.Empty;
					}
				}
			}
			
			else if	(e.PropertyName == "ConsumeMin")
			{
				ushort	t	=	Utility.TryParse	(this.txtMinDate.Text, (ushort)0);
				if	(m_wine.ConsumeMin != t)
				{
					if	(m_wine.ConsumeMin != 0)
					{
						txtMinDate.Text				=	m_wine.ConsumeMin.ToString();
					}
					else
					{
						txtMinDate.Text				=	string.Empty;
					}
				}
			}
			
			else if	(e.PropertyName == "ConsumeMax")
			{
				ushort	t	=	Utility.TryParse	(this.txtMaxDate.Text, (ushort)0);
				if	(m_wine.ConsumeMax != t)
				{
					if	(m_wine.ConsumeMax != 0)
					{
						txtMaxDate.Text				=	m_wine.ConsumeMax.ToString();
					}
					else
					{
						txtMaxDate.Text				=	string.Empty;
					}
				}
			}
			else if	(e.PropertyName == "EvaluatePrice")
			{
				// Prices and degree compare as floats; a box showing 12.5 against a record value
				// of 12.5 keeps the text as typed.
				float	t	=	Utility.TryParse	(this.txtCurrentPrice.Text, 0f);
				if	(m_wine.EvaluatePrice != t)
				{
					if	(m_wine.EvaluatePrice != 0)
					{
						txtCurrentPrice.Text				=	m_wine.EvaluatePrice.ToString();
					}
					else
					{
						txtCurrentPrice.Text				=	string.Empty;
					}
				}
			}
			
			else if	(e.PropertyName == "Degree")
			{
				float	t	=	Utility.TryParse	(this.txtDegree.Text, 0f);
				if	(m_wine.Degree != t)
				{
					if	(m_wine.Degree != 0)
					{
						txtDegree.Text				=	m_wine.Degree.ToString();
					}
					else
					{
						txtDegree.Text				=	string.Empty;
					}
				}
			}
			
			else if	(e.PropertyName == "BuyPrice")
			{
				float	t	=	Utility.TryParse	(this.txtPrice.Text, 0f);
				if	(m_wine.BuyPrice != t)
				{
					if	(m_wine.BuyPrice != 0)
					{
						txtPrice.Text				=	m_wine.BuyPrice.ToString();
					}
					else
					{
						txtPrice.Text				=	string.Empty;
					}
				}
			}
			else if	(e.PropertyName == "Appellation")
			{
				// Combo fields are repopulated with the last flag false, unlike BindDataToUI which
				// passes true, so the list is rebuilt around the record's new value.
				Utility.PushBaseItems(m_application.ActiveCellar, this.cmbAppellation	,ObjectType.Appellation, m_wine.Appellation ,	true, false);
			}
			else if	(e.PropertyName == "Area")
			{
				Utility.PushBaseItems(m_application.ActiveCellar, this.cmbArea			,ObjectType.Area	, m_wine.Area		,	true, false);
			}
			else if	(e.PropertyName == "BottleType")
			{
				Utility.PushBaseItems(m_application.ActiveCellar, this.cmbBottleType	,ObjectType.BottleType	, m_wine.BottleType	,	true, false);
			}
			else if	(e.PropertyName == "Category")
			{
				Utility.PushBaseItems(m_application.ActiveCellar, this.cmbCategory		,ObjectType.Category	, m_wine.Category	,	true, false);
			}
			else if	(e.PropertyName == "WineColor")
			{
				// Colour is reselected through the helper, since its list comes from the enum and
				// is not rebuilt.
				m_helper	.Select(this.cmbColour	,m_wine.WineColor);
			}
			else if	(e.PropertyName == "Classification")
			{
				Utility.PushBaseItems(m_application.ActiveCellar, this.cmbClassement	,ObjectType.Classification	, m_wine.Classification	,	true, false);
			}
			else if	(e.PropertyName == "Cepage")
			{
				Utility.PushBaseItems(m_application.ActiveCellar, this.cmbCepage		,ObjectType.Cepage			, m_wine.Cepage			,	true, false);
			}
			else if	(e.PropertyName == "Country")
			{
				Utility.PushBaseItems(m_application.ActiveCellar, this.cmbCountry		,ObjectType.Country			, m_wine.Country		,	true, false);
			}
			else if	(e.PropertyName == "Owner")
			{
				Utility.PushBaseItems(m_application.ActiveCellar, this.cmbOwner			,ObjectType.Owner			, m_wine.Owner			,	true, false);
			}
			else if	(e.PropertyName == "AssemblyWorkqueue")
			{
				// The assembly work queue changed, so the grape tooltip text and the empty first
				// entry of the grape combo are rebuilt.
				SetCepageTip();
			}
		}
		#endregion
		
		/// <summary>
		/// Detaches from the wine and the cellar; call it before the panel is discarded, or the
		/// spies and the wine keep references to it.
		/// </summary>
		internal	void	Clear	()
		{
			// The dish chooser is cleared first; then the record handler is removed and the spies
			// are handed back to the cellar.
			m_chooseFood.Clear	();
			
			// A new delegate instance still removes the handler, because delegates compare by
			// target and method.
			m_wine.PropertyChanged	-=	new PropertyChangedEventHandler	(m_wine_PropertyChanged);
			
			UnRegisterSpy	();
		}
		
		#region Handler modif donnees
		
		private void txtName_Leave(object sender, EventArgs e)
		{
			// Name is stored as typed; the echo then finds record and box equal and leaves the
			// text alone.
			m_wine.Name						=	txtName.Text;
		}

		private void txtRef_Leave(object sender, EventArgs e)
		{
			m_wine.Reference				=	txtRef.Text;
		}

		/// <summary>
		/// Unparsable or out-of-range text is stored as 0, which the record treats as not set.
		/// </summary>
		private void txtTemp_Leave(object sender, EventArgs e)
		{
			m_wine.Temperature		=	Utility.TryParse	(this.txtTemp.Text, (byte)0);
		}

		private void txtYear_Leave(object sender, EventArgs e)
		{
			// The year is a ushort, so text such as "abcd" or a negative number becomes 0 and the
			// box empties when the change echoes back.
			m_wine.Year						=	Utility.TryParse	(this.txtYear.Text, (ushort)0);
		}

		private void txtBestMax_Leave(object sender, EventArgs e)
		{
			// Each date bound is parsed and stored on its own, with 0 for blank or unparsable
			// text.
			m_wine.BestMax					=	Utility.TryParse	(this.txtBestMax.Text, (ushort)0);
		}

		private void txtBestMin_Leave(object sender, EventArgs e)
		{
			m_wine.BestMin					=	Utility.TryParse	(this.txtBestMin.Text, (ushort)0);
		}

		private void txtComment_Leave(object sender, EventArgs e)
		{
			m_wine.Comment					=	this.txtComment.Text;
		}

		private void txtCurrentPrice_Leave(object sender, EventArgs e)
		{
			// Prices and degree parse as float with a 0 fallback, so invalid text clears the
			// stored value.
			m_wine.EvaluatePrice				=	Utility.TryParse	(this.txtCurrentPrice.Text, 0f);
		}

		private void txtDegree_Leave(object sender, EventArgs e)
		{
			m_wine.Degree					=	Utility.TryParse	(this.txtDegree.Text, 0f);
		}

		private void txtMaxDate_Leave(object sender, EventArgs e)
		{
			m_wine.ConsumeMax				=	Utility.TryParse	(this.txtMaxDate.Text, (ushort)0);
		}

		private void txtMinDate_Leave(object sender, EventArgs e)
		{
			m_wine.ConsumeMin				=	Utility.TryParse	(this.txtMinDate.Text, (ushort)0);
		}

		private void txtPrice_Leave(object sender, EventArgs e)
		{
			m_wine.BuyPrice					=	Utility.TryParse	(this.txtPrice.Text, 0f);
		}

		private	void	wineNote_Change		(object sender		,	EventArgs e)
		{
			// The note is written as soon as the note control reports a change.
			m_wine.GeneralNote				=	visualNoteControl.Note;
		}
		
		private	void	m_chooseFood_Change	(object sender		,	EventArgs e)
		{
			// The dish selection is copied whole from the chooser.
			m_wine.Food						=	m_chooseFood.Food;
		}
		
		private	void	txtCuvee_Leave(object sender, EventArgs e)
		{
			m_wine.Cuvee						=	txtCuvee.Text;
		}
		
		#endregion
		
		#region Handler des combos
		
		private void cmbAppellation_SelectedIndexChanged(object sender, EventArgs e)
		{
			// SelectedIndex -1 on leaving means the user typed text that matches no list entry.
			if	(cmbAppellation.SelectedIndex == -1)
			{
				// Blank text clears the field and puts the combo back on the "no value" entry at
				// index 0 instead of offering to create an item.
				if	(cmbAppellation.Text.Trim() == string.Empty)
				{
					m_wine.Appellation		=	null;
					cmbAppellation.SelectedIndex=	0;
					return;
				}
				
				// Returns null when the user declines, so the appellation is cleared and the combo
				// text is reset.
				Name	o					=	(Name)ShowCreateDialogItem	(ObjectType.Appellation, cmbAppellation);
				
				m_wine.Appellation			=	o;
			}
			else
			{
				object b				=	cmbAppellation.Items[cmbAppellation.SelectedIndex];
				// The first entry is a NullItem placeholder; choosing it clears the field instead
				// of casting it.
				if	(b is NullItem)
				{
					m_wine.Appellation		=	null;
				}
				else
				{
					m_wine.Appellation		=	(Name)cmbAppellation.Items[cmbAppellation.SelectedIndex];
				}
			}
		}

		private void cmbArea_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Same three cases as the appellation handler: blank text clears the field, unmatched
			// text offers to create an item, and a selected entry is stored, or cleared for the
			// placeholder.
			if	(cmbArea.SelectedIndex == -1)
			{
				if	(cmbArea.Text.Trim() == string.Empty)
				{
					m_wine.Area				=	null;
					cmbArea.SelectedIndex	=	0;
					return;
				}
				
				Area	o					=	(Area)ShowCreateDialogItem	(ObjectType.Area, cmbArea);
				
				m_wine.Area					=	o;
			}
			else
			{
				object b					=	cmbArea.Items[cmbArea.SelectedIndex];
				if	(b is NullItem)
				{
					m_wine.Area				=	null;
				}
				else
				{
					m_wine.Area				=	(Area)cmbArea.Items[cmbArea.SelectedIndex];
				}
			}
		}

		private void cmbBottleType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if	(cmbBottleType.SelectedIndex == -1)
			{
				if	(cmbBottleType.Text.Trim() == string.Empty)
				{
					m_wine.BottleType		=	null;
					cmbBottleType.SelectedIndex=	0;
					return;
				}
				
				BottleType	o				=	(BottleType)ShowCreateDialogItem	(ObjectType.BottleType, cmbBottleType);
				
				m_wine.BottleType			=	o;
			}
			else
			{
				object b					=	cmbBottleType.Items[cmbBottleType.SelectedIndex];
				if	(b is NullItem)
				{
					m_wine.BottleType		=	null;
				}
				else
				{
					m_wine.BottleType		=	(BottleType)cmbBottleType.Items[cmbBottleType.SelectedIndex];
				}
			}
		}

		private void cmbCategory_SelectedIndexChanged(object sender, EventArgs e)
		{
			if	(cmbCategory.SelectedIndex == -1)
			{
				if	(cmbCategory.Text.Trim() == string.Empty)
				{
					m_wine.Category			=	null;
					cmbCategory.SelectedIndex=	0;
					return;
				}
				
				MibeTo.Framework.Core.Category	o				=	(MibeTo.Framework.Core.Category)ShowCreateDialogItem	(ObjectType.Category, cmbCategory);
				
				m_wine.Category				=	o;
			}
			else
			{
				object b					=	cmbCategory.Items[cmbCategory.SelectedIndex];
				if	(b is NullItem)
				{
					m_wine.Category			=	null;
				}
				else
				{
					m_wine.Category			=	(MibeTo.Framework.Core.Category)cmbCategory.Items[cmbCategory.SelectedIndex];
				}
			}
		}

		private void cmbCepage_SelectedIndexChanged(object sender, EventArgs e)
		{
			if	(cmbCepage.SelectedIndex == -1)
			{
				if	(cmbCepage.Text.Trim() == string.Empty)
				{
					m_wine.Cepage			=	null;
					cmbCepage.SelectedIndex	=	0;
					return;
				}
				
				// The grape combo's entries are TypeOfWine objects, so the created item is cast to
				// that type.
				TypeOfWine	o				=	(TypeOfWine)ShowCreateDialogItem	(ObjectType.Cepage, cmbCepage);
				
				m_wine.Cepage				=	o;
			}
			else
			{
				object b					=	cmbCepage.Items[cmbCepage.SelectedIndex];
				if	(b is NullItem)
				{
					m_wine.Cepage			=	null;
				}
				else
				{
					m_wine.Cepage			=	(TypeOfWine)cmbCepage.Items[cmbCepage.SelectedIndex];
				}
			}

		}

		private void cmbClassement_SelectedIndexChanged(object sender, EventArgs e)
		{
			if	(cmbClassement.SelectedIndex == -1)
			{
				if	(cmbClassement.Text.Trim() == string.Empty)
				{
					m_wine.Classification	=	null;
					cmbClassement.SelectedIndex=	0;
					return;
				}
				
				Classification	o			=	(Classification)ShowCreateDialogItem	(ObjectType.Classification, cmbClassement);
				
				m_wine.Classification		=	o;
			}
			else
			{
				object b					=	cmbClassement.Items[cmbClassement.SelectedIndex];
				if	(b is NullItem)
				{
					m_wine.Classification	=	null;
				}
				else
				{
					m_wine.Classification	=	(Classification)cmbClassement.Items[cmbClassement.SelectedIndex];
				}
			}
		}

		private void cmbCountry_SelectedIndexChanged(object sender, EventArgs e)
		{
			
			if	(cmbCountry.SelectedIndex == -1)
			{
				if	(cmbCountry.Text.Trim() == string.Empty)
				{
					m_wine.Country			=	null;
					cmbCountry.SelectedIndex=	0;
					return;
				}
				
				Country	o					=	(Country)ShowCreateDialogItem	(ObjectType.Country, cmbCountry);
				
				m_wine.Country				=	o;
			}
			else
			{
				object b					=	cmbCountry.Items[cmbCountry.SelectedIndex];
				if	(b is NullItem)
				{
					m_wine.Country			=	null;
				}
				else
				{
					m_wine.Country			=	(Country)cmbCountry.Items[cmbCountry.SelectedIndex];
				}
			}
		}

		private void cmbOwner_Click(object sender, EventArgs e)
		{
			if	(cmbOwner.SelectedIndex == -1)
			{
				if	(cmbOwner.Text.Trim() == string.Empty)
				{
					m_wine.Owner				=	null;
					cmbOwner.SelectedIndex		=	0;
					return;
				}
				
				// Owners are contacts, so they go through the contact creation path rather than
				// the base item one.
				Owner	o						=	(Owner)ShowCreateDialogContact	(ObjectType.Owner, cmbOwner);
				
				m_wine.Owner					=	o;
			}
			else
			{
				object b						=	cmbOwner.Items[cmbOwner.SelectedIndex];
				if	(b is NullItem)
				{
					m_wine.Owner				=	null;
				}
				else
				{
					m_wine.Owner				=	(Owner)cmbOwner.Items[cmbOwner.SelectedIndex];
				}
			}
		}
		
		/// <summary>
		/// Asks through the confirm dialog whether to create an item from the combo text; a Yes
		/// returns the saved item, and any other answer returns null.
		/// </summary>
		private	BaseItem		ShowCreateDialogItem	(ObjectType type, ComboBox target)
		{
			// The confirm window is fetched from the application on each call, named CreateItem
			// and given the create-item text before it is shown modally.
			IConfirmDialogWindow			idw	=	(IConfirmDialogWindow)	m_application.GetWindow	(WindowType.ConfirmDialog);
			idw.Name							=	"CreateItem";
			idw.Text							=	m_application.GetResourceString	("MSG_CREATE_ITEM");
			
			idw.ShowDialog						();
			
			// Only an explicit Yes creates the item; any other answer resets the combo text and
			// returns null.
			if	(idw.AlwaysActionType			==	AlwaysActionType.Yes)
			{
				return	CreateBaseItemElement	(type, target);
			}
			else
			{
				// The reset helper serves both dialog paths, base items as well as contacts.
				ResetContactElement	(target);
				return	null;
			}
			
		}
		
		/// <summary>
		/// Contact version of the same confirm step; only the owner combo uses it.
		/// </summary>
		private	Contact			ShowCreateDialogContact	(ObjectType type, ComboBox target)
		{
			IConfirmDialogWindow			idw	=	(IConfirmDialogWindow)	m_application.GetWindow	(WindowType.ConfirmDialog);
			idw.Name							=	"CreateItem";
			idw.Text							=	m_application.GetResourceString	("MSG_CREATE_ITEM");
			
			idw.ShowDialog						();
			
			if	(idw.AlwaysActionType			==	AlwaysActionType.Yes)
			{
				return	CreateContactElement	(type, target);
			}
			else
			{
				ResetContactElement	(target);
				return	null;
			}
			
		}
		
		private	void	ResetContactElement	(ComboBox target)
		{
			// This text is only displayed; it never matches a list entry, so the next Leave takes
			// the create path again unless the user changes it.
			target.Text		=	"(Vide)";
		}
		
		private	Contact			CreateContactElement			(ObjectType type, ComboBox target)
		{
			// DoEvents lets the wait cursor paint before the blocking create and save.
			Cursor						=	Cursors.WaitCursor;
			System.Windows.Forms.Application
									.DoEvents();
			
			// The cellar builds an item of the given type, which here is Owner, and it is cast to
			// Contact.
			Contact	o				=	(Contact)m_application.ActiveCellar.CreateItem	(type);
			
			// The new entry is named after the text as typed, including any leading or trailing
			// spaces, and is saved at once.
			o.Name					=	target.Text;
			
			o.Save					();
			
			System.Windows.Forms.Application
									.DoEvents();
			Cursor					=	Cursors.Default;
			
			return	o;
		}
		
		/// <summary>
		/// Same sequence as CreateContactElement, for base items such as country or area.
		/// </summary>
		private	BaseItem		CreateBaseItemElement			(ObjectType type, ComboBox target)
		{
			Cursor						=	Cursors.WaitCursor;
			System.Windows.Forms.Application
									.DoEvents();
			
			// The cellar builds an item of the combo's own type, such as Country for the country
			// combo.
			BaseItem	o				=	(BaseItem)m_application.ActiveCellar.CreateItem	(type);
			
			o.Name					=	target.Text;
			
			o.Save					();
			
			System.Windows.Forms.Application
									.DoEvents();
			Cursor					=	Cursors.Default;
			
			return	o;
		}
		
		/// <summary>
		/// The helper maps the selected entry back to the colour enum; there is no create path
		/// here.
		/// </summary>
		private void cmbColour_SelectedIndexChanged(object sender, EventArgs e)
		{
			m_wine.WineColor							=	m_helper.GetColorType (cmbColour);
		}
		
		
		#endregion
		private	void		ShowAdminListWindow			(ComboBox source, ObjectType ot)
		{
			// The busy cursor covers fetching and setting up the window, and is cleared before the
			// modal dialog opens.
			m_application.SetCursor (true);
			
			IListWindow	ei		=	(IListWindow)m_application.GetWindow	(WindowType.List);
			
			// SelectedIndex is -1 when the combo holds text that matches no entry; nothing is
			// selected then.
			object m	=	source.SelectedIndex > -1 ? source.Items[source.SelectedIndex] : null;
			// A selected object opens the list focused on it; the NullItem placeholder opens the
			// list on the whole type instead.
			if	(m != null && m is BaseObject)
			{
				ei.FocusObject	((BaseObject)m);
			}
			else
			{
				ei.ObjectType	=	ot;
			}
			
			m_application.SetCursor (false);
			
			// The dialog is modal; the combo is not reloaded here, so list edits reach it only
			// through the spy handlers.
			ei.ShowDialog	();
			
			ei				=	null;
		}
		
		/// <summary>
		/// Every admin button shares this handler; the button carries its combo and object type.
		/// </summary>
		private		void	ShowAdminListWindowClick	(object sender, EventArgs e)
		{
			// The sender is one of the buttons built by CreateAdminButton, since no other control
			// is given this handler.
			AdminButton	ab		=	(AdminButton)sender;
			
			this.ShowAdminListWindow	(ab.Source, ab.ObjectType);
			
			
			ab								=	null;
		}
		
		#region Event Handler
		/// <summary>
		/// Raised by the grape label and the plus icon; shares lockObject and the add and remove
		/// pattern with RequestFinder.
		/// </summary>
		public event EventHandler ShowAssemblies
		{
			add
			{
				lock (lockObject)
				{
					m_onShowAssemblies = (EventHandler)Delegate.Combine (m_onShowAssemblies, value);
				}
			}
			remove
			{
				lock (lockObject)
				{
					m_onShowAssemblies = (EventHandler)Delegate.Remove (m_onShowAssemblies, value);
				}
			}
		}

		/// <summary>
		/// Raises ShowAssemblies; it does nothing when there are no subscribers.
		/// </summary>
		protected void OnShowAssemblies (EventArgs e)
		{
			if (m_onShowAssemblies != null)
				m_onShowAssemblies (this, e);
		}
		#endregion
		
		/// <summary>
		/// The grape label and the plus icon both raise ShowAssemblies.
		/// </summary>
		private	void			CepageClick						(object sender, EventArgs e)
		{
			OnShowAssemblies (EventArgs.Empty);
		}
		#region Event Handler
		/// <summary>
		/// Raised from the price icon; uses the same locking pattern as the other two events.
		/// </summary>
		public event EventHandler RequestPrice
		{
			add
			{
				lock (lockObject)
				{
					m_onRequestPrice = (EventHandler)Delegate.Combine (m_onRequestPrice, value);
				}
			}
			remove
			{
				lock (lockObject)
				{
					m_onRequestPrice = (EventHandler)Delegate.Remove (m_onRequestPrice, value);
				}
			}
		}

		/// <summary>
		/// Raises RequestPrice; it does nothing when there are no subscribers.
		/// </summary>
		protected void OnRequestPrice (EventArgs e)
		{
			if (m_onRequestPrice != null)
				m_onRequestPrice (this, e);
		}
		#endregion
		/// <summary>
		/// Wired to the requestPrice picture box in the designer code.
		/// </summary>
		private void OnRequestPriceClick(object sender, EventArgs e)
		{
			OnRequestPrice (EventArgs.Empty);
		}
		
		private	void	OnRequestAssembliesClick(object sender, EventArgs e)
		{
			OnShowAssemblies (EventArgs.Empty);
		}
		
		/// <summary>
		/// Same byte parse as the minimum temperature; the box's MaxLength of 2 limits input to two
		/// characters, so "18", for example, stores 18.
		/// </summary>
		private void ocMaxTemperature_Leave(object sender, System.EventArgs e)
		{
			m_wine.TemperatureMax					=	Utility.TryParse	(this.ocMaxTemperature.Text, (byte)0);
		}
	}
}
