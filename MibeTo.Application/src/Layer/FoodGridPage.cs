/*
 * Lets the user edit the custom pairings of a dish with a wine kept by the application's food
 * catalog. The collection is bound to a DataGrid with four columns: a name, a dish name, a wine
 * color and a food type. The add button appends a new pairing and opens its first cell for
 * editing. Closing the form commits the cell being edited, saves the collection through the
 * catalog, and then has the catalog load its custom file again.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text;

using MibeTo.Controls;
using MibeTo.Controls.Helper;
using MibeTo.Application.Component;

using MibeTo.Food.Core;

namespace MibeTo.Application.Layer
{
	public class FoodGridPage : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private FoodItemsDatagrid m_grid = null;
		private OCButton btnClose;
		private IApplication m_application;
		private System.Windows.Forms.Label lblChoose;
		private MibeTo.Food.Core.FoodCatalog foodCatalog;
		private MibeTo.Food.Core.FoodRelationCollection customItems;
		private MibeTo.Controls.OCButton addButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		public FoodGridPage(IApplication application)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			m_application = application;
			// The application must be an OCApplication; the cast throws otherwise.
			foodCatalog = ((OCApplication) m_application).FoodCatalog;

			// Must be fetched before CreateControls, since CreateColumns binds the grid to it.
			customItems = foodCatalog.GetCustomItems();

			// m_grid exists only after this call, so the back color below has to follow it.
			CreateControls();
			ApplicationHelper.SetIcon (this);

			this.Text = m_application.GetResourceString("FoodEditor");
			m_grid.AlternatingBackColor = Color.WhiteSmoke;
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// A choice still open in its cell is taken, as when the user moves on.
			if (customItems.Count > 0)
				m_grid.EndEdit (m_grid.TableStyles[0].GridColumnStyles[m_grid.CurrentCell.ColumnNumber], m_grid.CurrentCell.RowNumber, false);
			SaveCustomFile();
			// This reload runs after the save attempt even if it failed, because SaveCustomFile
			// does not rethrow.
			foodCatalog.LoadCustomFileEx();
			base.OnClosing(e);
		}

		private void CreateControls ()
		{
			btnClose = new OCButton();
			// Both buttons sit 6 pixels below panel1, at y = 8 + 408 + 6 = 422, and are anchored
			// to the bottom so they follow resizing.
			btnClose.Location = new Point (this.Width - 110, panel1.Top + panel1.Height + 6);
			btnClose.Size = new Size (90, 24);
			btnClose.Name = "btnClose";
			btnClose.TabIndex = 4;	
			btnClose.Text = m_application.GetResourceString("BTN_CLOSE");
			btnClose.Anchor = (AnchorStyles) (AnchorStyles.Right | AnchorStyles.Bottom);		
			btnClose.Image = RessourceHelper.GetImage ("MibeTo.Application.Resources.close.gif");
			btnClose.Click += new EventHandler (OnCloseClick);
			this.Controls.Add (btnClose);

			addButton = new OCButton();
			addButton.Location = new Point (20, panel1.Top + panel1.Height + 6);
			addButton.Size = new Size (90, 24);
			addButton.Name = "addButton";
			addButton.TabIndex = 4;	
			addButton.Text = m_application.GetResourceString("MNU_FILE_NEW");
			addButton.Anchor = (AnchorStyles) (AnchorStyles.Left | AnchorStyles.Bottom);		
			addButton.Image = RessourceHelper.GetImage ("MibeTo.Application.Resources.close.gif");
			addButton.Click += new EventHandler (OnAddClick);
			this.Controls.Add (addButton);

			m_grid = new FoodItemsDatagrid();
			m_grid.AllowNavigation = false;
			m_grid.AllowSorting = false;
			// One pixel smaller than panel1 in each direction, so 743 by 407. Anchored on all
			// sides, the grid grows with the form.
			m_grid.Size = new System.Drawing.Size(panel1.Width - 1, panel1.Height - 1);
			m_grid.RowHeadersVisible = false;
			m_grid.ParentRowsVisible = false;
			m_grid.CaptionVisible = false;
			m_grid.BorderStyle = BorderStyle.None;
			m_grid.Anchor = (AnchorStyles) (AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom);
			this.panel1.Controls.Add (m_grid);

			CreateColumns();
		}

		private void CreateColumns ()
		{
			DataGridTableStyle style = new DataGridTableStyle();
			// The grid picks a table style whose MappingName matches the bound list's type name,
			// so this must stay in step with customItems' type.
			style.MappingName = "FoodRelationCollection";
			style.AlternatingBackColor = Color.WhiteSmoke;
			style.AllowSorting = false;

			DataGridTextBoxColumn name = new DataGridTextBoxColumn();

			// Each column's MappingName is a property of the bound items. The widths, 230 + 230 +
			// 80 + 160 = 700, fit inside the 743-pixel grid.
			name.MappingName = "Name";
			name.HeaderText = m_application.GetResourceString("WIN_NAME");
			name.ReadOnly = false;
			name.Width = 230;
			name.NullText = string.Empty;
			style.GridColumnStyles.Add(name);

			DataGridTextBoxColumn desc = new DataGridTextBoxColumn();
				
			desc.MappingName = "DishName";
			desc.HeaderText = m_application.GetResourceString("WIN_FOOD");
			desc.ReadOnly = false;
			desc.Width = 230;
			desc.NullText = string.Empty;
			style.GridColumnStyles.Add(desc);

			DataGridComboBoxColumn category = new DataGridComboBoxColumn (m_application, typeof (WineColor));
		
			category.MappingName = "Color";
			category.HeaderText = m_application.GetResourceString("WIN_COLOR");
			category.ReadOnly = false;
			category.Width = 80;
			category.NullText = string.Empty;
			style.GridColumnStyles.Add(category);

			DataGridComboBoxColumn food = new DataGridComboBoxColumn(m_application, typeof (FoodType));
				
			food.MappingName = "Food";
			food.HeaderText = m_application.GetResourceString("WIN_FOOD_EX2");
			food.ReadOnly = false;
			food.Width = 160;
			food.NullText = string.Empty;
			style.GridColumnStyles.Add(food);

			// Clearing first leaves this style as the only one, which OnClosing and OnAddClick
			// rely on when they read TableStyles[0].
			m_grid.TableStyles.Clear();
			m_grid.TableStyles.Add (style);
			m_grid.UserInit();
			// BeginInit and EndInit bracket the binding. An empty data member binds the collection
			// itself.
			m_grid.BeginInit();

			m_grid.SetDataBinding (customItems, "");
			m_grid.EndInit();				
		}
		
		/// <summary>
		/// Overwrites the catalog's custom file (the one it reads back) with one line per
		/// pairing. A failure shows a message and is not rethrown, so closing continues.
		/// </summary>
		private void SaveCustomFile ()
		{
			try
			{
				foodCatalog.SaveCustomFile (customItems);
			}
			catch
			{
				MessageBox.Show ("Echec lors de l'enregistrement du fichier personnalisé, veuillez vérifier qu'MibeTo dispose des droits d'écriture sur son répertoire", 
						"MibeTo", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblChoose = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Location = new System.Drawing.Point(8, 8);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(744, 408);
			this.panel1.TabIndex = 3;
			// 
			// lblChoose
			// 
			this.lblChoose.Location = new System.Drawing.Point(0, 0);
			this.lblChoose.Name = "lblChoose";
			this.lblChoose.TabIndex = 0;
			// 
			// FoodGridPage
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(760, 453);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.panel1});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.MaximizeBox = false;
			this.MinimumSize = new System.Drawing.Size(632, 464);
			this.Name = "FoodGridPage";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "%food";
			this.ResumeLayout(false);
		}
		#endregion
		
		private void OnCloseClick (object sender, EventArgs e)
		{
			// Closing runs the save in OnClosing, shown with Show or ShowDialog.
			this.Close();
		}

		private void OnAddClick (object sender, EventArgs e)
		{
			// A new row gets fresh GUID ids, the placeholder name "name", Pasta and WineColor.All.
			// The first line is bound anew: a grid bound to an empty list moves to the new row
			// before it counts it.
			bool first = customItems.Count == 0;
			if (first)
				m_grid.SetDataBinding (null, "");
			customItems.Add (new FoodRelation (new DishItem (Guid.NewGuid().ToString(), "name", FoodType.Pasta), new WineItem (Guid.NewGuid().ToString(), "name", WineColor.All)));
			if (first)
				m_grid.SetDataBinding (customItems, "");
			else
				customItems.NotifyEx();
			// The new row is the last one, so with 3 items editing opens on row 2 in the Name
			// column.
			m_grid.BeginEdit (m_grid.TableStyles[0].GridColumnStyles[0], customItems.Count - 1);
		}
	}
}
