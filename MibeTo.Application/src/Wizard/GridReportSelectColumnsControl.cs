/*
 * Lets the user choose which grid columns a report shows and what share of the width each takes.
 * The left list holds the wrapper's available column names, and the right list holds its selected
 * GridColumnPref entries. Each button handler changes the wrapper's SelectedColumns or one entry,
 * then calls Bind to rebuild both lists from the wrapper, so the wrapper stays the only source of
 * the data. The percent box writes the selected entry's Percent when focus leaves it, and the
 * read-only box shows 100 minus the sum of all Percent values.
 */
using System;
using System.Drawing;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using MibeTo.Controls;

namespace MibeTo.Application.Wizard
{
	internal class GridReportSelectColumnsControl : UserControl
	{
		#region fields

		#region controls

		private Label label2;
		private Label label1;
		private OCButton btnDown;
		private OCButton btnUp;
		private OCButton btnRemove;
		private OCButton btnAdd;
		private ListBox lst2;
		private ListBox lst1;
		private OCTextBox percent;
		private OCTextBox availablespace;
		private Label percentLabel;
		private Label availablePercentLabel;

		#endregion

		/// <summary>
		/// Shared report model. The lists are only views of its AvailableColumns and
		/// SelectedColumns, so every change goes to it before Bind runs.
		/// </summary>
		private GridReportWrapper grw;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		

		#endregion


		#region constructors

		public GridReportSelectColumnsControl(GridReportWrapper wrapper)
		{
			InitializeComponent();

			// Checked before SetStringResources and Bind, because both of them dereference grw.
			if (wrapper == null) throw new ArgumentNullException("wrapper");
			grw = wrapper;
			this.SetStringResources(grw.Application);
			this.Bind();
		}

		#endregion

