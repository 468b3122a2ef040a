/*
 * A fixed-size dialog where the user picks an object type from a sorted list on the left, and the
 * matching editor appears in the right-hand panel. The constructor builds the designer controls,
 * adds the close button and status images, and hooks the list's selection event. It then selects
 * the first entry if there is one and installs the command bar in the top panel. Each selection
 * hides panel1's current children, asks an EditControlFactory for the type's editor, adds it the
 * first time it is seen and shows it, with form redraw frozen meanwhile. Editors report status
 * through SendMessage, which sets the icon and text of the bottom label.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using WinForms = System.Windows.Forms;

using MibeTo.Framework;
using MibeTo.Framework.Core;
using MibeTo.Application.Component;
using MibeTo.Food;
using MibeTo.Controls;
using MibeTo.Controls.Helper;


using System.Resources;
namespace MibeTo.Application.Layer {
    /// <summary>
    /// Description résumée de AdministrationListPage.
    /// </summary>
    public class AdministrationListPage : System.Windows.Forms.Form {
        private System.Windows.Forms.Panel panelTop;
        private MibeTo.Application.Component.ObjectTypeListBox lstObjectType;
        private System.Windows.Forms.Panel panel1;
        private MibeTo.Controls.OCButton btnClose;
        private IApplication m_application;
        private System.Windows.Forms.Label lblMessage;
        private EditControlFactory m_editFactory;
        /// <summary>
        /// Status icons for lblMessage, indexed 0, 1 and 2 in the order CreateControls adds them;
        /// iec_SendMessage turns a message type into one of these indexes.
        /// </summary>
        private System.Windows.Forms.ImageList m_imageList;
        private DefaultCommandBarManager m_default;

        [DllImport("user32.dll", EntryPoint = "LockWindowUpdate")]
        static extern int LockWindowUpdateNative(int hwndLock);

        /// <summary>
        /// Where user32 has no LockWindowUpdate (Mono), drawing is simply not frozen.
        /// </summary>
        static int LockWindowUpdate(int hwndLock) {
            // A missing entry point or missing library both return 0, which callers ignore, so
            // selection still works without freezing redraw.
            try {
                return LockWindowUpdateNative(hwndLock);
            } catch (EntryPointNotFoundException) {
                return 0;
            } catch (DllNotFoundException) {
                return 0;
            }
        }

        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.Container components = null;
        internal AdministrationListPage(IApplication application) {
            // Must run first, since CreateControls sets properties on lblMessage, which is created
            // here.
            InitializeComponent();
            this.m_application = application;
            // CreateControls reads resource strings, so m_application has to be assigned before
            // this call.
            this.CreateControls();
            // The factory is created before the list is initialised and an entry is selected,
            // because the selection handler needs it.
            m_editFactory = new EditControlFactory(application);

            this.lstObjectType.Init(application);
            // The handler is attached before index 0 is selected, so if that selection raises
            // SelectObjectType, the first editor loads while the form is being built.
            this.lstObjectType.SelectObjectType += new EventHandler(lstObjectType_SelectObjectType);
            if (lstObjectType.Items.Count > 0) {
                lstObjectType.SelectedIndex = 0;
            }
            ApplicationHelper.SetIcon(this);
            this.m_default = new DefaultCommandBarManager(application, this.panelTop);
            this.m_default.Perform();
            this.m_default.RequestHelp += new EventHandler(m_default_RequestHelp);

            // The title from resources replaces the text set by InitializeComponent.
            this.Text = m_application.GetResourceString("LST_TITLE");
        }

        private void CreateControls() {
            this.btnClose = new OCButton();
            this.btnClose.Location = new System.Drawing.Point(424, 330);
            this.btnClose.Size = new System.Drawing.Size(80, 24);
            this.btnClose.Name = "btnClose";
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = m_application.GetResourceString("BTN_CLOSE");
            this.btnClose.Click += new EventHandler(btnClose_Click);
            this.Controls.Add(this.btnClose);
            this.btnClose.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.close.gif");

            m_imageList = new ImageList();
            m_imageList.Images.Add(RessourceHelper.GetImage("MibeTo.Application.Resources.1.gif"));
            m_imageList.Images.Add(RessourceHelper.GetImage("MibeTo.Application.Resources.2.gif"));
            m_imageList.Images.Add(RessourceHelper.GetImage("MibeTo.Application.Resources.3.gif"));

            this.lblMessage.TextAlign = ContentAlignment.MiddleLeft;
            this.lblMessage.ImageAlign = ContentAlignment.MiddleLeft;
            this.lblMessage.ImageList = this.m_imageList;
            // The leading spaces leave room for the icon, since text and image are both aligned
            // MiddleLeft and would otherwise overlap.
            this.lblMessage.Text = "      " + m_application.GetResourceString("LST_SELECT");
            this.lblMessage.ImageIndex = 0;
        }

        /// <summary>
        /// Changes the selection only when the list holds the type; otherwise it shows a warning
        /// and keeps the current selection.
        /// </summary>
        internal void SetFocusObjectType(ObjectType type) {
            if (this.lstObjectType.Contains(type)) {
                this.lstObjectType.SelectedObjectType = type;
            } else {
                this.m_application.ShowMessage("MibeTo", "L'élément spécifié n'est pas géré.\nImpossible de continuer.", MessageBoxIcon.Warning, MessageBoxButtons.OK);
            }
        }
        /// <summary>
        /// The item must not be null, since its ObjectType is read first; after selecting that
        /// type, the editor is fetched again and asked to select the item, and a null editor is
        /// silently skipped.
        /// </summary>
        internal void SetFocusObject(BaseObject item) {
            if (this.lstObjectType.Contains(item.ObjectType)) {
                this.lstObjectType.SelectedObjectType = item.ObjectType;
                IEditControl iec = m_editFactory.GetIEditControl(this.lstObjectType.SelectedObjectType);
                if (iec != null) {
                    iec.SetSelectedItem(item);
                }

            } else {
                this.m_application.ShowMessage("MibeTo", "L'élément spécifié n'est pas géré.\nImpossible de continuer.", MessageBoxIcon.Warning, MessageBoxButtons.OK);
            }

        }
        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form
        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent() {
            this.panelTop = new System.Windows.Forms.Panel();
            this.lstObjectType = new MibeTo.Application.Component.ObjectTypeListBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.BackColor = System.Drawing.Color.Gray;
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(522, 26);
            this.panelTop.TabIndex = 1;
            // 
            // lstObjectType
            // 
            this.lstObjectType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstObjectType.Location = new System.Drawing.Point(8, 40);
            this.lstObjectType.Name = "lstObjectType";
            this.lstObjectType.SelectedObjectType = MibeTo.Framework.Core.ObjectType.None;
            this.lstObjectType.Size = new System.Drawing.Size(168, 275);
            this.lstObjectType.Sorted = true;
            this.lstObjectType.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Location = new System.Drawing.Point(192, 40);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(312, 272);
            this.panel1.TabIndex = 3;
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(8, 328);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(408, 23);
            this.lblMessage.TabIndex = 5;
            // 
            // AdministrationListPage
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(522, 362);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lstObjectType);
            this.Controls.Add(this.panelTop);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(528, 394);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(528, 394);
            this.Name = "AdministrationListPage";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Gestion des listes";
            this.ResumeLayout(false);

        }
        #endregion
        private void btnClose_Click(object sender, EventArgs e) {
            // Setting DialogResult on a form shown modally closes it with Cancel.
            this.DialogResult = DialogResult.Cancel;
        }

        private void lstObjectType_SelectObjectType(object sender, EventArgs e) {

            this.HideControls();

            this.lblMessage.Text = "      " + m_application.GetResourceString("LST_LOADING");
            this.lblMessage.ImageIndex = 0;
            // Lets the loading message paint before the editor is built and before redraw is
            // frozen.
            System.Windows.Forms.Application.DoEvents();

            this.Cursor = Cursors.WaitCursor;
            // Freezes redraw of the whole form while the editor is created and shown; passing 0 at
            // the end releases it.
            LockWindowUpdate(this.Handle.ToInt32());
            IEditControl rec = m_editFactory.GetIEditControl(lstObjectType.SelectedObjectType);
            if (rec != null) {
                LoadEditor(rec, lstObjectType.SelectedObjectType);
                #region Message
                this.lblMessage.Text = "      " + Utility.Format(m_application.GetResourceString("LST_LOADED"), lstObjectType.Text);
                  
                this.lblMessage.ImageIndex = 0;
                #endregion
            } else {
                #region Message
                this.lblMessage.Text = "      " + Utility.Format(m_application.GetResourceString("LST_ERROR"), lstObjectType.Text);
                
                // Index 2, the third image added in CreateControls, marks a type for which the
                // factory returned no editor.
                this.lblMessage.ImageIndex = 2;
                #endregion
            }

            LockWindowUpdate(0);
            this.Cursor = Cursors.Default;

        }
        /// <summary>
        /// Editors are hidden rather than removed, so a loaded editor keeps its state and
        /// LoadEditor can show it again; suspending layout gives one layout pass for all of them.
        /// </summary>
        private void HideControls() {
            this.panel1.SuspendLayout();
            for (int i = 0; i < this.panel1.Controls.Count; i++) {
                this.panel1.Controls[i].Visible = false;
            }
            this.panel1.ResumeLayout(true);
        }
        private void LoadEditor(IEditControl iec, MibeTo.Framework.Core.ObjectType type) {
            // SendMessage is subscribed and the size set only when the control is first added, so
            // an editor shown again does not deliver each message twice.
            if (!this.panel1.Controls.Contains(iec.GetEditControl())) {
                iec.SendMessage += new MessageEventHandler(iec_SendMessage);
                this.panel1.Controls.Add(iec.GetEditControl());
                iec.GetEditControl().Size = this.panel1.Size;
            }
            iec.GetEditControl().Visible = true;

        }
        private void iec_SendMessage(object sender, MessageEventArgs e) {
            // The message type is shifted down by one to index m_imageList: a MessageType value of
            // 1 shows image 0, and 3 shows image 2.
            this.lblMessage.ImageIndex = ((int)e.MessageType) - 1;
            this.lblMessage.Text = "      " + e.Message;
        }
        #region Support
        private void m_default_RequestHelp(object sender, EventArgs e) {
            // The using block disposes the help dialog once it closes; the cast requires
            // m_application to be an OCApplication, whose Parent owns the modal dialog.
            using (HelpCenterPage help = new HelpCenterPage(m_application)) {
                help.Navigate("%help%Lists.rtf");
                help.ShowDialog(((OCApplication)m_application).Parent);

            }
        }
        #endregion
    }
}
