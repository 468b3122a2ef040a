/*
 * Builds a start-page panel whose links open recent files, show a file dialog, start a new cellar,
 * open wine or administration views, and show messages from an online service. The constructor
 * runs InitializeComponent, then CreateControls, then SetStringResources, so the designer labels
 * exist and are positioned before the dynamic controls are placed relative to them. The shared
 * field top is a running vertical cursor. CreateControls moves it down the control and then
 * through panSeeAlso, and DisplayMessages continues from wherever it stopped. Clicks run macros or
 * commands on the IApplication passed in, and the application's CloseCellar and MibeTo events
 * switch two links between disabled and enabled. Callers on other threads go through SetMessages
 * and SetMessageCenterError, which marshal onto the UI thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO;

using MibeTo.Controls;
using MibeTo.Controls.Helper;
using MibeTo.Messaging.Core;

namespace MibeTo.Application.Component
{
    public class HomeExplorer : UserControl
    {
        private System.Windows.Forms.Label lblTitle;
        private Label lblView;
        /// <summary>
        /// Set once in the constructor, before CreateControls reads recent files and resource
        /// strings from it.
        /// </summary>
        private IApplication m_application = null;
        private System.Windows.Forms.Label lblOpen;
        private Panel panSeeAlso;
        private Label lblMessageCenter;
        private Label lblMessageState;
        private Label lblLiveAction;

        internal HomeExplorer(IApplication application)
        {
            InitializeComponent();

            m_application = application;

            // Relies on InitializeComponent having created lblTitle.
            lblTitle.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.homecenter.gif");

            CreateControls();

            // Subscribed only after CreateControls, so the handlers never run while newWine and
            // administration are still null.
            application.CloseCellar += new EventHandler(Application_CloseCellar);
            application.MibeTo += new EventHandler(Application_MibeTo);

            // The transparent labels and panel let the gradient painted in OnPaint show through.
            this.panSeeAlso.BackColor = Color.Transparent;
            this.lblTitle.BackColor = Color.Transparent;
            this.lblOpen.BackColor = Color.Transparent;

            // Repaints the whole control on resize, so the gradient is redrawn across the new
            // size.
            this.SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);

            SetStringResources();
        }

        /// <summary>
        /// Next free y position. After CreateControls it is in panSeeAlso's coordinates, and
        /// DisplayMessages advances it further.
        /// </summary>
        private int top = 0;
        private OCLine line1 = null;
        private OCLine line2 = null;
        private OCLine line3 = null;
        private Label newWine = null;
        private Label administration = null;

        /// <summary>
        /// Written by SetMessages on the caller's thread and read by DisplayMessages on the UI
        /// thread.
        /// </summary>
        private MessageCollection m_messages = null;

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Replaces the designer's placeholder texts. The leading spaces push the text to the right
        /// of the left-aligned image on the same label.
        /// </summary>
        private void SetStringResources()
        {
            this.lblTitle.Text = "         " + m_application.GetResourceString("EXH_TITLE");
            this.lblOpen.Text = m_application.GetResourceString("EXH_OPEN");
            this.lblView.Text = "      " + m_application.GetResourceString("EXH_SEE_ALSO");

            this.lblMessageCenter.Text = m_application.GetResourceString("EXH_ONLINE");
            this.lblMessageState.Text = "     " + m_application.GetResourceString("EXH_CONNECTING");
        }

        /// <summary>
        /// Construit l'interface utilisateur.
        /// </summary>
        private void CreateControls()
        {
            this.lblView.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.seealso.gif");

            Label label;

            // The first separator sits just under the 32-pixel-high title.
            top = 37;
            line2 = new OCLine(); ;
            line2.Size = new System.Drawing.Size(this.Width, 1);
            line2.Location = new System.Drawing.Point(0, top);
            Controls.Add(line2);
            top += 5;

            // Restarts from the designer-placed lblOpen: 48 + 16 + 5 = 69.
            top = lblOpen.Top + lblOpen.Height + 5;

            RecentFileCollection files = m_application.RecentFiles;

            // The placeholder appears only when the list is null or empty. If entries exist but
            // none is still on disk, neither file links nor the placeholder are added.
            if (files != null && files.Count > 0)
            {
                for(int i = 0; i < files.Count; i++)
                {
                    // Missing files are skipped without leaving a gap, because top advances only
                    // for the labels that are added.
                    if (File.Exists(files[i].FilePath))
                    {
                        Label lblFile = new Label();
                        lblFile.Text = "   " + Path.GetFileNameWithoutExtension(files[i].FilePath);
                        // The full path is kept in Tag, and lblFile_Click reads it back to pick
                        // the macro.
                        lblFile.Tag = files[i].FilePath;
                        lblFile.BackColor = Color.Transparent;
                        lblFile.Size = new System.Drawing.Size(this.Width - 13, 16);
                        lblFile.Location = new System.Drawing.Point(12, top);
                        lblFile.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
                        lblFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                        lblFile.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.puceoc.gif");
                        lblFile.Cursor = Cursors.Hand;
                        lblFile.Click += new EventHandler(lblFile_Click);
                        Controls.Add(lblFile);
                        OCToolTip tip = new OCToolTip(m_application.GetResourceString("MAIN_CB_RECENTS_FILES"),
                                                                                 files[i].FilePath,
                                                                                 null);

                        ToolTipHelper.Set(lblFile, tip);

                        // Each row steps by its 16-pixel height plus 5, which is 21. With one
                        // existing file the next row starts at 69 + 21 = 90.
                        top += lblFile.Height + 5;
                    }
                }
            }
            else
            {
                label = new Label();
                label.BackColor = Color.Transparent;
                label.Text = "   " + m_application.GetResourceString("EXH_NONE");
                label.Size = new System.Drawing.Size(this.Width - 13, 16);
                label.Location = new System.Drawing.Point(12, top);
                label.Enabled = false;
                label.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
                label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                label.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.puceoc.gif");
                Controls.Add(label);
                top += label.Height + 5;
            }

            Label lblFind = new Label();
            lblFind.Text = "      " + m_application.GetResourceString("EXH_FILE_DIALOG");
            lblFind.Size = new System.Drawing.Size(this.Width - 13, 16);
            lblFind.Location = new System.Drawing.Point(12, top);
            lblFind.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblFind.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblFind.BackColor = Color.Transparent;
            lblFind.Cursor = Cursors.Hand;
            lblFind.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.open.gif");
            lblFind.Click += new EventHandler(lblOpenFrom_Click);
            Controls.Add(lblFind);
            OCToolTip tip2 = new OCToolTip(m_application.GetResourceString("BAR_MIBETO"), null, null);
            ToolTipHelper.Set(lblFind, tip2);
            top += lblFind.Height + 5;

            line1 = new OCLine(); ;
            line1.Size = new System.Drawing.Size(this.Width, 1);
            line1.Location = new System.Drawing.Point(0, top);
            Controls.Add(line1);

            top += 5;
            Label lblNew = new Label();
            lblNew.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblNew.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblNew.Text = "     " + m_application.GetResourceString("EXH_WIZARD");
            lblNew.BackColor = Color.Transparent;
            lblNew.Cursor = Cursors.Hand;
            lblNew.Size = new System.Drawing.Size(this.Width - 13, 16);
            lblNew.Location = new System.Drawing.Point(12, top);
            lblNew.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.new.gif");
            lblNew.Click += new EventHandler(lblNew_Click);
            // Hard-coded 21, matching the 16 + 5 step used for the other rows.
            top += 21;
            Controls.Add(lblNew);

            tip2 = new OCToolTip(m_application.GetResourceString("MAIN_CB_NEWCELLAR_CAPTION"),
                                        m_application.GetResourceString("MAIN_CB_NEWCELLAR_TEXT"),
                                        RessourceHelper.GetImage("MibeTo.Application.Resources.cb.wizard.gif"));

            ToolTipHelper.Set(lblNew, tip2);

            line3 = new OCLine(); ;
            line3.Size = new System.Drawing.Size(this.Width, 1);
            line3.Location = new System.Drawing.Point(0, top);
            Controls.Add(line3);
            top += 5;
            // With no recent files the trace is: placeholder at 69, find link at 90, line1 at 111,
            // new link at 116, line3 at 137, so the panel top is 142. Everything after this is
            // added to panSeeAlso.
            panSeeAlso.Top = top;

            // The cursor restarts inside the panel below lblView: 8 + 16 + 5 = 29.
            top = lblView.Top + lblView.Height + 5;

			newWine = new Label();
			newWine.Text = "   " + m_application.GetResourceString("EXH_NEW_WINE");
			newWine.Size = new System.Drawing.Size(this.Width - 13, 16);
			newWine.Location = new System.Drawing.Point(12, top);
			// Starts disabled. It is enabled only when the application raises MibeTo and
			// disabled again on CloseCellar.
			newWine.Enabled = false;
			newWine.Cursor = Cursors.Hand;
			newWine.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			newWine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			newWine.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.puceoc.gif");
			panSeeAlso.Controls.Add(newWine);

			tip2 = new OCToolTip(m_application.GetResourceString("MAIN_CB_WINE_CAPTION"),
										m_application.GetResourceString("MAIN_CB_WINE_TEXT"),
										RessourceHelper.GetImage("MibeTo.Application.Resources.cb.winewindow.gif"));

			ToolTipHelper.Set(newWine, tip2);
			newWine.Click += new EventHandler(newWine_Click);

			top += newWine.Height + 5;

			administration = new Label();
			administration.Text = "   " + m_application.GetResourceString("EXH_ADMIN");
			administration.Size = new System.Drawing.Size(this.Width - 13, 16);
			administration.Location = new System.Drawing.Point(12, top);
			// Disabled at creation like newWine, and toggled by the same two event handlers.
			administration.Enabled = false;
			administration.Cursor = Cursors.Hand;
			administration.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			administration.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			administration.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.puceoc.gif");
			panSeeAlso.Controls.Add(administration);
			tip2 = new OCToolTip(m_application.GetResourceString("MAIN_CB_ADMIN_CAPTION"),
									m_application.GetResourceString("MAIN_CB_ADMIN_TEXT"),
									RessourceHelper.GetImage("MibeTo.Application.Resources.cb.admin.gif"));

			ToolTipHelper.Set(administration, tip2);

			administration.Click += new EventHandler(administration_Click);

			// All these labels are 16 high, so using newWine.Height still gives the 21 step.
			// administration sits at 50 and lblLiveAction at 71.
			top += newWine.Height + 5;

            lblLiveAction = new Label();
            lblLiveAction.Text = "   " + m_application.GetResourceString("HOME_LIVE_ACTION");
            lblLiveAction.Size = new System.Drawing.Size(this.Width - 13, 16);
            lblLiveAction.Location = new System.Drawing.Point(12, top);
            lblLiveAction.Cursor = Cursors.Hand;
            lblLiveAction.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblLiveAction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblLiveAction.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.puceoc.gif");
            panSeeAlso.Controls.Add(lblLiveAction);
            tip2 = new OCToolTip(m_application.GetResourceString("HOME_LIVE_ACTION"), null, null);

            ToolTipHelper.Set(lblLiveAction, tip2);
            lblLiveAction.Click += new EventHandler(OnLiveAction);

            top += newWine.Height + 5;

			// This separator is local and not kept in a field, unlike line1 to line3.
			OCLine line4 = new OCLine();
			line4.Size = new System.Drawing.Size(this.Width, 1);
			line4.Location = new System.Drawing.Point(0, top);
			panSeeAlso.Controls.Add(line4);
			top += 3;

            this.lblMessageState.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.connecting.gif");

            // Trace: line4 is at 92, top becomes 95, the heading goes to 98, and the state label
            // goes to 98 + 16 + 5 = 119.
            lblMessageCenter.Top = top + 3;
            top = lblMessageCenter.Top + lblMessageCenter.Height + 5;
            lblMessageState.Top = top;
        }

        /// <summary>
        /// May be called from any thread. Invoke runs UpdateErrorState synchronously on the thread
        /// that owns the control.
        /// </summary>
        internal void SetMessageCenterError()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(UpdateErrorState));
            }
            else
            {
                UpdateErrorState();
            }
        }

        /// <summary>
        /// The collection is stored before marshaling so that DisplayMessages, which takes no
        /// arguments, can read it on the UI thread.
        /// </summary>
        internal void SetMessages(MessageCollection messages)
        {
            m_messages = messages;

            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(DisplayMessages));
            }
            else
            {
                DisplayMessages();
            }
        }
      
        /// <summary>
        /// Appends one label per message, starting at top. Each call adds below anything already
        /// shown, because top is never reset here.
        /// </summary>
        public void DisplayMessages()
        {
            // With no messages the state label stays as it is, showing either the connecting text
            // or the error text.
            if (m_messages == null || m_messages.Count == 0)
                return;

            // The first message is placed at the state label's position, 119 in the trace above,
            // so the state label is hidden rather than overlapped.
            lblMessageState.Visible = false;

            for (int i = 0; i < m_messages.Count; i++)
            {
                Label newMessage = new Label();
                // SystemUid is kept in Tag and later becomes the Target parameter in
                // msgLabel_Click.
                newMessage.Tag = m_messages[i].SystemUid;
                newMessage.Text = "      " + m_messages[i].Title;
                OCToolTip tip = new OCToolTip(m_messages[i].Title, m_messages[i].Body, null);
                ToolTipHelper.Set(newMessage, tip);
                newMessage.Size = new System.Drawing.Size(this.Width - 13, 16);
                newMessage.Location = new System.Drawing.Point(12, top);
                newMessage.Cursor = Cursors.Hand;
                newMessage.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
                newMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                newMessage.Click += new EventHandler(msgLabel_Click);

                // Only these three types get an icon. A message of any other type shows text
                // alone.
                if (m_messages[i].MessageType == MessageType.AutomaticUpdate)
                {
                    newMessage.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.msgupdate.gif");
                }
                else if (m_messages[i].MessageType == MessageType.MetaMail)
                {
                    newMessage.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.msgmail.gif");
                }
                else if (m_messages[i].MessageType == MessageType.Link)
                {
                    newMessage.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.msglink.gif");
                }

                panSeeAlso.Controls.Add(newMessage);

                // Messages step by 16 + 7 = 23, so a second message lands at 142.
                top += newMessage.Height + 7;
            }
        }

        /// <summary>
        /// Changes text and icon but not visibility, so after messages have been shown the error
        /// stays hidden.
        /// </summary>
        public void UpdateErrorState()
        {
            this.lblMessageState.Text = "     " + m_application.GetResourceString("EXH_ERROR");
            this.lblMessageState.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.notconnected.gif");
        }

        void lblFile_Click(object sender, EventArgs e)
        {
            // Tag is the full path set in CreateControls. The application returns the macro for
            // that file, which is then run.
            IMacro macro = m_application.Macros.GetMibeToCommand(((Label)sender).Tag.ToString());
            macro.Execute();
        }

        void lblNew_Click(object sender, EventArgs e)
        {
            m_application.Macros.NewCellar.Execute();
        }

        void lblOpenFrom_Click(object sender, EventArgs e)
        {
            m_application.Macros.MibeTo.Execute();
        }

        /// <summary>
        /// Paired with Application_MibeTo, which enables the same two links.
        /// </summary>
        void Application_CloseCellar(object sender, EventArgs e)
        {
            administration.Enabled = false;
            newWine.Enabled = false;
        }

        void Application_MibeTo(object sender, EventArgs e)
        {
            administration.Enabled = true;
            newWine.Enabled = true;
        }

        void newWine_Click(object sender, EventArgs e)
        {
			m_application.Macros.NewWine.Execute();
		}

		void administration_Click(object sender, EventArgs e)
		{
			m_application.Macros.Administration.Execute();
		}

        /// <summary>
        /// Opens the message through the navigator window. The cursor is set on entry and reset
        /// after the navigation, whether or not a navigator was returned.
        /// </summary>
        void msgLabel_Click(object sender, EventArgs e)
        {
            m_application.SetCursor(true);

            INavigatorWindow navigator = (INavigatorWindow)m_application.GetWindow(WindowType.Navigator, null);

            if(navigator != null)
            {
                // The base URL from settings is concatenated with no separator added, so it must
                // already end with one. The result ends in Redirect.aspx?Type=Message&Target=
                // followed by the message's SystemUid.
                navigator.SetUrl(((OCApplication)m_application).Settings.Url + 
                                String.Format("Redirect.aspx?Type={0}&Target={1}", "Message", 
                                (((Label)sender).Tag).ToString()));

                navigator.Show();
            }

            m_application.SetCursor(false);
        }

        /// <summary>
        /// Fills the client area with a vertical gradient between the two application colors. The
        /// rectangle is one pixel smaller in width and height than the client area.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint (e);

            Rectangle rct = new Rectangle(this.ClientRectangle.X, 
                this.ClientRectangle.Y, 
                this.ClientRectangle.Width - 1, 
                this.ClientRectangle.Height - 1);

            LinearGradientBrush b = new LinearGradientBrush(rct, AppConstants.START_COLOR, AppConstants.END_COLOR, LinearGradientMode.Vertical);

            try
            {
                e.Graphics.FillRectangle(b, rct);
            }
            finally
            {
                // Disposed in finally so the GDI+ brush is released even if FillRectangle throws.
                if (b != null)
                    b.Dispose();
            }
        }

        /// <summary>
        /// Left empty because OnPaint covers the whole area, so erasing the background first is not
        /// needed.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }

        // Clean up any resources being used.
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Creates the fixed labels and panel with default French text and positions.
        /// SetStringResources later replaces the texts, and CreateControls moves the panel and both
        /// message labels.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblOpen = new System.Windows.Forms.Label();
            this.panSeeAlso = new System.Windows.Forms.Panel();
            this.lblMessageState = new System.Windows.Forms.Label();
            this.lblMessageCenter = new System.Windows.Forms.Label();
            this.lblView = new System.Windows.Forms.Label();
            this.panSeeAlso.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTitle.Location = new System.Drawing.Point(8, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(240, 32);
            this.lblTitle.TabIndex = 2;
            this.lblTitle.Text = "         Page de démarrage";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblOpen
            // 
            this.lblOpen.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOpen.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblOpen.Location = new System.Drawing.Point(8, 48);
            this.lblOpen.Name = "lblOpen";
            this.lblOpen.Size = new System.Drawing.Size(240, 16);
            this.lblOpen.TabIndex = 3;
            this.lblOpen.Text = "Ouvrir";
            this.lblOpen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panSeeAlso
            // 
            this.panSeeAlso.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.panSeeAlso.Controls.Add(this.lblMessageState);
            this.panSeeAlso.Controls.Add(this.lblMessageCenter);
            this.panSeeAlso.Controls.Add(this.lblView);
            this.panSeeAlso.Location = new System.Drawing.Point(8, 80);
            this.panSeeAlso.Name = "panSeeAlso";
            this.panSeeAlso.Size = new System.Drawing.Size(240, 264);
            this.panSeeAlso.TabIndex = 4;
            // 
            // lblMessageState
            // 
            this.lblMessageState.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMessageState.Location = new System.Drawing.Point(8, 152);
            this.lblMessageState.Name = "lblMessageState";
            this.lblMessageState.Size = new System.Drawing.Size(224, 23);
            this.lblMessageState.TabIndex = 7;
            this.lblMessageState.Text = "     Connexion au service en cours...";
            this.lblMessageState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMessageCenter
            // 
            this.lblMessageCenter.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessageCenter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMessageCenter.Location = new System.Drawing.Point(0, 128);
            this.lblMessageCenter.Name = "lblMessageCenter";
            this.lblMessageCenter.Size = new System.Drawing.Size(192, 16);
            this.lblMessageCenter.TabIndex = 6;
            this.lblMessageCenter.Text = "MibeTo Online";
            this.lblMessageCenter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblView
            // 
            this.lblView.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblView.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblView.Location = new System.Drawing.Point(0, 8);
            this.lblView.Name = "lblView";
            this.lblView.Size = new System.Drawing.Size(192, 16);
            this.lblView.TabIndex = 5;
            this.lblView.Text = "      Voir aussi";
            this.lblView.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // HomeExplorer
            // 
            this.Controls.Add(this.panSeeAlso);
            this.Controls.Add(this.lblOpen);
            this.Controls.Add(this.lblTitle);
            this.Name = "HomeExplorer";
            this.Size = new System.Drawing.Size(256, 360);
            this.panSeeAlso.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Looks up the command by its string key in the application's Commands and runs it.
        /// </summary>
        private void OnLiveAction(object sender, EventArgs e)
        {
            this.m_application.Commands["AddRemoveLiveServiceCommand"].Execute();
        }
    }
}
