/*
 * Runs one online search for a name and year and shows its progress, then its results, in a small
 * window. The caller must construct the form, call SetValues and then show it. SetValues builds
 * the FinderEngine and subscribes to its Progress event, and OnShown starts it once.
 * m_engine_Progress stores each status and its message in fields and uses Invoke to run
 * UpdateState (and UpdateState2 for Ok) on the form's thread. UpdateState lights one of three
 * pictures per stage; on Ok it swaps the picture panel for a list of results, which can be
 * double-clicked to open a navigator window.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using MibeTo.Controls;
using MibeTo.Controls.Helper;
using MibeTo.Application.Component;
using MibeTo.Messaging.Core;

namespace MibeTo.Application.Layer
{
	internal sealed class FinderPage : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.PictureBox picConnecting;
		private System.Windows.Forms.PictureBox picRetrieve;
		private System.Windows.Forms.PictureBox picDisplay;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label lblClose;
		private MibeTo.Controls.OCTitle ocTitle3;
		private System.Windows.Forms.Label ocTitle2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Kept so UpdateState can repeat the searched name in the finished title.
		/// </summary>
		private string m_name = string.Empty;
		private string m_year = string.Empty;
		private IApplication m_application = null;
		/// <summary>
		/// Set on the first OnShown so a later Shown event cannot start the engine again.
		/// </summary>
		private bool m_isActivate = false;
		private FinderEngine m_engine = null;
		private FinderListBox m_list = null;
		/// <summary>
		/// message and currentState are written by m_engine_Progress before each Invoke and read by
		/// UpdateState and UpdateState2 inside it.
		/// </summary>
		private string message = string.Empty;
		private ProgressStatusType currentState = ProgressStatusType.Connecting;

		public FinderPage (IApplication application)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			m_application = application;

			m_list = new FinderListBox (application.GetResourceString("SNIF_BUY"));
			SetDefaultImages();
			ocTitle2.Text = m_application.GetResourceString("SNIF_INIT");
			lblClose.Text = m_application.GetResourceString("SNIF_CANCEL_REQUEST");
			// Only UpdateState's Ok and Error branches put back the default cursor.
			this.Cursor = Cursors.WaitCursor;
		}

		private void SetDefaultImages()
		{
			SetImage (picConnecting, RessourceHelper.GetImage ("MibeTo.Application.Resources.Online.connectingoff.gif"));
			SetImage (picDisplay, RessourceHelper.GetImage ("MibeTo.Application.Resources.Online.displayoff.gif"));
			SetImage (picRetrieve, RessourceHelper.GetImage ("MibeTo.Application.Resources.Online.downloadsoff.gif"));

			// The list fills panel2 and is hidden until results arrive. panel2 is also hidden at
			// design time, until the Ok branch shows it.
			m_list.Visible = false;

			m_list.Location = new Point (0, 0);
			m_list.Width = panel2.Width;
			m_list.Height = panel2.Height;
			m_list.BorderStyle = BorderStyle.FixedSingle;
			m_list.DoubleClick += new EventHandler (m_list_DoubleClick);
			m_list.IntegralHeight = false;
			m_list.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;
			panel2.Controls.Add (m_list);
		}

		private void SetImage (PictureBox target, Image image)
		{
			target.Image = image;
		}

		/// <summary>
		/// Must be called before the form is first shown, because OnShown starts m_engine without a
		/// null check.
		/// </summary>
		internal void SetValues (string name, string year)
		{
			m_name = name;
			m_year = year;
			// The title shows the name with the working text; UpdateState swaps in the finished
			// text, and SetError replaces the whole title.
			this.Text = Utility.Format (m_application.GetResourceString("SNIF_TITLE"), name, m_application.GetResourceString("SNIF_WORKING"));

			// Settings.Url is concatenated as is, so it must already end with the separator that
			// precedes "Finder.aspx". The name and year are escaped: "&" or "#" in a name would cut
			// the query.
			m_engine = new FinderEngine (((OCApplication) m_application).Settings.Url + string.Format ("Finder.aspx?Search={0}&Year={1}", Uri.EscapeDataString (name), Uri.EscapeDataString (m_year)), 200, ((OCApplication) m_application).Settings.Proxy);
			// Subscribed before OnShown calls Start.
			m_engine.Progress += new ProgressEventHandler (m_engine_Progress);
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown (e);
			// The search starts when the window first appears, whether or not it gets the focus;
			// the flag keeps it to one search.
			if (m_isActivate == false)
			{
				m_isActivate = true;
				// The picture panel and status line appear only when the search starts.
				panel1.Visible = true;
				ocTitle2.Visible = true;
				m_engine.Start();
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			// m_engine is null if SetValues was never called, so closing still works in that case.
			if (m_engine != null)
				m_engine.Clear();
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
			this.picDisplay = new System.Windows.Forms.PictureBox();
			this.picRetrieve = new System.Windows.Forms.PictureBox();
			this.picConnecting = new System.Windows.Forms.PictureBox();
			this.ocTitle3 = new MibeTo.Controls.OCTitle();
			this.panel2 = new System.Windows.Forms.Panel();
			this.lblClose = new System.Windows.Forms.Label();
			this.ocTitle2 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.picDisplay,
																				 this.picRetrieve,
																				 this.picConnecting});
			this.panel1.Location = new System.Drawing.Point(8, 64);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(456, 176);
			this.panel1.TabIndex = 0;
			this.panel1.Visible = false;
			// 
			// picDisplay
			// 
			this.picDisplay.Location = new System.Drawing.Point(320, 16);
			this.picDisplay.Name = "picDisplay";
			this.picDisplay.Size = new System.Drawing.Size(128, 128);
			this.picDisplay.TabIndex = 2;
			this.picDisplay.TabStop = false;
			// 
			// picRetrieve
			// 
			this.picRetrieve.Location = new System.Drawing.Point(168, 16);
			this.picRetrieve.Name = "picRetrieve";
			this.picRetrieve.Size = new System.Drawing.Size(128, 128);
			this.picRetrieve.TabIndex = 1;
			this.picRetrieve.TabStop = false;
			// 
			// picConnecting
			// 
			this.picConnecting.Location = new System.Drawing.Point(16, 16);
			this.picConnecting.Name = "picConnecting";
			this.picConnecting.Size = new System.Drawing.Size(128, 128);
			this.picConnecting.TabIndex = 0;
			this.picConnecting.TabStop = false;
			// 
			// ocTitle3
			// 
			this.ocTitle3.BackColor = System.Drawing.Color.Transparent;
			this.ocTitle3.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.ocTitle3.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ocTitle3.Location = new System.Drawing.Point(8, 40);
			this.ocTitle3.Name = "ocTitle3";
			this.ocTitle3.Size = new System.Drawing.Size(456, 32);
			this.ocTitle3.TabIndex = 42;
			this.ocTitle3.Text = "Connexion au service...";
			this.ocTitle3.Visible = false;
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left 
				| System.Windows.Forms.AnchorStyles.Right);
			this.panel2.Location = new System.Drawing.Point(8, 48);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(456, 200);
			this.panel2.TabIndex = 44;
			this.panel2.Visible = false;
			// 
			// lblClose
			// 
			this.lblClose.BackColor = System.Drawing.Color.Cornsilk;
			this.lblClose.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblClose.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblClose.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.lblClose.Location = new System.Drawing.Point(0, 254);
			this.lblClose.Name = "lblClose";
			this.lblClose.Size = new System.Drawing.Size(474, 24);
			this.lblClose.TabIndex = 45;
			this.lblClose.Text = "Annuler la demande...";
			this.lblClose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblClose.Click += new System.EventHandler(this.lblClose_Click);
			// 
			// ocTitle2
			// 
			this.ocTitle2.BackColor = System.Drawing.Color.Cornsilk;
			this.ocTitle2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ocTitle2.Dock = System.Windows.Forms.DockStyle.Top;
			this.ocTitle2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ocTitle2.Location = new System.Drawing.Point(0, 0);
			this.ocTitle2.Name = "ocTitle2";
			this.ocTitle2.Size = new System.Drawing.Size(474, 32);
			this.ocTitle2.TabIndex = 46;
			this.ocTitle2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// FinderPage
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(474, 278);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.ocTitle2,
																		  this.lblClose,
																		  this.panel2,
																		  this.ocTitle3,
																		  this.panel1});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(482, 264);
			this.Name = "FinderPage";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Sniffer !";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();		
		}

		private void m_engine_Progress(object sender, ProgressEventArgs pea)
		{
			currentState = pea.Status;
			// Error leaves message unchanged; SetError uses its own strings.
			if (currentState == ProgressStatusType.Connecting)
			{
				message = m_application.GetResourceString("SNIF_CONNECTING");
			}
			else if (currentState == ProgressStatusType.Ok)
			{
				message = m_application.GetResourceString("SNIF_DISPLAY");
				this.Invoke (new MethodInvoker (UpdateState2));
				// UpdateState2 lights the display picture, and this thread then waits half a
				// second before the list replaces the pictures.
				System.Threading.Thread.Sleep (500);
			}
			else if (currentState == ProgressStatusType.Retrieve)
			{
				message = m_application.GetResourceString("SNIF_RETRIEVE");
			}
			this.Invoke (new MethodInvoker (UpdateState));
		}

		private void UpdateState2 ()
		{
			SetImage (picDisplay, RessourceHelper.GetImage ("MibeTo.Application.Resources.Online.display.gif"));
			ocTitle2.Text = message;
			ocTitle2.Invalidate();
		}

		private void UpdateState ()
		{
			// Each status updates only its own picture, so the pictures already lit stay lit as
			// later stages arrive.
			if (currentState == ProgressStatusType.Connecting)
			{
				SetImage (picConnecting, RessourceHelper.GetImage ("MibeTo.Application.Resources.Online.connecting.gif"));
				ocTitle2.Text = message;
				ocTitle2.Invalidate();
			}
			else if (currentState == ProgressStatusType.Ok)
			{
				panel1.Hide();
				panel2.Show();
				this.Opacity = 1.0;
				this.Cursor = Cursors.Default;

				// Results are added in the engine's order. BeginUpdate and EndUpdate make the list
				// redraw once after all of them are in.
				m_list.Items.Clear();
				m_list.BeginUpdate();
				for (int i = 0; i < m_engine.Results.Count; i++)
					m_list.Items.Add (m_engine.Results[i]);
				m_list.Visible = true;
			
				// With 3 results, SNIF_RESULT is formatted with "3"; an empty result set shows
				// SNIF_ZERO instead.
				if (m_list.Items.Count > 0)
					ocTitle2.Text = Utility.Format (m_application.GetResourceString("SNIF_RESULT"), m_list.Items.Count.ToString());
				else
					ocTitle2.Text = m_application.GetResourceString("SNIF_ZERO");

				// panel2 and the list are anchored on all four sides, so both stretch with the 150
				// extra pixels.
				this.Height += 150;
				this.Text = Utility.Format (m_application.GetResourceString("SNIF_TITLE"), m_name, m_application.GetResourceString("SNIF_FINISH"));
				ocTitle2.Invalidate();
				m_list.EndUpdate();

				lblClose.Text = m_application.GetResourceString("SNIF_CLOSE");
			}
			else if (currentState == ProgressStatusType.Retrieve)
			{
				SetImage (picRetrieve, RessourceHelper.GetImage ("MibeTo.Application.Resources.Online.downloads.gif"));
				ocTitle2.Text = message;
				ocTitle2.Invalidate();
			}
			else if (currentState == ProgressStatusType.Error)
			{
				SetError();
				this.Cursor = Cursors.Default;
			}
		}

		private void SetError ()
		{
			// Only the middle picture box stays, holding the error image.
			SetImage (picDisplay, null);
			SetImage (picConnecting, null);
			SetImage (picRetrieve, RessourceHelper.GetImage ("MibeTo.Application.Resources.Online.error.gif"));
			ocTitle2.Text = m_application.GetResourceString("SNIF_ERROR_DSC");
			this.Text = m_application.GetResourceString("SNIF_ERROR_TITLE");
			ocTitle2.Invalidate();
			this.Opacity = 1.0;
			
			this.lblClose.Text = m_application.GetResourceString("SNIF_CLOSE");
		}

		private void lblClose_Click(object sender, System.EventArgs e)
		{
			this.Close();		
		}

		private void m_list_DoubleClick(object sender, System.EventArgs e)
		{
			// A SelectedIndex of -1 means nothing is selected, and then nothing happens.
			if (m_list.SelectedIndex > -1)
			{
				// Items come from m_engine.Results, so each one is a Result.
				Result wine = (Result) m_list.Items[m_list.SelectedIndex];

				m_application.SetCursor (true);
				// The wait cursor brackets the window lookup. If no navigator window is returned,
				// nothing opens, but the cursor is still reset.
				INavigatorWindow win = (INavigatorWindow) m_application.GetWindow (WindowType.Navigator, null);
				if (win != null)
				{
					// The result's SystemUid is placed in the Target parameter of the redirect
					// URL.
					win.SetUrl (((OCApplication) m_application).Settings.Url + string.Format ("Redirect.aspx?Type={0}&Target={1}", "Wine", wine.SystemUid.ToString()));
					win.Show();
				}
				m_application.SetCursor (false);
			}
		}
	}
}
