using System;
using System.Drawing;
using System.Windows.Forms;

using MibeTo.Controls;
using MibeTo.Controls.Helper;
using MibeTo.Food.Core;

namespace MibeTo.Application.Component
{
	/// <summary>
	/// Food pane: looks up in the food catalog the dishes for a wine (the wines whose name holds
	/// the text, then the dishes paired with the chosen one) or the wines for a dish (the dishes
	/// of the chosen category whose name holds the text, then their wines), both limited to the
	/// ticked colors. The built-in pairings and the user's own (custom file) are searched alike.
	/// </summary>
	public class FoodExplorer : System.Windows.Forms.UserControl
	{
		#region Private Members

		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblSubTitle;
		private System.Windows.Forms.RadioButton rbWine;
		private System.Windows.Forms.RadioButton rbDish;
		private System.Windows.Forms.Label lblSearch;
		private MibeTo.Controls.OCTextBox txtSearch;
		private MibeTo.Controls.OCButton btnSearch;
		private System.Windows.Forms.Label lblCat;
		private MibeTo.Controls.OCComboBox cmbCat;
		private System.Windows.Forms.CheckBox chkRed;
		private System.Windows.Forms.CheckBox chkRosy;
		private System.Windows.Forms.CheckBox chkWhite;
		private System.Windows.Forms.CheckBox chkLiqueur;
		private System.Windows.Forms.CheckBox chkYellow;
		private System.Windows.Forms.ListBox lstFound;
		private System.Windows.Forms.ListBox lstPairs;
		private System.Windows.Forms.Label lblHelp;

		private IApplication m_application = null;
		private FoodCatalog m_catalog = null;

		/// <summary>
		/// The dish category of each entry of cmbCat after the first one (every category).
		/// </summary>
		private System.Collections.ArrayList m_categories = new System.Collections.ArrayList();

		/// <summary>
		/// Set while the lists are filled, so the selection made there does not start a second
		/// lookup.
		/// </summary>
		private bool m_filling = false;

		private System.ComponentModel.Container components = null;

		#endregion

		#region Constructor