		private void SetStringResources(IApplication application)
		{
			this.btnAdd.Text = application.GetResourceString("PERSO_ADD");
			this.btnDown.Text = application.GetResourceString("PERSO_DOWN");
			this.btnRemove.Text = application.GetResourceString("PERSO_REMOVE");
			this.btnUp.Text = application.GetResourceString("PERSO_UP");
			this.label1.Text = application.GetResourceString("PERSO_HIDE");
			this.label2.Text = application.GetResourceString("PERSO_SHOW");

			this.percentLabel.Text = application.GetResourceString("GRID_REPORT_PERCENT");
			this.availablePercentLabel.Text = application.GetResourceString("GRID_REPORT_AVAILABLE");

		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region methods

		/// <summary>
		/// Rebuilds both lists from the wrapper, restores each list's selection by matching name,
		/// and recomputes the free space. OnSelectColumn is detached during the rebuild so that
		/// Clear and the refill do not blank the percent box, and it is reattached at the end.
		/// </summary>
		private void Bind()
		{
			//backup of selected items to reselect after binding
			lst2.SelectedIndexChanged -= new EventHandler(this.OnSelectColumn);
			string lst1Selected = null;
			if(lst1.SelectedItem != null)
				lst1Selected = lst1.SelectedItem.ToString();
			string lst2Selected = null;
			if(lst2.SelectedItem != null)
				lst2Selected = ((GridColumnPref)lst2.SelectedItem).Name;

			lst1.BeginUpdate();
			lst1.Items.Clear();
			StringCollection available = grw.AvailableColumns;
			for (int i=0;i<available.Count;i++)
			{
				lst1.Items.Add(available[i]);
				//select the item again?
				if(lst1Selected == available[i])
				{
					lst1.SelectedIndex = i;
				}
			}
			lst1.EndUpdate();

			int used = 0;
			lst2.BeginUpdate();
			lst2.Items.Clear();
			GridColumnPrefCollection selected = grw.SelectedColumns;
			for (int i=0;i<selected.Count;i++)
			{
				lst2.Items.Add(selected[i]);
				// If several entries share the name, the last one stays selected, because the loop
				// keeps going after a match.
				if(selected[i].Name == lst2Selected)
				{
					lst2.SelectedIndex = i;
					this.percent.Text = selected[i].Percent.ToString();
				}
				used += selected[i].Percent;
			}
			lst2.EndUpdate();
			// Example: Percents of 30, 50 and 10 give used = 90, so the box shows 10. A sum above
			// 100 shows a negative number.
			this.availablespace.Text = (100 - used).ToString();
			lst2.SelectedIndexChanged += new EventHandler(this.OnSelectColumn);
		}
		#endregion methods

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.btnDown = new MibeTo.Controls.OCButton();
			this.btnUp = new MibeTo.Controls.OCButton();
			this.btnRemove = new MibeTo.Controls.OCButton();
			this.btnAdd = new MibeTo.Controls.OCButton();
			this.lst2 = new System.Windows.Forms.ListBox();
			this.lst1 = new System.Windows.Forms.ListBox();
			this.percentLabel = new System.Windows.Forms.Label();
			this.percent = new MibeTo.Controls.OCTextBox();
			this.availablePercentLabel = new System.Windows.Forms.Label();
			this.availablespace = new MibeTo.Controls.OCTextBox();
			this.SuspendLayout();
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(248, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(144, 23);
			this.label2.TabIndex = 17;
			this.label2.Text = "Colonnes affichées";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(144, 23);
			this.label1.TabIndex = 16;
			this.label1.Text = "Colonnes disponibles";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnDown
			// 
			this.btnDown.BackColor = System.Drawing.Color.Transparent;
			this.btnDown.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnDown.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnDown.Image = null;
			this.btnDown.Location = new System.Drawing.Point(400, 128);
			this.btnDown.Name = "btnDown";
			this.btnDown.Size = new System.Drawing.Size(80, 23);
			this.btnDown.TabIndex = 19;
			this.btnDown.Text = "Descendre";
			this.btnDown.Click += new System.EventHandler(this.OnMoveToBottom);
			// 
			// btnUp
			// 
			this.btnUp.BackColor = System.Drawing.Color.Transparent;
			this.btnUp.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnUp.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnUp.Image = null;
			this.btnUp.Location = new System.Drawing.Point(400, 80);
			this.btnUp.Name = "btnUp";
			this.btnUp.Size = new System.Drawing.Size(80, 23);
			this.btnUp.TabIndex = 18;
			this.btnUp.Text = "Monter";
			this.btnUp.Click += new System.EventHandler(this.OnMoveToTopClick);
			// 
			// btnRemove
			// 
			this.btnRemove.BackColor = System.Drawing.Color.Transparent;
			this.btnRemove.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnRemove.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnRemove.Image = null;
			this.btnRemove.Location = new System.Drawing.Point(158, 128);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(88, 23);
			this.btnRemove.TabIndex = 14;
			this.btnRemove.Text = "<- Supprimer";
			this.btnRemove.Click += new System.EventHandler(this.OnRemoveClick);
			// 
			// btnAdd
			// 
			this.btnAdd.BackColor = System.Drawing.Color.Transparent;
			this.btnAdd.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnAdd.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnAdd.Image = null;
			this.btnAdd.Location = new System.Drawing.Point(158, 80);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(88, 23);
			this.btnAdd.TabIndex = 13;
			this.btnAdd.Text = "Ajouter ->";
			this.btnAdd.Click += new System.EventHandler(this.OnAddClick);
			// 
			// lst2
			// 
			this.lst2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lst2.Location = new System.Drawing.Point(248, 32);
			this.lst2.Name = "lst2";
			this.lst2.Size = new System.Drawing.Size(144, 171);
			this.lst2.TabIndex = 15;
			// 
			// lst1
			// 
			this.lst1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lst1.Location = new System.Drawing.Point(8, 32);
			this.lst1.Name = "lst1";
			this.lst1.Size = new System.Drawing.Size(144, 210);
			this.lst1.TabIndex = 12;
			// 
			// percentLabel
			// 
			this.percentLabel.Location = new System.Drawing.Point(240, 208);
			this.percentLabel.Name = "percentLabel";
			this.percentLabel.Size = new System.Drawing.Size(128, 24);
			this.percentLabel.TabIndex = 20;
			this.percentLabel.Text = "%taille en pourcentage";
			this.percentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// percent
			// 
			this.percent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.percent.DetectUrl = false;
			this.percent.Location = new System.Drawing.Point(368, 208);
			this.percent.MaxLength = 3;
			this.percent.Name = "percent";
			this.percent.Size = new System.Drawing.Size(36, 20);
			this.percent.TabIndex = 21;
			this.percent.Text = "";
			this.percent.Leave += new System.EventHandler(this.OnSelectPercent);
			// 
			// availablePercentLabel
			// 
			this.availablePercentLabel.Location = new System.Drawing.Point(240, 232);
			this.availablePercentLabel.Name = "availablePercentLabel";
			this.availablePercentLabel.Size = new System.Drawing.Size(128, 24);
			this.availablePercentLabel.TabIndex = 22;
			this.availablePercentLabel.Text = "%espace disponible";
			this.availablePercentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// availablespace
			// 
			this.availablespace.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.availablespace.DetectUrl = false;
			this.availablespace.Location = new System.Drawing.Point(368, 232);
			this.availablespace.MaxLength = 3;
			this.availablespace.Name = "availablespace";
			this.availablespace.ReadOnly = true;
			this.availablespace.Size = new System.Drawing.Size(36, 20);
			this.availablespace.TabIndex = 23;
			this.availablespace.Text = "";
			// 
			// GridReportSelectColumnsControl
			// 
			this.Controls.Add(this.availablespace);
			this.Controls.Add(this.availablePercentLabel);
			this.Controls.Add(this.percent);
			this.Controls.Add(this.percentLabel);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnDown);
			this.Controls.Add(this.btnUp);
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.lst2);
			this.Controls.Add(this.lst1);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "GridReportSelectColumnsControl";
			this.Size = new System.Drawing.Size(488, 272);
			this.ResumeLayout(false);

		}
		#endregion Component Designer generated code

