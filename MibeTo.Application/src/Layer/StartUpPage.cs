/*
 * Shows a welcome window whose labels act as links to the host application's macros, a named
 * command, or a navigator window. The constructor loads localized texts and bullet images, wires
 * each label's click handler and reads the saved "show at startup" flag from the START_UP_PAGE
 * settings section. OnClosing writes the checkbox state back under the same section and key. All
 * actions go through the IApplication passed in at construction.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MibeTo.Framework;
using MibeTo.Controls.Helper;

namespace MibeTo.Application.Layer
{
	/// <summary>
	/// Description résumée de StartUpPage.
	/// </summary>
	public class StartUpPage : System.Windows.Forms.Form
	{
		
		private System.Windows.Forms.CheckBox chkSeeNext;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label lblNewCellar;
		private System.Windows.Forms.Label lblHelpCenter;
		private System.Windows.Forms.Label lblWeb;
		private System.Windows.Forms.Label lblTopic2;
		private System.Windows.Forms.Label lblTopic1;
		private System.Windows.Forms.Label lblLiveConnect;
		private System.Windows.Forms.Label lblLiveTitle;
		private System.Windows.Forms.Label lblLiveCreateAccount;
		
		/// <summary>
		/// Put in front of each link label's text so that the words start to the right of the
		/// bullet image, which sits at the label's middle-left edge.
		/// </summary>
		private const string SPACE = "   ";
        private System.ComponentModel.Container components = null;
		/// <summary>
		/// The host application given to the constructor; every handler and both settings accesses
		/// go through it.
		/// </summary>
		private IApplication m_application = null;

		internal StartUpPage(IApplication application)
		{
			// Must run first, since every later line uses the label and checkbox fields that it
			// creates.
			InitializeComponent();
			m_application = application;
			// Replaces the designer's placeholder texts with resource strings supplied by the
			// application.
			SetStringResources();
			this.BackgroundImage = RessourceHelper.GetImage("MibeTo.Application.Resources.oc2.gif");
			
			lblHelpCenter.Image        = RessourceHelper.GetImage("MibeTo.Application.Resources.puceoc.gif");
			lblNewCellar.Image         = RessourceHelper.GetImage("MibeTo.Application.Resources.puceoc.gif");
			lblTopic2.Image            = RessourceHelper.GetImage("MibeTo.Application.Resources.puceoc.gif");
			lblWeb.Image               = RessourceHelper.GetImage("MibeTo.Application.Resources.puceoc.gif");
			lblTopic1.Image            = RessourceHelper.GetImage("MibeTo.Application.Resources.puceoc.gif");
			lblLiveCreateAccount.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.puceoc.gif");
			lblLiveConnect.Image       = RessourceHelper.GetImage("MibeTo.Application.Resources.puceoc.gif");
			
			lblLiveConnect.Cursor = Cursors.Hand;
			lblLiveCreateAccount.Cursor = Cursors.Hand;
			lblLiveConnect.Click += new EventHandler(lblLiveConnect_Click);
			lblLiveCreateAccount.Click += new EventHandler(lblLiveCreateAccount_Click);
			
			lblNewCellar.Cursor = Cursors.Hand;
			lblNewCellar.Click += new EventHandler(lblNewCellar_Click);
			lblHelpCenter.Cursor = Cursors.Hand;
			lblHelpCenter.Click += new EventHandler(lblHelpCenter_Click);
			lblWeb.Cursor = Cursors.Hand;
			lblWeb.Click += new EventHandler(lblWeb_Click);
			// No Cursor is set here for lblTopic1 and lblTopic2 because the designer already gives
			// both Cursors.Hand.
			lblTopic1.Click += new EventHandler(lblTopic1_Click);
			lblTopic2.Click += new EventHandler(lblTopic2_Click);

			// This section and the "SHOW2" key must match the ones OnClosing writes.
			Section section = m_application.AppSettings.CreateOrOpen("START_UP_PAGE");

			// The flag is stored as a bool's string form. A missing key defaults to "True", so the
			// box is checked on first run. Any other stored value leaves it at the designer
			// default of unchecked.
			if (section.Get("SHOW2", true.ToString()) == true.ToString())
			{
				chkSeeNext.Checked = true;
			}

			ApplicationHelper.SetIcon(this);
			
			// Attached last so that setting Checked above does not raise the handler during
			// construction.
			chkSeeNext.CheckedChanged += new EventHandler(chkSeeNext_CheckedChanged);
		}
		

		
		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is never assigned by the designer code, so this check keeps Dispose from
			// dereferencing null.
			if (disposing && components != null) 
			{
				components.Dispose();
			}
			
			base.Dispose( disposing );
		}

		private void SetStringResources()
		{
			Text                              = m_application.GetResourceString("WEL_PGE");
			lblHelpCenter.Text                = SPACE + m_application.GetResourceString("MNU_HELP_CENTER");
			lblNewCellar.Text                 = SPACE + m_application.GetResourceString("WEL_PGE_NEW_CELLAR");
			label1.Text                       = m_application.GetResourceString("WEL_PGE_TITLE1");
			label5.Text                       = m_application.GetResourceString("WEL_PGE_TITLE2");
			chkSeeNext.Text                   = m_application.GetResourceString("WEL_PGE_SHOW");
			lblWeb.Text                       = SPACE + m_application.GetResourceString("MNU_OC_ONLINE");
			lblTopic1.Text                    = SPACE + m_application.GetResourceString("MNU_TOOLS_CONFIG");
			lblTopic2.Text                    = SPACE + m_application.GetResourceString("WEL_PGE_FOOD");
			lblLiveTitle.Text                 = m_application.GetResourceString("MNU_LIVE");
			lblLiveCreateAccount.Text         = SPACE + m_application.GetResourceString("LIV_WND_CREATE_ACCOUNT");
			lblLiveConnect.Text               = SPACE + m_application.GetResourceString("LIV_HOME_CONNECT");
		}
		
		/// <summary>
		/// Saves before base.OnClosing raises Closing, so the state is written even if a Closing
		/// handler cancels the close.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			Section section = m_application.AppSettings.CreateOrOpen("START_UP_PAGE");
			// Stores "True" or "False", the same form the constructor compares against.
			section.Set("SHOW2", chkSeeNext.Checked.ToString());
			base.OnClosing (e);
		}

		
		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.chkSeeNext = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.lblNewCellar = new System.Windows.Forms.Label();
			this.lblHelpCenter = new System.Windows.Forms.Label();
			this.lblWeb = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.lblTopic2 = new System.Windows.Forms.Label();
			this.lblTopic1 = new System.Windows.Forms.Label();
			this.lblLiveTitle = new System.Windows.Forms.Label();
			this.lblLiveConnect = new System.Windows.Forms.Label();
			this.lblLiveCreateAccount = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// chkSeeNext
			// 
			this.chkSeeNext.BackColor = System.Drawing.Color.White;
			this.chkSeeNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkSeeNext.Location = new System.Drawing.Point(8, 368);
			this.chkSeeNext.Name = "chkSeeNext";
			this.chkSeeNext.Size = new System.Drawing.Size(280, 24);
			this.chkSeeNext.TabIndex = 5;
			this.chkSeeNext.Text = "Afficher cet écran au démarrage de l\'application";
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.White;
			this.label1.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(280, 136);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 24);
			this.label1.TabIndex = 6;
			this.label1.Text = "MibeTo";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblNewCellar
			// 
			this.lblNewCellar.BackColor = System.Drawing.Color.White;
			this.lblNewCellar.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblNewCellar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblNewCellar.Location = new System.Drawing.Point(288, 160);
			this.lblNewCellar.Name = "lblNewCellar";
			this.lblNewCellar.Size = new System.Drawing.Size(160, 24);
			this.lblNewCellar.TabIndex = 7;
			this.lblNewCellar.Text = "   Assistant nouvelle cave";
			this.lblNewCellar.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblHelpCenter
			// 
			this.lblHelpCenter.BackColor = System.Drawing.Color.White;
			this.lblHelpCenter.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblHelpCenter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblHelpCenter.Location = new System.Drawing.Point(288, 184);
			this.lblHelpCenter.Name = "lblHelpCenter";
			this.lblHelpCenter.Size = new System.Drawing.Size(192, 24);
			this.lblHelpCenter.TabIndex = 8;
			this.lblHelpCenter.Text = "   Centre d\'aide et de support";
			this.lblHelpCenter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblWeb
			// 
			this.lblWeb.BackColor = System.Drawing.Color.White;
			this.lblWeb.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblWeb.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblWeb.Location = new System.Drawing.Point(288, 208);
			this.lblWeb.Name = "lblWeb";
			this.lblWeb.Size = new System.Drawing.Size(152, 24);
			this.lblWeb.TabIndex = 9;
			this.lblWeb.Text = "   MibeTo Online";
			this.lblWeb.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.BackColor = System.Drawing.Color.White;
			this.label5.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.Location = new System.Drawing.Point(280, 232);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(120, 24);
			this.label5.TabIndex = 10;
			this.label5.Text = "Plus !";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTopic2
			// 
			this.lblTopic2.BackColor = System.Drawing.Color.White;
			this.lblTopic2.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblTopic2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTopic2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblTopic2.Location = new System.Drawing.Point(288, 280);
			this.lblTopic2.Name = "lblTopic2";
			this.lblTopic2.Size = new System.Drawing.Size(192, 24);
			this.lblTopic2.TabIndex = 12;
			this.lblTopic2.Text = "   Association mets et vins";
			this.lblTopic2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTopic1
			// 
			this.lblTopic1.BackColor = System.Drawing.Color.White;
			this.lblTopic1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblTopic1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTopic1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblTopic1.Location = new System.Drawing.Point(288, 256);
			this.lblTopic1.Name = "lblTopic1";
			this.lblTopic1.Size = new System.Drawing.Size(216, 24);
			this.lblTopic1.TabIndex = 13;
			this.lblTopic1.Text = "   Assistant configuration d\'MibeTo";
			this.lblTopic1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblLiveTitle
			// 
			this.lblLiveTitle.BackColor = System.Drawing.Color.White;
			this.lblLiveTitle.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblLiveTitle.Location = new System.Drawing.Point(280, 304);
			this.lblLiveTitle.Name = "lblLiveTitle";
			this.lblLiveTitle.Size = new System.Drawing.Size(120, 24);
			this.lblLiveTitle.TabIndex = 14;
			this.lblLiveTitle.Text = "Live";
			this.lblLiveTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblLiveConnect
			// 
			this.lblLiveConnect.BackColor = System.Drawing.Color.White;
			this.lblLiveConnect.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblLiveConnect.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblLiveConnect.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblLiveConnect.Location = new System.Drawing.Point(288, 328);
			this.lblLiveConnect.Name = "lblLiveConnect";
			this.lblLiveConnect.Size = new System.Drawing.Size(216, 24);
			this.lblLiveConnect.TabIndex = 15;
			this.lblLiveConnect.Text = "   Se connecter au service";
			this.lblLiveConnect.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblLiveCreateAccount
			// 
			this.lblLiveCreateAccount.BackColor = System.Drawing.Color.White;
			this.lblLiveCreateAccount.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblLiveCreateAccount.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblLiveCreateAccount.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblLiveCreateAccount.Location = new System.Drawing.Point(288, 352);
			this.lblLiveCreateAccount.Name = "lblLiveCreateAccount";
			this.lblLiveCreateAccount.Size = new System.Drawing.Size(216, 24);
			this.lblLiveCreateAccount.TabIndex = 16;
			this.lblLiveCreateAccount.Text = "   Créer gratuitement son compte Live.";
			this.lblLiveCreateAccount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// StartUpPage
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(594, 396);
			this.Controls.Add(this.lblLiveCreateAccount);
			this.Controls.Add(this.lblLiveConnect);
			this.Controls.Add(this.lblLiveTitle);
			this.Controls.Add(this.lblTopic1);
			this.Controls.Add(this.lblTopic2);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.lblWeb);
			this.Controls.Add(this.lblHelpCenter);
			this.Controls.Add(this.lblNewCellar);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.chkSeeNext);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(604, 432);
			this.MinimizeBox = false;
			this.Name = "StartUpPage";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Bienvenue";
			this.ResumeLayout(false);

		}
		#endregion

		private void lblNewCellar_Click(object sender, EventArgs e)
		{
			m_application.Macros.NewCellar.Execute();
		}

		private void lblHelpCenter_Click(object sender, EventArgs e)
		{
			m_application.Macros.AnimateHelpCenter.Execute();
		}
		
		private void lblWeb_Click(object sender, EventArgs e)
		{
			// Turns the wait cursor on while the navigator window is fetched, and turns it off
			// afterwards whether or not a window came back.
			m_application.SetCursor(true);

			// Creation du navigateur
			INavigatorWindow wnd = (INavigatorWindow) m_application.GetWindow(WindowType.Navigator, null);
			
			if (wnd != null)
			{
				// The cast to OCApplication is needed to reach Settings. It throws if the host is
				// a different IApplication implementation.
				wnd.SetUrl(((OCApplication) m_application).Settings.Url);
				wnd.Show();
			}
			
			m_application.SetCursor(false);
		}


		private void lblTopic1_Click(object sender, EventArgs e)
		{
			m_application.Macros.Configuration.Execute();
		}

		private void lblTopic2_Click(object sender, EventArgs e)
		{
			m_application.Macros.FoodWindow.Execute();
		}

		private void lblLiveCreateAccount_Click(object sender, EventArgs e)
		{
			INavigatorWindow wnd = (INavigatorWindow) m_application.GetWindow(WindowType.Navigator);
			
			if (wnd != null)
			{
				wnd.SetUrl("http://www.winestore.example/CreateAccount.aspx");
				wnd.Show();
			}
		}

		private void lblLiveConnect_Click(object sender, EventArgs e)
		{
			// Finds the command by its name string, so that string must match the key the command
			// was registered under.
			m_application.Commands["LiveLoggonCommand"].Execute();
		}

		private void chkSeeNext_CheckedChanged(object sender, EventArgs e)
		{
			// Only unchecking shows the information message. Checking the box again is silent, and
			// either state is saved only when the form closes.
			if (chkSeeNext.Checked == false)
			{
				m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"), m_application.GetResourceString("WIN_START_DONT_SHOW_ALERT"), MessageBoxIcon.Information, MessageBoxButtons.OK);
			}
		}		
	}
}
