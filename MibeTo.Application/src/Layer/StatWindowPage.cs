/*
 * Shows a resizable window for one chart below a gray command-bar panel with an orange divider
 * line. When a chart is given, a chart component fills the rest of the window and a context menu
 * entry copies it to the clipboard as a bitmap. GetBitmap gives that image to callers, or null
 * when the form was created without a chart.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using MibeTo.Controls;
using MibeTo.Food;
using MibeTo.Application.Charting;
using MibeTo.Controls.Helper;

namespace MibeTo.Application.Layer
{
	/// <summary>
	/// Description résumée de StatWindowPage.
	/// </summary>
	public class StatWindowPage : System.Windows.Forms.Form
	{
		private IApplication m_application;
		internal System.Windows.Forms.Panel panCommandBars;
	/// <summary>
	/// Variable nécessaire au concepteur.
	/// </summary>
		private System.ComponentModel.Container components = null;
		private Chart m_chart = null;
		private ContextMenu context = new ContextMenu();
		private ChartComponent chartComponent = null;
		
		/// <summary>
		/// InitializeComponent must run before CreateControls, which positions controls from
		/// panCommandBars.Bottom.
		/// </summary>
		internal StatWindowPage(IApplication application, Chart chart)
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();
			m_application = application;
			m_chart = chart;
			CreateControls();
			ApplicationHelper.SetIcon(this);
			this.Text = string.Empty;
		}
		
		
		private void CreateControls() {
			// le chart
			if (IsValidChart()) {
				// The chart starts 9 pixels under the command panel (26+9=35) and is anchored on
				// all sides so it follows window resizing.
				this.chartComponent = new MibeTo.Application.Charting.ChartComponent(new ChartRenderer(), m_chart);
				this.chartComponent.Location = new Point(5, this.panCommandBars.Bottom + 9);
				this.chartComponent.Size = new Size(this.Width - 20, this.Height - 80);
				this.chartComponent.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;
				this.Controls.Add(this.chartComponent);
			
				// le menu contextuel
				MenuItem copy = new MenuItem(m_application.GetResourceString("GWS_MENU_COPY"));
				this.context.MenuItems.Add(copy);
				copy.Click += new EventHandler(OnCopyImageClick);
				this.chartComponent.ContextMenu = context;
			}

			// The 1-pixel divider is added even without a chart, 4 pixels under the command panel
			// (y=30).
			MibeTo.Controls.OCLine line = new MibeTo.Controls.OCLine();
			line.BackColor = Color.Orange;
			line.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
			line.Location = new Point(0, this.panCommandBars.Bottom + 4);
			line.Size = new Size(this.Width, 1);
			this.Controls.Add(line);
		}
		
		
		/// <summary>
		/// Any exception while rendering or copying is swallowed, so a failed copy does nothing.
		/// </summary>
		private void OnCopyImageClick(object sender, EventArgs e) {
			try {
				Clipboard.SetDataObject(this.chartComponent.ChartToBitmap());
			}
			catch {}
		}
		
		
		
		private bool IsValidChart() {
			if (this.m_chart == null) {
				return false;
			}
			return true;
		}
		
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

		
		/// <summary>
		/// Returns null when no chart component was created.
		/// </summary>
		internal Bitmap GetBitmap() {
			// renvoi l'image du chart
			if (this.chartComponent != null) {
				return this.chartComponent.ChartToBitmap();
			}
			return null;
		}

		
		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.panCommandBars = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// panCommandBars
			// 
			this.panCommandBars.BackColor = System.Drawing.Color.Gray;
			this.panCommandBars.Dock = System.Windows.Forms.DockStyle.Top;
			this.panCommandBars.Location = new System.Drawing.Point(0, 0);
			this.panCommandBars.Name = "panCommandBars";
			this.panCommandBars.Size = new System.Drawing.Size(354, 26);
			this.panCommandBars.TabIndex = 7;
			// 
			// StatWindowPage
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(354, 368);
			this.Controls.Add(this.panCommandBars);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.MaximizeBox = false;
			this.MinimumSize = new System.Drawing.Size(362, 402);
			this.Name = "StatWindowPage";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Statistiques....";
			this.ResumeLayout(false);

		}
		#endregion

		
	}
}
