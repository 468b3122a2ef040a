/*
 * Shows a CheckedItemCollection in a sorted checked list and, on Apply, writes the user's ticks
 * back into the same item objects. Bind adds each item and ticks those already marked Checked, and
 * a link toggles every tick at once. Apply or Enter copies the ticks and sets DialogResult to OK.
 * Cancel or Escape sets DialogResult to Cancel and leaves the items unchanged.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using MibeTo.Controls;
using MibeTo.Controls.Helper;
using MibeTo.Framework;

namespace MibeTo.Application.Layer { 
    /// <summary>
    /// Lets the user tick items of a CheckedItemCollection. Apply rewrites the Checked flags of the
    /// passed collection itself; Cancel leaves them as they were.
    /// </summary>
    public class CheckedListBoxPage : Form {
        private OCButton cancel;
        private System.Windows.Forms.CheckedListBox checkedListBox1;
        private OCButton apply;
        private System.Windows.Forms.LinkLabel checkUnchek;
        private System.ComponentModel.Container components = null;

        private IApplication m_app = null;
        
        private CheckedItemCollection items = null;

        /// <summary>
        /// Both arguments are required. Handlers are attached after InitializeComponent because the
        /// buttons do not exist before it.
        /// </summary>
        public CheckedListBoxPage(IApplication app, CheckedItemCollection items) {
            
            if(app == null) throw new ArgumentNullException("app");
            // A null collection would otherwise fail later in Bind at items.Count, so it is
            // rejected here before any control exists.
            if(items == null) throw new ArgumentNullException("items");

            m_app = app;

            this.items = items;

            InitializeComponent();
            this.cancel.Click += new System.EventHandler(OnCancel);
            this.apply.Click += new System.EventHandler(OnApply);

            ApplicationHelper.SetIcon(this);
            this.KeyPreview = true;
            this.KeyDown += new KeyEventHandler(this.OnKeyDownEx);
            
            PerformTranslation();
            Bind();

        }
        
        private void PerformTranslation() { 
            
            this.apply.Text = m_app.GetResourceString("BTN_APPLY");
            this.cancel.Text = m_app.GetResourceString("BTN_CANCEL");
            this.Text = m_app.GetResourceString("CHECKEDPage");
            this.checkUnchek.Text = m_app.GetResourceString("CheckUncheck");

            this.cancel.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.wcancel.gif");
            this.apply.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.update.gif");
        }
        /// <summary>
        /// BeginUpdate and EndUpdate hold back redrawing while the list is filled one item at a
        /// time.
        /// </summary>
        private void Bind() {
            
            int i;

            checkedListBox1.BeginUpdate();
            for(i = 0; i < items.Count; i++) {
                CheckedItem item = items[i];
                // Because Sorted is on, Add returns the row where the item actually landed, not i.
                // That returned index is the one SetItemChecked needs. Each row displays the
                // item's ToString().
                int index = checkedListBox1.Items.Add(item);
                if(item.Checked) {
                    checkedListBox1.SetItemChecked(index, true);
                }
            }
            checkedListBox1.EndUpdate();
            
        }

	    /// <summary>
	    /// InitializeComponent never assigns components, so base.Dispose is what releases the
	    /// controls.
	    /// </summary>
	    protected override void Dispose( bool disposing ) {
		    if(disposing) {
				if (components != null) {
					components.Dispose();
				}
		    }
		    base.Dispose(disposing);
	    }

		#region InitializeComponent
        /// <summary>
        /// The apply and cancel click handlers are attached in the constructor, not here, and the
        /// $-prefixed texts are replaced by PerformTranslation. CheckOnClick lets a single click
        /// toggle a row instead of first selecting it.
        /// </summary>
        private void InitializeComponent() {
            this.apply = new MibeTo.Controls.OCButton();
            this.cancel = new MibeTo.Controls.OCButton();
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.checkUnchek = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // apply
            // 
            this.apply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.apply.BackColor = System.Drawing.Color.Transparent;
            this.apply.Cursor = System.Windows.Forms.Cursors.Hand;
            this.apply.DialogResult = System.Windows.Forms.DialogResult.None;
            this.apply.Image = null;
            this.apply.Location = new System.Drawing.Point(226, 240);
            this.apply.Name = "apply";
            this.apply.Size = new System.Drawing.Size(96, 24);
            this.apply.TabIndex = 9;
            this.apply.Text = "Enregistrer";
            // 
            // cancel
            // 
            this.cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancel.BackColor = System.Drawing.Color.Transparent;
            this.cancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cancel.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cancel.Image = null;
            this.cancel.Location = new System.Drawing.Point(338, 240);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(80, 24);
            this.cancel.TabIndex = 10;
            this.cancel.Text = "Annuler";
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.checkedListBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.checkedListBox1.CheckOnClick = true;
            this.checkedListBox1.Location = new System.Drawing.Point(0, 0);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new System.Drawing.Size(426, 226);
            this.checkedListBox1.Sorted = true;
            this.checkedListBox1.TabIndex = 11;
            // 
            // checkUnchek
            // 
            this.checkUnchek.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkUnchek.Location = new System.Drawing.Point(8, 240);
            this.checkUnchek.Name = "checkUnchek";
            this.checkUnchek.Size = new System.Drawing.Size(192, 23);
            this.checkUnchek.TabIndex = 12;
            this.checkUnchek.TabStop = true;
            this.checkUnchek.Text = "$checkUnchek";
            this.checkUnchek.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.checkUnchek.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnCheckUncheckAll);
            // 
            // CheckedListBoxPage
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(426, 271);
            this.Controls.Add(this.checkUnchek);
            this.Controls.Add(this.checkedListBox1);
            this.Controls.Add(this.apply);
            this.Controls.Add(this.cancel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckedListBoxPage";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "$checkedlistboxtitle";
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Only sets DialogResult. Nothing is written back to the items before OnApply, so
        /// cancelling or closing the window leaves every Checked flag as Bind found it.
        /// </summary>
        private void OnCancel(object sender, System.EventArgs e) { 
            this.DialogResult = DialogResult.Cancel;
        }             
        /// <summary>
        /// All flags are cleared first so that items unticked in the list end up false; only the
        /// ticked ones are then set. Each ticked entry is cast back to CheckedItem, so it must be
        /// one of the objects added in Bind.
        /// </summary>
        private void OnApply(object sender, System.EventArgs e) {
            
            // On remet tout à zero
            for(int i = 0; i < items.Count; i++) {
                items[i].Checked = false;
            }

            foreach(CheckedItem item in checkedListBox1.CheckedItems) {
                item.Checked = true;                            
            }

            // Setting DialogResult on a modal form closes it.
            this.DialogResult = DialogResult.OK;
        }

        #region OnKeyDownEx
        /// <summary>
        /// Enter applies and Escape cancels from anywhere in the form, since KeyPreview is on.
        /// </summary>
        private void OnKeyDownEx(object sender, KeyEventArgs e) {

            // OnApply ignores its sender and arguments, so calling it here behaves exactly like a
            // click on apply.
            if(e.KeyCode == Keys.Enter) {
                OnApply(this, System.EventArgs.Empty);
                return;
            }
            // The form sets no CancelButton, so this handler is what lets Escape end the dialog.
            if(e.KeyCode == Keys.Escape) {                
                this.DialogResult = DialogResult.Cancel;
            }
        }
        #endregion

        #region Check
        /// <summary>
        /// Changes only the ticks in the list. The collection's flags change only if Apply follows.
        /// </summary>
        private void Check(bool checkAll) {

            checkedListBox1.BeginUpdate();
            for(int i = 0; i < checkedListBox1.Items.Count; i++) {
                checkedListBox1.SetItemChecked(i, checkAll);
            }
            checkedListBox1.EndUpdate();
        }
        #endregion
        #region OnCheckUncheckAll
        /// <summary>
        /// Toggles the whole list: if any item is ticked, all are cleared, otherwise all are
        /// ticked. With 2 of 5 ticked, one click clears all and a second ticks all 5. An empty list
        /// does nothing.
        /// </summary>
        private void OnCheckUncheckAll(object sender, LinkLabelLinkClickedEventArgs e) {
            
            if(checkedListBox1.Items.Count == 0) return;
            if(checkedListBox1.CheckedItems.Count > 0) {
                Check(false);
                return;
            }
            Check(true);
        }
        #endregion
    }
}
