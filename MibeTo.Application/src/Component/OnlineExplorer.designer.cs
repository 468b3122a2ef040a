using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using MibeTo.Controls.Helper;

namespace MibeTo.Application.Component
{
	public class OnlineExplorer : UserControl
	{
		#region Variables

		private Label lblTitle;
		private IApplication m_application;
		private Panel panSeeAlso;
		private PictureBox picAds;
		private Label lblAds;

		#endregion

		#region Initialize

		internal OnlineExplorer(IApplication application)
		{
			m_url = string.Empty;
			m_banner = null;
			m_bannerUid = string.Empty;
			components = null;

			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();

			//
			// Ajoute le logo à lblTitle
			//
			m_application = application;
			lblTitle.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.onlineexplorer.gif");

			// Redessine le controle lors du redimensionnement
			SetStyle(ControlStyles.ResizeRedraw, true);

			// Affiche Nos partenaires :
			lblTitle.Text = "         " + application.GetResourceString("EXP_TITLE");
		}

		#endregion

		#region Evenement

		public event EventHandler ClickAds;

		#endregion

		#region Variables

		private string m_url;
		private MibeTo.Messaging.Core.Banner m_banner;
		private string m_bannerUid;
		private Container components;
		#endregion
		internal void SetBanner(MibeTo.Messaging.Core.Banner banner)
		{
			m_banner = banner;
			if (!InvokeRequired)
			{
				this.UpdateData();
			}
			else
			{
				Invoke(new MethodInvoker(this.UpdateData));
			}
		}

		private void FireClick()
		{
			if (ClickAds != null)
				ClickAds(this, EventArgs.Empty);
		}

		public void UpdateData()
		{
			// Update content
			lblAds.Text = m_banner.Title;
			m_bannerUid = m_banner.Uid;

			if (m_banner.IsLoaded)
			{
				picAds.Image = m_banner.Image;
				this.picAds.Cursor = Cursors.Hand;
			}
			else
			{
				picAds.Image = null;
				this.picAds.Cursor = Cursors.Default;
			}
		}

		#region Désallocation générique des ressources
		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose(bool disposing) 
		{
			if (disposing) 
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Code généré par le Concepteur de composants
		/// <summary> 
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.panSeeAlso = new System.Windows.Forms.Panel();
			this.lblAds = new System.Windows.Forms.Label();
			this.picAds = new System.Windows.Forms.PictureBox();
			this.panSeeAlso.SuspendLayout();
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
			this.lblTitle.TabIndex = 2;
			this.lblTitle.Text = "         Nos partenaires";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panSeeAlso
			// 
			this.panSeeAlso.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panSeeAlso.BackColor = System.Drawing.Color.Transparent;
			this.panSeeAlso.Controls.Add(this.lblAds);
			this.panSeeAlso.Controls.Add(this.picAds);
			this.panSeeAlso.Location = new System.Drawing.Point(8, 32);
			this.panSeeAlso.Name = "panSeeAlso";
			this.panSeeAlso.Size = new System.Drawing.Size(240, 392);
			this.panSeeAlso.TabIndex = 4;
			// 
			// lblAds
			// 
			this.lblAds.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblAds.Location = new System.Drawing.Point(16, 0);
			this.lblAds.Name = "lblAds";
			this.lblAds.Size = new System.Drawing.Size(208, 23);
			this.lblAds.TabIndex = 7;
			this.lblAds.Text = "MibeTo Online >>";
			this.lblAds.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblAds.Click += new System.EventHandler(this.lblAds_Click);
			// 
			// picAds
			// 
			this.picAds.Cursor = System.Windows.Forms.Cursors.Default;
			this.picAds.Location = new System.Drawing.Point(16, 24);
			this.picAds.Name = "picAds";
			this.picAds.Size = new System.Drawing.Size(208, 360);
			this.picAds.TabIndex = 6;
			this.picAds.TabStop = false;
			this.picAds.Click += new System.EventHandler(this.picAds_Click);
			// 
			// OnlineExplorer
			// 
			this.Controls.Add(this.panSeeAlso);
			this.Controls.Add(this.lblTitle);
			this.Name = "OnlineExplorer";
			this.Size = new System.Drawing.Size(256, 432);
			this.panSeeAlso.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region PictureBox Event

		private void lblAds_Click(object sender, EventArgs e)
		{
			// Fire event,
			FireClick();
		}

		private void picAds_Click(object sender, EventArgs e)
		{
			// Fire event
			FireClick();
		}

		#endregion
		internal string BannerUid
		{
			get 
			{
				return m_bannerUid; 
			}
		}

		#region Paint panel

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			Rectangle brushBounds = 
				new Rectangle(ClientRectangle.X, ClientRectangle.Y,
				ClientRectangle.Width-1, ClientRectangle.Height-1);

			System.Drawing.Drawing2D.LinearGradientBrush brush =
				new System.Drawing.Drawing2D.LinearGradientBrush(
				brushBounds, AppConstants.START_COLOR, AppConstants.END_COLOR,
				System.Drawing.Drawing2D.LinearGradientMode.Vertical);

			try 
			{
				e.Graphics.FillRectangle(brush, brushBounds);
			}
			finally
			{
				if (brush != null) brush.Dispose();
			}
		}

		/// <summary>
		/// desactive le paint du background
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent) {}

		#endregion
	}
}
