/*
 * Lists the open table and notes windows that implement ITableWindow, tables first, and preselects
 * the window the wrapper already holds. Bind runs once, from the constructor, after the designer
 * controls exist. A later pick in the list is stored in the wrapper's SelectedWindow, and then
 * SelectWindow is raised so the wizard can react.
 */
namespace MibeTo.Application.Wizard
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Première étape de l'assistant du rapport en grille : l'utilisateur choisit, parmi les
	/// fenêtres table ouvertes (tables des vins, notes de dégustation), celle dont le rapport
	/// reprend les lignes et les filtres. Le choix va dans le wrapper, puis SelectWindow est levé.
	/// </summary>
	internal class WelcomeGridReportControl : System.Windows.Forms.UserControl
	{
		#region Events
		public event EventHandler SelectWindow;
		#endregion

		#region Controls
		private System.Windows.Forms.Label lblWelcome;
		private System.Windows.Forms.ListBox lstWindows;
		#endregion

		#region Private members
		private GridReportWrapper grw;
		private System.ComponentModel.Container components = null;
		#endregion

		#region Constructor
		public WelcomeGridReportControl(GridReportWrapper wrapper)
		{
			InitializeComponent();

			if (wrapper == null)
				throw new ArgumentNullException("wrapper");

			grw = wrapper;
			Bind();
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Liste les fenêtres table ouvertes, la fenêtre déjà choisie sélectionnée.
		/// </summary>
		private void Bind()
		{
			lstWindows.Items.Clear();
			AddWindows(WindowType.Table);
			AddWindows(WindowType.Notes);

			// When no table window is open, the label says so and the list stays empty, so
			// SelectWindow can never be raised from this step.
			if (lstWindows.Items.Count == 0)
			{
				lblWelcome.Text = grw.Application.GetResourceString("WZD_GRW_NO_TABLE");
			}
			else
			{
				lblWelcome.Text = grw.Application.GetResourceString("WZD_GRW_STEP1");
				if (grw.SelectedWindow != null)
					lstWindows.SelectedItem = grw.SelectedWindow;
			}
			// The handler is attached only after the preselection above, so restoring the earlier
			// choice neither writes back to the wrapper nor raises SelectWindow.
			lstWindows.SelectedIndexChanged += new EventHandler(OnSelectWindow);
		}

		private void AddWindows(WindowType type)
		{
			WindowsCollection windows = grw.Application.Windows.GetWindows(type);
			for (int i = 0; i < windows.Count; i++)
			{
				// Only ITableWindow windows are listed, because OnSelectWindow casts the selected
				// item to that interface.
				if (windows[i] is ITableWindow)
					lstWindows.Items.Add(windows[i]);
			}
		}
		#endregion

		#region Protected methods
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.lblWelcome = new System.Windows.Forms.Label();
			this.lstWindows = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// lblWelcome
			// 
			this.lblWelcome.Location = new System.Drawing.Point(8, 8);
			this.lblWelcome.Name = "lblWelcome";
			this.lblWelcome.Size = new System.Drawing.Size(472, 48);
			this.lblWelcome.TabIndex = 0;
			this.lblWelcome.Text = "#choisir une table";
			this.lblWelcome.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lstWindows
			// 
			this.lstWindows.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lstWindows.DisplayMember = "Caption";
			this.lstWindows.Location = new System.Drawing.Point(8, 64);
			this.lstWindows.Name = "lstWindows";
			this.lstWindows.Size = new System.Drawing.Size(472, 184);
			this.lstWindows.TabIndex = 1;
			// 
			// WelcomeGridReportControl
			// 
			this.Controls.Add(this.lstWindows);
			this.Controls.Add(this.lblWelcome);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "WelcomeGridReportControl";
			this.Size = new System.Drawing.Size(488, 272);
			this.ResumeLayout(false);
		}
		#endregion

		#region Event Handlers
		private void OnSelectWindow(object sender, EventArgs e)
		{
			grw.SelectedWindow = (ITableWindow)lstWindows.SelectedItem;

			if (SelectWindow != null)
				SelectWindow(this, EventArgs.Empty);
		}
		#endregion
	}
}