		#region events
		private void OnAddClick(object sender, EventArgs e)
		{
			if (lst1.SelectedIndex > -1)
			{
				// New entries start at 10 percent. After Bind lists the entry, selecting it fires
				// the reattached OnSelectColumn, which fills the percent box.
				GridColumnPref p = new GridColumnPref(lst1.SelectedItem.ToString(), 10);
				grw.SelectedColumns.Add(p);
				this.Bind();
				//check if this item is the one that fits the column preference, then select it
				lst2.SelectedItem = p;
			}
		}

		private void OnRemoveClick(object sender, EventArgs e)
		{
			if (lst2.SelectedIndex > -1)
			{
				GridColumnPref p = (GridColumnPref)lst2.SelectedItem;
				grw.SelectedColumns.Remove(p);
				this.Bind();
			}
		}

		private void OnMoveToTopClick(object sender, EventArgs e)
		{
			if (lst2.SelectedIndex > -1)
			{
				GridColumnPref p = (GridColumnPref)lst2.SelectedItem;
				// Bind afterwards reloads the order from the wrapper and reselects the entry by
				// name.
				p.MoveToTop();
				this.Bind();
			}
		}

		private void OnMoveToBottom(object sender, EventArgs e)
		{
			if (lst2.SelectedIndex > -1)
			{
				GridColumnPref p = (GridColumnPref)lst2.SelectedItem;
				p.MoveToBottom();
				this.Bind();
			}
		}

		/// <summary>
		/// Runs when the percent box loses focus. Only a parsed value from 0 to 100 is stored, and
		/// storing it is followed by a free-space refresh. Either way the box is rewritten with the
		/// stored Percent, so an entry such as 150 reverts to the old value.
		/// </summary>
		private void OnSelectPercent(object sender, EventArgs e)
		{
			int selectedIndex = lst2.SelectedIndex;
			if(selectedIndex == -1) return;
			////commit change
			GridColumnPref pref = (GridColumnPref)lst2.SelectedItem;
			int newPercent = Utility.TryParse(percent.Text,10);
			if(newPercent >= 0 & newPercent <= 100)
			{
				pref.Percent = newPercent;
				CalculateSpaceUsed();
			}
			percent.Text = pref.Percent.ToString();
		}

		/// <summary>
		/// Computes the same sum as Bind. It is used when only one Percent changed, so the lists
		/// need no rebuild.
		/// </summary>
		private void CalculateSpaceUsed()
		{
			int used = 0;
			GridColumnPrefCollection selected = grw.SelectedColumns;
			for (int i=0;i<selected.Count;i++)
			{
				used += selected[i].Percent;
			}
			availablespace.Text = (100 - used).ToString();
		}

		/// <summary>
		/// Copies the highlighted entry's Percent into the box, or clears the box when nothing is
		/// selected.
		/// </summary>
		private void OnSelectColumn(object sender, EventArgs e)
		{
			int selectedIndex = lst2.SelectedIndex;
			if(selectedIndex == -1) 
			{
				this.percent.Text = string.Empty;
				return;
			}
			GridColumnPref pref = (GridColumnPref)lst2.SelectedItem;
			this.percent.Text = pref.Percent.ToString();
		}

		#endregion
	}
}
