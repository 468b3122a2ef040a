/*
 * Modal dialog that lists the caller's wines in a GWSListBox and lets the user choose one. The
 * Select button and the Enter key set DialogResult to OK, while Cancel and Escape set it to
 * Cancel, which closes the form. After that the caller reads SelectedPrice, which is 0 when no row
 * is selected. Texts and icons come from the application's resources.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using MibeTo.Controls;
using MibeTo.Controls.Helper;

namespace MibeTo.Application
{
	/// <summary>
    /// Classe permettant la selection d'un prix pour un vin
	/// </summary>
	public class GWSPriceSelect : System.Windows.Forms.Form
	{
		#region Designer Type Component

		private IApplication m_app = null;
		private ArrayList wines = null;
		private MibeTo.Controls.OCButton cancel;
		private MibeTo.Controls.OCButton apply;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Created with the field and added to the form after InitializeComponent. It is then sized
		/// to the form's Width minus 10 and Height minus 40 (17 + 23).
		/// </summary>
		private GWSListBox listBox = new GWSListBox();

		#endregion
		
		#region Constructor
		/// <summary>
		/// Construct
		/// </summary>
		/// <param name="app"></param>
		/// <param name="wines"></param>
		public GWSPriceSelect(IApplication app, ArrayList wines)
		{
			// Both arguments are required: m_app supplies the texts and wines becomes the list's
			// data source.
			if(app == null) 
				throw new ArgumentNullException("app");
			
			if(wines == null)
				throw new ArgumentNullException("wines");
			
			m_app = app;
			this.wines = wines;

			InitializeComponent();
						
			listBox.Location = new Point(0,0);
			listBox.Size = new Size(this.Width - 10,this.Height - (17 + 23));
			Controls.Add(listBox);
			
			this.cancel.Click +=new EventHandler(OnCancel);
			this.apply.Click +=new EventHandler(OnApply);

			ApplicationHelper.SetIcon(this);

			// KeyPreview lets the form see Enter and Escape before the focused list box does.
			this.KeyPreview = true;
			this.KeyDown +=new KeyEventHandler(OnKeyDownEx);

			PerformTranslation();
			Bind();
		} 
		#endregion

		#region Private Member
		
		private void PerformTranslation()
		{
			apply.Text = m_app.GetResourceString("BTN_SELECT");
			cancel.Text = m_app.GetResourceString("BTN_CANCEL");
			this.Text = m_app.GetResourceString("GWS_HDLE_RESP");
			cancel.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.wcancel.gif");
			apply.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.update.gif");
		}

        /// <summary>
        /// Effectue la liaison des données
        /// </summary>
		private void Bind()
        {
            // Each element is later cast to GWSWine in SelectedPrice, so the list must hold only
            // GWSWine objects.
            this.listBox.DataSource = this.wines;
        }
        #endregion
		
		#region GWS Helper
		public float SelectedPrice
		{
			get
			{
				// SelectedIndex is -1 when nothing is chosen; in that case the price is 0, the
				// same value a wine priced 0 would give.
				if(this.listBox.SelectedIndex > -1)
					return ((GWSWine)this.listBox.SelectedItem).Price;
				
				return 0;
			}
		}
		#endregion
		
		#region Class Implementation
		#region Dispose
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
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.apply = new MibeTo.Controls.OCButton();
			this.cancel = new MibeTo.Controls.OCButton();
			this.SuspendLayout();
			// 
			// apply
			// 
			this.apply.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.apply.BackColor = System.Drawing.Color.Transparent;
			this.apply.Cursor = System.Windows.Forms.Cursors.Hand;
			this.apply.DialogResult = System.Windows.Forms.DialogResult.None;
			this.apply.Image = null;
			this.apply.Location = new System.Drawing.Point(200, 248);
			this.apply.Name = "apply";
			this.apply.Size = new System.Drawing.Size(120, 24);
			this.apply.TabIndex = 9;
			this.apply.Text = "Selectionner";
			// 
			// cancel
			// 
			this.cancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.cancel.BackColor = System.Drawing.Color.Transparent;
			this.cancel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cancel.DialogResult = System.Windows.Forms.DialogResult.None;
			this.cancel.Image = null;
			this.cancel.Location = new System.Drawing.Point(338, 248);
			this.cancel.Name = "cancel";
			this.cancel.Size = new System.Drawing.Size(80, 24);
			this.cancel.TabIndex = 10;
			this.cancel.Text = "Annuler";
			// 
			// GWSPriceSelect
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(426, 279);
			this.Controls.Add(this.apply);
			this.Controls.Add(this.cancel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GWSPriceSelect";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "$checkedlistboxtitle";
			this.ResumeLayout(false);

		}
		#endregion
	
		#region Event Sinks
		private void OnCancel(object sender, EventArgs e)
		{
			// Setting DialogResult on a modal form closes it.
			this.DialogResult = DialogResult.Cancel;
		}
		private void OnApply(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}
		/// <summary>
		/// Enter goes through OnApply, and Escape sets Cancel directly. Every other key is left to
		/// the focused control.
		/// </summary>
		private void OnKeyDownEx(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter)
			{	
				OnApply(this, System.EventArgs.Empty);
			}
			else
			{
				if(e.KeyCode == Keys.Escape)
				{
					this.DialogResult = DialogResult.Cancel;
				}
			}
		}

        #endregion 

		#endregion
	}
}