		internal FoodExplorer()
		{
			InitializeComponent();

			lblTitle.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.sidish.gif");
			btnSearch.Image = RessourceHelper.GetImage(RessourceHelper.EnumRessource.loupe);

			// The colors are those of the food catalog; a dish is the wine's "Name" in both lists.
			chkRed.Tag = WineColor.Red;
			chkRosy.Tag = WineColor.Rosy;
			chkWhite.Tag = WineColor.White;
			chkLiqueur.Tag = WineColor.Liqueur;
			chkYellow.Tag = WineColor.Yellow;
			lstFound.DisplayMember = "Name";
			lstPairs.DisplayMember = "Name";

			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		#endregion

		#region Application

		/// <summary>
		/// Takes the texts and the program's food catalog.
		/// </summary>
		internal void SetApplication(IApplication application)
		{
			m_application = application;
			SetStringResources();

			OCApplication program = application as OCApplication;
			if (program != null)
			{
				SetCatalog(program.FoodCatalog);
			}
		}

		/// <summary>
		/// The catalog searched; a search asked for before it has loaded runs once it has.
		/// </summary>
		internal void SetCatalog(FoodCatalog catalog)
		{
			if (m_catalog != null)
			{
				m_catalog.ReadComplete -= new EventHandler(m_catalog_ReadComplete);
			}

			m_catalog = catalog;

			if (m_catalog != null)
			{
				m_catalog.ReadComplete += new EventHandler(m_catalog_ReadComplete);
			}
		}

		private void SetStringResources()
		{
			// The leading spaces leave room for the image drawn at the left of the label.
			lblTitle.Text = "         " + m_application.GetResourceString("FOOD_TITLE");
			lblSubTitle.Text = m_application.GetResourceString("FOOD_SUB_TITLE");
			rbWine.Text = m_application.GetResourceString("FOOD_MODE_WINE");
			rbDish.Text = m_application.GetResourceString("FOOD_MODE_DISH");
			lblSearch.Text = m_application.GetResourceString("FOOD_SEARCH");
			lblCat.Text = m_application.GetResourceString("FOOD_CAT");
			chkRed.Text = m_application.GetResourceString("FOOD_COLOR_RED");
			chkRosy.Text = m_application.GetResourceString("FOOD_COLOR_ROSY");
			chkWhite.Text = m_application.GetResourceString("FOOD_COLOR_WHITE");
			chkLiqueur.Text = m_application.GetResourceString("FOOD_COLOR_LIQUEUR");
			chkYellow.Text = m_application.GetResourceString("FOOD_COLOR_YELLOW");
			lblHelp.Text = m_application.GetResourceString("FOOD_HELP");

			// First entry: every category; then one per dish category, named as in the food
			// editor.
			m_categories.Clear();
			cmbCat.Items.Clear();
			cmbCat.Items.Add(m_application.GetResourceString("FOOD_ALL"));
			foreach (FoodType type in Enum.GetValues(typeof(FoodType)))
			{
				if (type != FoodType.None && !m_categories.Contains(type))
				{
					m_categories.Add(type);
					cmbCat.Items.Add(DataGridComboBoxColumn.GetText(m_application, typeof(FoodType), type));
				}
			}
			cmbCat.SelectedIndex = 0;
		}

		#endregion

		#region Search

		/// <summary>
		/// Looks up the dishes for the wine named (the food button of the wine window gives its
		/// appellation).
		/// </summary>
		internal void SetSearchString(string search)
		{
			m_filling = true;
			txtSearch.Text = search;
			rbWine.Checked = true;
			cmbCat.Enabled = false;
			m_filling = false;

			Search();
		}

		/// <summary>
		/// Colors ticked; none ticked stands for every color.
		/// </summary>
		private WineColor GetColors()
		{
			WineColor colors = WineColor.None;
			CheckBox[] boxes = new CheckBox[] { chkRed, chkRosy, chkWhite, chkLiqueur, chkYellow };
			for (int i = 0; i < boxes.Length; i++)
			{
				if (boxes[i].Checked)
					colors |= (WineColor)boxes[i].Tag;
			}
			return colors == WineColor.None ? WineColor.All : colors;
		}

		/// <summary>
		/// Dish categories chosen: the one of the list, or all of them.
		/// </summary>
		private FoodType GetCategories()
		{
			if (cmbCat.SelectedIndex > 0)
				return (FoodType)m_categories[cmbCat.SelectedIndex - 1];

			FoodType all = FoodType.None;
			foreach (FoodType type in Enum.GetValues(typeof(FoodType)))
			{
				all |= type;
			}
			return all;
		}

		/// <summary>
		/// Fills the first list from the text and shows the pairings of its first entry. Nothing
		/// is found while the catalog is still loading.
		/// </summary>
		private void Search()
		{
			m_filling = true;
			lstFound.BeginUpdate();
			lstFound.Items.Clear();

			FoodItemCollection found = null;
			if (m_catalog != null && m_catalog.Loaded)
			{
				// The catalog compares names in lower case.
				string text = txtSearch.Text.Trim().ToLower();
				if (rbWine.Checked)
				{
					found = m_catalog.GetWinesList(GetColors(), text);
				}
				else
				{
					found = m_catalog.GetDishesList(GetCategories(), text);
				}
			}

			if (found != null)
			{
				for (int i = 0; i < found.Count; i++)
				{
					lstFound.Items.Add(found[i]);
				}
			}
			if (lstFound.Items.Count > 0)
			{
				lstFound.SelectedIndex = 0;
			}
			lstFound.EndUpdate();
			m_filling = false;

			ShowPairs();
		}

		/// <summary>
		/// Fills the second list: the dishes of the chosen wine, or the wines of the chosen dish
		/// in the ticked colors.
		/// </summary>
		private void ShowPairs()
		{
			lstPairs.BeginUpdate();
			lstPairs.Items.Clear();

			FoodItem selected = lstFound.SelectedItem as FoodItem;
			if (selected != null)
			{
				FoodItemCollection pairs = null;
				if (selected is WineItem)
				{
					pairs = m_catalog.GetDishesList(selected.Name.ToLower());
				}
				else
				{
					pairs = m_catalog.GetAssociatedWines(GetColors(), (DishItem)selected);
				}

				WineColor colors = GetColors();
				for (int i = 0; pairs != null && i < pairs.Count; i++)
				{
					// The catalog returns the dish's wines of every color.
					WineItem wine = pairs[i] as WineItem;
					if (wine == null || (wine.WineColor & colors) != 0)
					{
						lstPairs.Items.Add(pairs[i]);
					}
				}
			}
			lstPairs.EndUpdate();
		}

		#endregion

		#region UI Events

		private void btnSearch_Click(object sender, EventArgs e)
		{
			Search();
		}

		private void txtSearch_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				Search();
			}
		}

		/// <summary>
		/// A change of mode, category or color searches again with the same text.
		/// </summary>
		private void OnCriteriaChanged(object sender, EventArgs e)
		{
			// The mode's other button raises this too when it is unticked.
			if (m_filling || (sender is RadioButton && !((RadioButton)sender).Checked))
				return;

			// The category list only narrows the dishes.
			cmbCat.Enabled = rbDish.Checked;
			Search();
		}

