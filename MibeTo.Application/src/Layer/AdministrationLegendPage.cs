/*
 * Dialog for editing the application's legends. A LegendEditControl bound to the application's
 * legend list fills the middle panel, a command bar built by DefaultCommandBarManager sits in the
 * top panel, and a close button and an info label sit below. However the form is closed, OnClosing
 * sorts the legend list and saves it through the application. The help request opens the help
 * center on the legends page, and the info label shows an information message.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using System.Runtime.InteropServices;

using MibeTo.Controls;
using MibeTo.Controls.Helper;


using MibeTo.Framework;
using MibeTo.Framework.Core;

namespace MibeTo.Application.Layer
{
    /// <summary>
	/// Boite de gestion des légendes
	/// </summary>
    public class AdministrationLegendPage : System.Windows.Forms.Form
    {
        [DllImport("user32.dll")]
        static extern int LockWindowUpdate(int hwndLock);

        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Panel panel1;
        private MibeTo.Controls.OCButton btnClose;
        private IApplication m_application;

        private DefaultCommandBarManager m_default;
        private MibeTo.Application.Component.LegendEditControl m_editControl = null;      
        private System.Windows.Forms.Label lblMore;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="application"></param>
        internal AdministrationLegendPage(IApplication application)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();                                   
            m_application = application;            
            // The edit control must exist before CreateControls runs, because that method
            // positions it and gives it its data source.
            m_editControl = new Component.LegendEditControl(application);

            CreateControls();
            m_editControl.SetResourcesString(application);
            

            m_default = new DefaultCommandBarManager(application, panelTop);
            m_default.Perform();
            ApplicationHelper.SetIcon(this);
            m_default.RequestHelp += new EventHandler(m_default_RequestHelp);      
            this.SetStringResources();
        }

        private void CreateControls()
        {
            m_editControl.Location = new Point(0, 1);

            // The editor receives the application's own legend list, the same list that OnClosing
            // sorts and saves.
            m_editControl.SetDatasource(m_application.Legends.Legends);
            
            this.panel1.Controls.Add(m_editControl);

            btnClose = new OCButton();
            // The position depends on sizes already set by InitializeComponent. panel1 ends at y =
            // 304 (40 + 264), so the button sits at y = 312, 100 pixels left of the form's outer
            // right edge.
            btnClose.Location = new Point(this.Width - 100, this.panel1.Bottom + 8);
            btnClose.Size = new System.Drawing.Size(80, 24);
            btnClose.Name = "btnClose";
            btnClose.TabIndex = 4;
            btnClose.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.close.gif");
            // SetStringResources, called later in the constructor, overwrites this with the
            // BTN_CLOSE resource string.
            btnClose.Text = "Fermer";
            btnClose.Click += new EventHandler(btnClose_Click);

            this.Controls.Add(btnClose);
        }

        private void SetStringResources()
        {
            this.Text = m_application.GetResourceString("LGD_PGE");
            this.btnClose.Text = m_application.GetResourceString("BTN_CLOSE");
            this.lblMore.Text = m_application.GetResourceString("ADM_LEGEND_MORE_ABOUT");

            // The click handler is attached here rather than in InitializeComponent.
            // SetStringResources must therefore run only once, or each click would show the
            // message more than once.
            this.lblMore.Click += new EventHandler(lblMore_Click);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Edited legends were appended at the end; their priority (Index) orders them again,
            // as a reload from the file would.
            m_application.Legends.Legends.Sort();
            m_application.Legends.PerformSave();
            base.OnClosing(e);            
        }

        /// <summary>
		/// Fermer la boite
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void btnClose_Click(object sender, EventArgs e)
        {	
			// Setting DialogResult on a modal form closes it, which triggers OnClosing and so
			// saves the legends.
			this.DialogResult = DialogResult.Cancel;
        }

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



        void m_default_RequestHelp(object sender, EventArgs e)
        {
            using (MibeTo.Application.Layer.HelpCenterPage page = new MibeTo.Application.Layer.HelpCenterPage(m_application))
            {
                page.Navigate("%help%Legends.rtf");                
                // The help page is shown modally over the main window, which is reached by casting
                // the application to OCApplication.
                page.ShowDialog(((OCApplication)m_application).Parent);
            }
        }
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelTop = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblMore = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.BackColor = System.Drawing.Color.Gray;
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(530, 26);
            this.panelTop.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Location = new System.Drawing.Point(8, 40);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(512, 264);
            this.panel1.TabIndex = 3;
            // 
            // lblMore
            // 
            this.lblMore.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblMore.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMore.Location = new System.Drawing.Point(8, 312);
            this.lblMore.Name = "lblMore";
            this.lblMore.Size = new System.Drawing.Size(288, 32);
            this.lblMore.TabIndex = 4;
            // 
            // AdministrationLegendPage
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(530, 344);
            this.Controls.Add(this.lblMore);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelTop);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdministrationLegendPage";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Gestion des légendes";
            this.ResumeLayout(false);

        }        

        private void lblMore_Click(object sender, EventArgs e)
        {
            m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"), m_application.GetResourceString("ADM_LEGEND_MORE_EXCLUSIF"),
                MessageBoxIcon.Information, MessageBoxButtons.OK);
        }
    }   
}
