/*
 * Administration start form: the constructor builds the designer layout, fills the five Category
 * tiles with embedded images and localized text, then loads a background image painted under every
 * control. Clicking a tile runs a macro held by the application, a command found by name, or a
 * modal colour-preference dialog owned by the application's parent window. The four designer
 * labels keep images, text and handlers but are hidden and placed off the left edge, so only the
 * tiles are visible.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;

using MibeTo.Controls.Helper;
using MibeTo.Controls;

namespace MibeTo.Application.Layer
{
	/// <summary>
	/// Summary description for StartPageAdministration.
	/// </summary>
	public class StartPageAdministration : System.Windows.Forms.Form
	{
		private const string SPACE = "               ";

		/// <summary>
		/// All four labels are set Visible = false and sit at x = -360 with width 424, so even when
		/// shown only their rightmost 64 pixels would fall inside the client area.
		/// </summary>
		private System.Windows.Forms.Label lblList;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lblLegend;

		private IApplication m_application = null;
		/// <summary>
		/// The designer leaves Image null and Title and Description empty; SetResourceString fills
		/// all three for each tile.
		/// </summary>
		private MibeTo.Controls.Category catList;
		private MibeTo.Controls.Category catRack;
		private MibeTo.Controls.Category catLegend;
		private MibeTo.Controls.Category catSystemColors;
		private MibeTo.Controls.Category catMap;
		/// <summary>
		/// Kept for the form's lifetime so OnPaintBackground can redraw it on every repaint without
		/// loading it again.
		/// </summary>
		private System.Drawing.Image backgroundImage;
		/// <summary> 
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.Container components = null;

		internal StartPageAdministration(IApplication application)
		{
			// Must run first: SetResourceString and the Click wiring below both use the Category
			// controls created here, and would throw NullReferenceException on null fields.
			InitializeComponent();
			this.m_application = application;
			// Needs m_application, so it must come after the assignment above.
			this.SetResourceString();
			ApplicationHelper.SetIcon(this);
			// Loaded inside the constructor, before the form can be shown, so the first background
			// paint already has the image.
			this.backgroundImage = MibeTo.Controls.Helper.RessourceHelper.GetImage ("MibeTo.Application.Resources.backform.gif");

			// catList and catRack get their Click handlers in InitializeComponent. Adding them
			// here as well would run each handler twice.
			this.catLegend.Click +=new EventHandler(this.catLegend_Click);
			this.catMap.Click +=new EventHandler(this.OnAdminMapClick);
			this.catSystemColors.Click +=new EventHandler(this.OnSelectSystemColorsClick);
		}
		
		/// <summary>
		/// Each tile reads one key pair, a title key and the same key with _SUB for its
		/// description; for example catRack uses ADM_PGE_RACK and ADM_PGE_RACK_SUB. Images are
		/// looked up by their full embedded resource name.
		/// </summary>
		private void SetResourceString ()
		{
			this.Text = m_application.GetResourceString ("ADM_PGE_TITLE");

			catRack.Image = MibeTo.Controls.Helper.RessourceHelper.GetImage("MibeTo.Application.Resources.admrack.gif");
			catMap.Image = MibeTo.Controls.Helper.RessourceHelper.GetImage("MibeTo.Application.Resources.admmap.gif");
			catList.Image = MibeTo.Controls.Helper.RessourceHelper.GetImage("MibeTo.Application.Resources.admlist.gif");
			catLegend.Image = MibeTo.Controls.Helper.RessourceHelper.GetImage("MibeTo.Application.Resources.admlegend.gif");
			catSystemColors.Image = MibeTo.Controls.Helper.RessourceHelper.GetImage("MibeTo.Application.Resources.admcolor.gif");

			catRack.Title = m_application.GetResourceString ("ADM_PGE_RACK");
			catList.Title = m_application.GetResourceString ("ADM_PGE_LIST");
			catLegend.Title = m_application.GetResourceString ("ADM_PGE_LEGEND");

			catRack.Description = m_application.GetResourceString ("ADM_PGE_RACK_SUB");
			catList.Description = m_application.GetResourceString ("ADM_PGE_LIST_SUB");
			catLegend.Description = m_application.GetResourceString ("ADM_PGE_LEGEND_SUB");

			catSystemColors.Title = m_application.GetResourceString ("ADM_SYS_LEGEND");
			catSystemColors.Description = m_application.GetResourceString ("ADM_SYS_LEGEND_SUB");

			catMap.Title = m_application.GetResourceString ("ADM_MAP_LEGEND");
			catMap.Description = m_application.GetResourceString ("ADM_MAP_LEGEND_SUB");
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// InitializeComponent never assigns components, so it stays null and the work here is
			// left to base.Dispose.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			base.OnPaintBackground (pevent);

			// A missing resource only leaves the plain white BackColor.
			if (this.backgroundImage != null)
			{
				// Drawn after the base call so it covers BackColor. It is drawn at its natural
				// size from the top-left corner, without scaling.
				pevent.Graphics.DrawImage(this.backgroundImage, 0, 0);
			}	
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StartPageAdministration));
			this.lblList = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.lblLegend = new System.Windows.Forms.Label();
			this.catList = new MibeTo.Controls.Category();
			this.catRack = new MibeTo.Controls.Category();
			this.catLegend = new MibeTo.Controls.Category();
			this.catSystemColors = new MibeTo.Controls.Category();
			this.catMap = new MibeTo.Controls.Category();
			this.SuspendLayout();
			// 
			// lblList
			// 
			this.lblList.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lblList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblList.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblList.Image = ((System.Drawing.Image)(resources.GetObject("lblList.Image")));
			this.lblList.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblList.Location = new System.Drawing.Point(-360, 80);
			this.lblList.Name = "lblList";
			this.lblList.Size = new System.Drawing.Size(424, 48);
			this.lblList.TabIndex = 2;
			this.lblList.Text = "               Gestion des listes (pays, régions, cépages...)";
			this.lblList.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblList.Visible = false;
			this.lblList.Click += new System.EventHandler(this.lblList_Click);
			// 
			// label2
			// 
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label2.Cursor = System.Windows.Forms.Cursors.Hand;
			this.label2.Image = ((System.Drawing.Image)(resources.GetObject("label2.Image")));
			this.label2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label2.Location = new System.Drawing.Point(-360, 144);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(424, 48);
			this.label2.TabIndex = 3;
			this.label2.Text = "               Gestion des emplacements";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label2.Visible = false;
			this.label2.Click += new System.EventHandler(this.label2_Click);
			// 
			// label3
			// 
			this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label3.Enabled = false;
			this.label3.Image = ((System.Drawing.Image)(resources.GetObject("label3.Image")));
			this.label3.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label3.Location = new System.Drawing.Point(-360, 272);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(424, 48);
			this.label3.TabIndex = 4;
			this.label3.Text = "               Options avancées (sécurité, reporting...)";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label3.Visible = false;
			// 
			// lblLegend
			// 
			this.lblLegend.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblLegend.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblLegend.Image = ((System.Drawing.Image)(resources.GetObject("lblLegend.Image")));
			this.lblLegend.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblLegend.Location = new System.Drawing.Point(-360, 208);
			this.lblLegend.Name = "lblLegend";
			this.lblLegend.Size = new System.Drawing.Size(424, 48);
			this.lblLegend.TabIndex = 5;
			this.lblLegend.Text = "               Gestion des légendes";
			this.lblLegend.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblLegend.Visible = false;
			this.lblLegend.Click += new System.EventHandler(this.lblLegend_Click);
			// 
			// catList
			// 
			this.catList.Cursor = System.Windows.Forms.Cursors.Hand;
			this.catList.Description = "";
			this.catList.Image = null;
			this.catList.Location = new System.Drawing.Point(224, 168);
			this.catList.Name = "catList";
			this.catList.Size = new System.Drawing.Size(336, 56);
			this.catList.TabIndex = 6;
			this.catList.Title = "";
			this.catList.Click += new System.EventHandler(this.catList_Click);
			// 
			// catRack
			// 
			this.catRack.Cursor = System.Windows.Forms.Cursors.Hand;
			this.catRack.Description = "";
			this.catRack.Image = null;
			this.catRack.Location = new System.Drawing.Point(224, 232);
			this.catRack.Name = "catRack";
			this.catRack.Size = new System.Drawing.Size(336, 56);
			this.catRack.TabIndex = 7;
			this.catRack.Title = "";
			this.catRack.Click += new System.EventHandler(this.catRack_Click);
			// 
			// catLegend
			// 
			this.catLegend.Cursor = System.Windows.Forms.Cursors.Hand;
			this.catLegend.Description = "";
			this.catLegend.Image = null;
			this.catLegend.Location = new System.Drawing.Point(224, 296);
			this.catLegend.Name = "catLegend";
			this.catLegend.Size = new System.Drawing.Size(336, 56);
			this.catLegend.TabIndex = 8;
			this.catLegend.Title = "";
			// 
			// catSystemColors
			// 
			this.catSystemColors.Cursor = System.Windows.Forms.Cursors.Hand;
			this.catSystemColors.Description = "";
			this.catSystemColors.Image = null;
			this.catSystemColors.Location = new System.Drawing.Point(224, 424);
			this.catSystemColors.Name = "catSystemColors";
			this.catSystemColors.Size = new System.Drawing.Size(336, 56);
			this.catSystemColors.TabIndex = 10;
			this.catSystemColors.Title = "";
			// 
			// catMap
			// 
			this.catMap.Cursor = System.Windows.Forms.Cursors.Hand;
			this.catMap.Description = "";
			this.catMap.Image = null;
			this.catMap.Location = new System.Drawing.Point(224, 360);
			this.catMap.Name = "catMap";
			this.catMap.Size = new System.Drawing.Size(336, 56);
			this.catMap.TabIndex = 9;
			this.catMap.Title = "";
			// 
			// StartPageAdministration
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(589, 487);
			this.Controls.Add(this.catSystemColors);
			this.Controls.Add(this.catMap);
			this.Controls.Add(this.catLegend);
			this.Controls.Add(this.catRack);
			this.Controls.Add(this.catList);
			this.Controls.Add(this.lblLegend);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lblList);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(595, 512);
			this.MinimizeBox = false;
			this.Name = "StartPageAdministration";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Centre d\'administration";
			this.ResumeLayout(false);

		}
		#endregion

		private void lblList_Click(object sender, System.EventArgs e)
		{
		}

		private void label2_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Opens the same legend window as catLegend_Click.
		/// </summary>
		private void lblLegend_Click(object sender, System.EventArgs e)
		{
			this.m_application.Macros.LegendWindow.Execute ();
		}

		/// <summary>
		/// Casts the sender to Label. A handler wired to any other control type throws
		/// InvalidCastException.
		/// </summary>
		private void menuEnter(object sender, System.EventArgs e)
		{
			((Label)sender).BackColor = Color.LightGray;
		}

		/// <summary>
		/// Restores WhiteSmoke, the colour lblList is given in the designer, undoing menuEnter; it
		/// uses the same Label cast, so it throws for any other sender type.
		/// </summary>
		private void menuLeave(object sender, System.EventArgs e)
		{
			((Label)sender).BackColor = Color.WhiteSmoke;
		}

		private void catLegend_Click(object sender, System.EventArgs e)
		{
			this.m_application.Macros.LegendWindow.Execute ();
		}

		/// <summary>
		/// Each tile handler calls Execute with no arguments and returns, so all behaviour after
		/// the click lives in the macro or command.
		/// </summary>
		private void catRack_Click(object sender, System.EventArgs e)
		{
			this.m_application.Macros.RackBuilder.Execute(); 
		}

		private void catList_Click(object sender, System.EventArgs e)
		{
			this.m_application.Macros.ListWindow.Execute ();
		}

		private void OnAdminMapClick(object sender, EventArgs e)
		{
			// Looked up by name, so the key must match the registered command name.
			this.m_application.Commands["ShowMapBuilder"].Execute();
		}

		private void OnSelectSystemColorsClick(object sender, EventArgs e)
		{
			
			// The dialog is disposed once it closes. Its owner comes from a cast to OCApplication,
			// which throws InvalidCastException for any other IApplication.
			using (MibeTo.Application.Layer.ColorPrefPage colorPrefPage = new ColorPrefPage(this.m_application, ColorPreference.Instance))
				colorPrefPage.ShowDialog(((OCApplication)this.m_application).Parent);
		}
	}
}
