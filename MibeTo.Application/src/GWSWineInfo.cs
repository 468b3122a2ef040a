/*
 * Shows one GWSWine as text in a dialog. The constructor builds the controls and localizes the
 * title and button through IApplication resource strings. It then fills a multiline text box with
 * one "label : value" line per field. The Close button only sets DialogResult, which closes the
 * form when it is shown with ShowDialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MibeTo.Controls;
using MibeTo.Framework.Core;
using MibeTo.Live.Framework;
using MibeTo.Controls.Helper;

namespace MibeTo.Application
{
	#region GWSWineInfo

	/// <summary>
	/// Summary description for GWSWineInfo.
	/// </summary>
	public class GWSWineInfo : System.Windows.Forms.Form
	{
		#region Vars

		/// <summary>
		/// Holds the sixteen detail lines built by GetWineDetail and scrolls both ways.
		/// </summary>
		private MibeTo.Controls.OCTextBox ocName;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
    	private MibeTo.Controls.OCButton ocClose;
		#endregion

		#region Constructor

		public GWSWineInfo(IApplication application, GWSWine wine)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The check runs after InitializeComponent, so the controls exist even when a null
			// wine throws. application is not checked, and a null one fails at the first
			// GetResourceString call.
			if ( wine == null )
			{
				throw new ArgumentNullException("wine");
			}

			//
			// Init UI
			//
			this.Text = application.GetResourceString("GWS_MAIN_TITLE");
          	ocClose.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.close.gif");
			ocClose.Text = application.GetResourceString("BTN_CLOSE");
			ApplicationHelper.SetIcon(this);

			ocName.Text = GetWineDetail(wine, application);
			// Places the caret after the last character.
			ocName.SelectionStart = ocName.Text.Length;
		}

		#endregion

		#region Dispose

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

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ocName = new MibeTo.Controls.OCTextBox();
          	this.ocClose = new MibeTo.Controls.OCButton();
			this.SuspendLayout();
			// 
			// ocName
			// 
			this.ocName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ocName.DetectUrl = false;
			this.ocName.Location = new System.Drawing.Point(16, 16);
			this.ocName.Multiline = true;
			this.ocName.Name = "ocName";
			this.ocName.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.ocName.Size = new System.Drawing.Size(440, 240);
			this.ocName.TabIndex = 5;
			this.ocName.Text = "";
			// 
			// ocClose
			// 
			this.ocClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ocClose.BackColor = System.Drawing.Color.Transparent;
			this.ocClose.Cursor = System.Windows.Forms.Cursors.Hand;
			this.ocClose.DialogResult = System.Windows.Forms.DialogResult.None;
			this.ocClose.Image = null;
			this.ocClose.Location = new System.Drawing.Point(360, 266);
			this.ocClose.Name = "ocClose";
			this.ocClose.Size = new System.Drawing.Size(96, 24);
			this.ocClose.TabIndex = 13;
			this.ocClose.Text = "#fermer";
			this.ocClose.Click += new System.EventHandler(this.OnCloseClick);
			// 
			// GWSWineInfo
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(466, 295);
			this.Controls.Add(this.ocName);
			this.Controls.Add(this.ocClose);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GWSWineInfo";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "$GlobalWineStocks";
			this.ResumeLayout(false);

		}
		#endregion

		#region UI Helper

		/// <summary>
		/// Builds sixteen lines in a fixed order, each a localized label, then " : ", then the
		/// field. A null field adds nothing after the separator, so a label X with no value reads
		/// "X : ".
		/// </summary>
		private string GetWineDetail(GWSWine wine, IApplication application)
		{
			string[] wineInfo = new string[16];
			wineInfo[0] = application.GetResourceString("GRID_Reference") + " : " + wine.Id;
			wineInfo[1] = application.GetResourceString("GRID_Name") + " : " + wine.Name;			
			wineInfo[2] = application.GetResourceString("GRID_EvaluatePrice") + " : " + wine.Price;			
			wineInfo[3] = application.GetResourceString("GRID_Year") + " : " + wine.Year;			
			wineInfo[4] = application.GetResourceString("GRID_Country") + " : " + wine.Country;			
			wineInfo[5] = application.GetResourceString("GRID_WineColorString") + " : " + wine.Type;			
			wineInfo[6] = application.GetResourceString("GRID_Area") + " : " + wine.Region;			
			wineInfo[7] = application.GetResourceString("GRID_Appellation") + " : " + wine.Appellation;			
			wineInfo[8] = application.GetResourceString("WIN_OWNER") + " : " + wine.Producer;			
			wineInfo[9] = application.GetResourceString("LST_ADDRESS") + " : " + wine.ProducerAddress1;			
			wineInfo[10] = application.GetResourceString("LST_CITY") + " : " + wine.ProducerCity;			
			wineInfo[11] = application.GetResourceString("LST_EMAIL") + " : " + wine.ProducerEmail;
			wineInfo[12] = application.GetResourceString("LST_FAX") + " : " + wine.ProducerFax;			
			wineInfo[13] = application.GetResourceString("LST_PHONE") + " : " + wine.ProducerPhone;			
			wineInfo[14] = application.GetResourceString("LST_ZIP") + " : " + wine.ProducerPostalCode;			
			wineInfo[15] = application.GetResourceString("LST_WEB") + " : " + wine.ProducerWebSite;			
	
			// Joined with Environment.NewLine, so no newline follows the last line.
			return string.Join(Environment.NewLine,wineInfo);
		}

		#endregion

		#region Events

		private void OnCloseClick(object sender, System.EventArgs e)
		{
			// The designer leaves the button's DialogResult as None, so this handler supplies
			// Cancel. For a form shown with ShowDialog, that closes it and the caller sees Cancel.
			this.DialogResult = DialogResult.Cancel;
		}   
		#endregion
	}

	#endregion

}