		private void lstFound_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!m_filling)
			{
				ShowPairs();
			}
		}

		/// <summary>
		/// A double click on a pairing looks it up the other way: the wines of a dish, the dishes
		/// of a wine.
		/// </summary>
		private void lstPairs_DoubleClick(object sender, EventArgs e)
		{
			FoodItem item = lstPairs.SelectedItem as FoodItem;
			if (item == null)
				return;

			m_filling = true;
			txtSearch.Text = item.Name;
			if (item is WineItem)
				rbWine.Checked = true;
			else
				rbDish.Checked = true;
			cmbCat.Enabled = rbDish.Checked;
			m_filling = false;

			Search();
		}

		private void m_catalog_ReadComplete(object sender, EventArgs e)
		{
			// Raised on the loading thread.
			if (IsHandleCreated)
			{
				BeginInvoke(new MethodInvoker(Search));
			}
		}

		#endregion

		#region Windows Form Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				SetCatalog(null);
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblSubTitle = new System.Windows.Forms.Label();
			this.rbWine = new System.Windows.Forms.RadioButton();
			this.rbDish = new System.Windows.Forms.RadioButton();
			this.lblSearch = new System.Windows.Forms.Label();
			this.txtSearch = new MibeTo.Controls.OCTextBox();
			this.btnSearch = new MibeTo.Controls.OCButton();
			this.lblCat = new System.Windows.Forms.Label();
			this.cmbCat = new MibeTo.Controls.OCComboBox();
			this.chkRed = new System.Windows.Forms.CheckBox();
			this.chkRosy = new System.Windows.Forms.CheckBox();
			this.chkWhite = new System.Windows.Forms.CheckBox();
			this.chkLiqueur = new System.Windows.Forms.CheckBox();
			this.chkYellow = new System.Windows.Forms.CheckBox();
			this.lstFound = new System.Windows.Forms.ListBox();
			this.lstPairs = new System.Windows.Forms.ListBox();
			this.lblHelp = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.BackColor = System.Drawing.Color.Transparent;
			this.lblTitle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTitle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblTitle.Location = new System.Drawing.Point(8, 0);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(240, 32);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.Text = "         Mets et vins";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblSubTitle
			// 
			this.lblSubTitle.BackColor = System.Drawing.Color.Transparent;
			this.lblSubTitle.Location = new System.Drawing.Point(8, 34);
			this.lblSubTitle.Name = "lblSubTitle";
			this.lblSubTitle.Size = new System.Drawing.Size(240, 30);
			this.lblSubTitle.TabIndex = 1;
			// 
			// rbWine
			// 
			this.rbWine.BackColor = System.Drawing.Color.Transparent;
			this.rbWine.Checked = true;
			this.rbWine.Location = new System.Drawing.Point(8, 66);
			this.rbWine.Name = "rbWine";
			this.rbWine.Size = new System.Drawing.Size(240, 18);
			this.rbWine.TabIndex = 2;
			this.rbWine.TabStop = true;
			this.rbWine.CheckedChanged += new System.EventHandler(this.OnCriteriaChanged);
			// 
			// rbDish
			// 
			this.rbDish.BackColor = System.Drawing.Color.Transparent;
			this.rbDish.Location = new System.Drawing.Point(8, 84);
			this.rbDish.Name = "rbDish";
			this.rbDish.Size = new System.Drawing.Size(240, 18);
			this.rbDish.TabIndex = 3;
			this.rbDish.CheckedChanged += new System.EventHandler(this.OnCriteriaChanged);
			// 
			// lblSearch
			// 
			this.lblSearch.BackColor = System.Drawing.Color.Transparent;
			this.lblSearch.Location = new System.Drawing.Point(8, 104);
			this.lblSearch.Name = "lblSearch";
			this.lblSearch.Size = new System.Drawing.Size(240, 16);
			this.lblSearch.TabIndex = 4;
			// 
			// txtSearch
			// 
			this.txtSearch.Location = new System.Drawing.Point(8, 122);
			this.txtSearch.Name = "txtSearch";
			this.txtSearch.Size = new System.Drawing.Size(208, 20);
			this.txtSearch.TabIndex = 5;
			this.txtSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearch_KeyDown);
			// 
			// btnSearch
			// 
			this.btnSearch.Location = new System.Drawing.Point(220, 122);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new System.Drawing.Size(22, 21);
			this.btnSearch.TabIndex = 6;
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// lblCat
			// 
			this.lblCat.BackColor = System.Drawing.Color.Transparent;
			this.lblCat.Location = new System.Drawing.Point(8, 148);
			this.lblCat.Name = "lblCat";
			this.lblCat.Size = new System.Drawing.Size(64, 21);
			this.lblCat.TabIndex = 7;
			this.lblCat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmbCat
			// 
			this.cmbCat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbCat.Enabled = false;
			this.cmbCat.Location = new System.Drawing.Point(72, 148);
			this.cmbCat.Name = "cmbCat";
			this.cmbCat.Size = new System.Drawing.Size(170, 21);
			this.cmbCat.TabIndex = 8;
			this.cmbCat.SelectedIndexChanged += new System.EventHandler(this.OnCriteriaChanged);
			// 
			// chkRed
			// 
			this.chkRed.BackColor = System.Drawing.Color.Transparent;
			this.chkRed.Location = new System.Drawing.Point(8, 174);
			this.chkRed.Name = "chkRed";
			this.chkRed.Size = new System.Drawing.Size(80, 18);
			this.chkRed.TabIndex = 9;
			this.chkRed.CheckedChanged += new System.EventHandler(this.OnCriteriaChanged);
			// 
			// chkRosy
			// 
			this.chkRosy.BackColor = System.Drawing.Color.Transparent;
			this.chkRosy.Location = new System.Drawing.Point(88, 174);
			this.chkRosy.Name = "chkRosy";
			this.chkRosy.Size = new System.Drawing.Size(80, 18);
			this.chkRosy.TabIndex = 10;
			this.chkRosy.CheckedChanged += new System.EventHandler(this.OnCriteriaChanged);
			// 
			// chkWhite
			// 
			this.chkWhite.BackColor = System.Drawing.Color.Transparent;
			this.chkWhite.Location = new System.Drawing.Point(168, 174);
			this.chkWhite.Name = "chkWhite";
			this.chkWhite.Size = new System.Drawing.Size(80, 18);
			this.chkWhite.TabIndex = 11;
			this.chkWhite.CheckedChanged += new System.EventHandler(this.OnCriteriaChanged);
			// 
			// chkLiqueur
			// 
			this.chkLiqueur.BackColor = System.Drawing.Color.Transparent;
			this.chkLiqueur.Location = new System.Drawing.Point(8, 192);
			this.chkLiqueur.Name = "chkLiqueur";
			this.chkLiqueur.Size = new System.Drawing.Size(80, 18);
			this.chkLiqueur.TabIndex = 12;
			this.chkLiqueur.CheckedChanged += new System.EventHandler(this.OnCriteriaChanged);
			// 
			// chkYellow
			// 
			this.chkYellow.BackColor = System.Drawing.Color.Transparent;
			this.chkYellow.Location = new System.Drawing.Point(88, 192);
			this.chkYellow.Name = "chkYellow";
			this.chkYellow.Size = new System.Drawing.Size(80, 18);
			this.chkYellow.TabIndex = 13;
			this.chkYellow.CheckedChanged += new System.EventHandler(this.OnCriteriaChanged);
			// 
			// lstFound
			// 
			this.lstFound.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lstFound.IntegralHeight = false;
			this.lstFound.Location = new System.Drawing.Point(8, 216);
			this.lstFound.Name = "lstFound";
			this.lstFound.Size = new System.Drawing.Size(248, 96);
			this.lstFound.TabIndex = 14;
			this.lstFound.SelectedIndexChanged += new System.EventHandler(this.lstFound_SelectedIndexChanged);
			// 
			// lstPairs
			// 
			this.lstPairs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lstPairs.IntegralHeight = false;
			this.lstPairs.Location = new System.Drawing.Point(8, 318);
			this.lstPairs.Name = "lstPairs";
			this.lstPairs.Size = new System.Drawing.Size(248, 120);
			this.lstPairs.TabIndex = 15;
			this.lstPairs.DoubleClick += new System.EventHandler(this.lstPairs_DoubleClick);
			// 
			// lblHelp
			// 
			this.lblHelp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblHelp.BackColor = System.Drawing.Color.Transparent;
			this.lblHelp.ForeColor = System.Drawing.Color.Gray;
			this.lblHelp.Location = new System.Drawing.Point(8, 442);
			this.lblHelp.Name = "lblHelp";
			this.lblHelp.Size = new System.Drawing.Size(248, 42);
			this.lblHelp.TabIndex = 16;
			// 
			// FoodExplorer
			// 
			this.Controls.Add(this.lblHelp);
			this.Controls.Add(this.lstPairs);
			this.Controls.Add(this.lstFound);
			this.Controls.Add(this.chkYellow);
			this.Controls.Add(this.chkLiqueur);
			this.Controls.Add(this.chkWhite);
			this.Controls.Add(this.chkRosy);
			this.Controls.Add(this.chkRed);
			this.Controls.Add(this.cmbCat);
			this.Controls.Add(this.lblCat);
			this.Controls.Add(this.btnSearch);
			this.Controls.Add(this.txtSearch);
			this.Controls.Add(this.lblSearch);
			this.Controls.Add(this.rbDish);
			this.Controls.Add(this.rbWine);
			this.Controls.Add(this.lblSubTitle);
			this.Controls.Add(this.lblTitle);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "FoodExplorer";
			this.Size = new System.Drawing.Size(264, 488);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
