using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using MibeTo.Controls;

using FoodType = MibeTo.Framework.Core.FoodType;

namespace MibeTo.Application.Component
{
	/// <summary>
	/// Dishes a wine goes with, on one line of the general tab: the chosen dishes (a click opens
	/// the list to tick them, one item per FoodType flag, named by the "_FOOD&lt;value&gt;" keys)
	/// and a link that asks the food pane for more dishes.
	/// </summary>
	public class WFood : System.Windows.Forms.UserControl
	{
		#region Private Members

		private System.Windows.Forms.Label lblFood;
		private System.Windows.Forms.Label lblDishes;
		private System.Windows.Forms.LinkLabel lnkMore;
		private System.Windows.Forms.ContextMenu m_menu = new ContextMenu();

		private IApplication m_application = null;
		private FoodType m_food = FoodType.None;

		private System.ComponentModel.Container components = null;

		#endregion

		#region Events

		/// <summary>
		/// Raised when a dish is ticked or unticked; Food holds the new value.
		/// </summary>
		public event EventHandler Change;

		/// <summary>
		/// Raised by the "more dishes" link.
		/// </summary>
		public event EventHandler RequestDishList;

		#endregion

		#region Constructor

		internal WFood(FoodType food, IApplication application)
		{
			InitializeComponent();

			m_application = application;
			m_food = food;

			lblFood.Text = m_application.GetResourceString("WIN_FOOD");
			lnkMore.Text = m_application.GetResourceString("WIN_MORE_DISH");

			// One item per flag, in the order of the values; None is the empty choice and has no
			// item.
			foreach (FoodType flag in Enum.GetValues(typeof(FoodType)))
			{
				if (flag == FoodType.None)
					continue;

				MenuItem item = new MenuItem(GetText(flag));
				item.Tag = flag;
				item.Checked = (m_food & flag) == flag;
				item.Click += new EventHandler(OnDishClick);
				m_menu.MenuItems.Add(item);
			}

			ShowDishes();
		}

		#endregion

		#region Properties and methods

		public FoodType Food
		{
			get { return m_food; }
		}

		/// <summary>
		/// Detaches the listeners and the dish list; call it before the panel is discarded.
		/// </summary>
		internal void Clear()
		{
			Change = null;
			RequestDishList = null;

			for (int i = 0; i < m_menu.MenuItems.Count; i++)
			{
				m_menu.MenuItems[i].Click -= new EventHandler(OnDishClick);
			}
			m_menu.MenuItems.Clear();
		}

		private string GetText(FoodType flag)
		{
			// The keys are numbered by the byte value: _FOOD1 to _FOOD64.
			return m_application.GetResourceString("_FOOD" + ((byte)flag).ToString());
		}

		/// <summary>
		/// Writes the chosen dishes in the order of the flags, separated by commas.
		/// </summary>
		private void ShowDishes()
		{
			StringBuilder builder = new StringBuilder();
			foreach (FoodType flag in Enum.GetValues(typeof(FoodType)))
			{
				if (flag != FoodType.None && (m_food & flag) == flag)
				{
					if (builder.Length > 0)
						builder.Append(", ");
					builder.Append(GetText(flag));
				}
			}

			if (builder.Length == 0)
				builder.Append(AppConstants.EMPTY_ITEM_TEXT);

			lblDishes.Text = builder.ToString();
		}

		#endregion

		#region UI Events

		private void lblDishes_Click(object sender, EventArgs e)
		{
			m_menu.Show(lblDishes, new Point(0, lblDishes.Height));
		}

		private void OnDishClick(object sender, EventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			FoodType flag = (FoodType)item.Tag;

			// Each item toggles its own flag only.
			item.Checked = !item.Checked;
			if (item.Checked)
				m_food |= flag;
			else
				m_food &= ~flag;

			ShowDishes();

			if (Change != null)
				Change(this, EventArgs.Empty);
		}

		private void lnkMore_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (RequestDishList != null)
				RequestDishList(this, EventArgs.Empty);
		}

		#endregion

		#region Windows Form Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				m_menu.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lblFood = new System.Windows.Forms.Label();
			this.lblDishes = new System.Windows.Forms.Label();
			this.lnkMore = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// lblFood
			// 
			this.lblFood.Location = new System.Drawing.Point(0, 0);
			this.lblFood.Name = "lblFood";
			this.lblFood.Size = new System.Drawing.Size(64, 23);
			this.lblFood.TabIndex = 0;
			this.lblFood.Text = "Mets";
			this.lblFood.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblDishes
			// 
			this.lblDishes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblDishes.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblDishes.Location = new System.Drawing.Point(64, 1);
			this.lblDishes.Name = "lblDishes";
			this.lblDishes.Size = new System.Drawing.Size(256, 21);
			this.lblDishes.TabIndex = 1;
			this.lblDishes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblDishes.Click += new System.EventHandler(this.lblDishes_Click);
			// 
			// lnkMore
			// 
			this.lnkMore.Location = new System.Drawing.Point(328, 0);
			this.lnkMore.Name = "lnkMore";
			this.lnkMore.Size = new System.Drawing.Size(112, 23);
			this.lnkMore.TabIndex = 2;
			this.lnkMore.TabStop = true;
			this.lnkMore.Text = "Plus de mets...";
			this.lnkMore.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lnkMore.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkMore_LinkClicked);
			// 
			// WFood
			// 
			this.Controls.Add(this.lnkMore);
			this.Controls.Add(this.lblDishes);
			this.Controls.Add(this.lblFood);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "WFood";
			this.Size = new System.Drawing.Size(440, 24);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
