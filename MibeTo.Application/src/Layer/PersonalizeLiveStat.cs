/*
 * InitializeComponent builds the controls with designer texts. SetStringResources then replaces
 * those texts with resource strings, and FillList loads the check boxes. Cancel leaves every
 * item's Enabled untouched and only sets DialogResult.Cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using MibeTo.Controls;
using MibeTo.Controls.Helper;

namespace MibeTo.Application.Layer
{
	/// <summary>
	/// Choix des statistiques affichées : one check box per smart item. Applying writes each
	/// item's Enabled, saves the items and asks the statistics for new charts; cancelling changes
	/// nothing.
	/// </summary>
	public class PersonalizeLiveStat : Form
	{
		private Label lblDescription;
		private CheckedListBox lstStats;
		private OCButton btnApply;
		private OCButton btnCancel;
		private System.ComponentModel.Container components = null;

		private IApplication m_application = null;

		public PersonalizeLiveStat(IApplication application)
		{
			// Checked before InitializeComponent, so no controls are created for a null
			// application.
			if (application == null)
			{
				throw new ArgumentNullException("application");
			}

			InitializeComponent();

			// Set before SetStringResources and FillList, which both read it.
			m_application = application;
			SetStringResources();
			FillList();
		}

		private void SetStringResources()
		{
			ApplicationHelper.SetIcon(this);
			this.Text = m_application.GetResourceString("CONF_LIVESTATS");
			this.lblDescription.Text = m_application.GetResourceString("EXP_LIVESTATS_DESC");
			this.btnApply.Text = m_application.GetResourceString("BTN_APPLY");
			this.btnApply.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.apply.gif");
			this.btnCancel.Text = m_application.GetResourceString("BTN_CANCEL");
			this.btnCancel.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.wcancel.gif");
		}

		/// <summary>
		/// The list holds the smart items themselves, in their order, so index i of the list is
		/// item i of the collection; each shows its Name.
		/// </summary>
		private void FillList()
		{
			SmartItemCollection items = m_application.SmartItemManager.SmartItems;
			for (int i = 0; i < items.Count; i++)
			{
				this.lstStats.Items.Add(items[i], items[i].Enabled);
			}
		}

		private void btnApply_Click(object sender, EventArgs e)
		{
			// Relies on FillList's index mapping: check state i is written to item i.
			for (int i = 0; i < this.lstStats.Items.Count; i++)
			{
				((SmartItem)this.lstStats.Items[i]).Enabled = this.lstStats.GetItemChecked(i);
			}
			// Saves only after every Enabled flag has been written.
			m_application.SmartItemManager.Save();

			// The charts on screen follow the new choice at once.
			LiveStatsWindow window = m_application.GetWindow(WindowType.LiveStats) as LiveStatsWindow;
			// The cast gives null when no LiveStats window is returned or it is of another type.
			// Only an active window is refreshed.
			if (window != null && window.Active)
			{
				window.FireUpdate();
			}

			// Tells the caller of ShowDialog that the choice was applied.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Components are only released when called from Dispose; base.Dispose always runs.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Code généré par le Concepteur Windows Form
		private void InitializeComponent()
		{
			this.lblDescription = new System.Windows.Forms.Label();
			this.lstStats = new System.Windows.Forms.CheckedListBox();
			this.btnApply = new MibeTo.Controls.OCButton();
			this.btnCancel = new MibeTo.Controls.OCButton();
			this.SuspendLayout();
			// 
			// lblDescription
			// 
			this.lblDescription.Location = new System.Drawing.Point(8, 8);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(296, 32);
			this.lblDescription.TabIndex = 0;
			this.lblDescription.Text = "Les chiffres de votre cave en graphiques.";
			// 
			// lstStats
			// 
			this.lstStats.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lstStats.CheckOnClick = true;
			this.lstStats.IntegralHeight = false;
			this.lstStats.Location = new System.Drawing.Point(8, 44);
			this.lstStats.Name = "lstStats";
			this.lstStats.Size = new System.Drawing.Size(296, 260);
			this.lstStats.TabIndex = 1;
			// 
			// btnApply
			// 
			this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnApply.Location = new System.Drawing.Point(128, 314);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(84, 24);
			this.btnApply.TabIndex = 2;
			this.btnApply.Text = "Appliquer";
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(220, 314);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(84, 24);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Annuler";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// PersonalizeLiveStat
			// 
			this.AcceptButton = this.btnApply;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(312, 346);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnApply);
			this.Controls.Add(this.lstStats);
			this.Controls.Add(this.lblDescription);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PersonalizeLiveStat";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Personnaliser le comportement";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
