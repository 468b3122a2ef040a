namespace MibeTo.Application.Layer {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using MibeTo.Framework.Core;
    using MibeTo.Controls;
    using MibeTo.Controls.Helper;
    using MibeTo.Messaging;

    /// <summary>
    /// Description résumée de CreateWine.
    /// </summary>
	public class WinePurchase : Form {

        #region Form variables
        private System.Windows.Forms.Label label2;
        private MibeTo.Controls.OCButton btnCancel;
        private MibeTo.Controls.OCButton btnSave;
        private System.Windows.Forms.Label label3;
        private MibeTo.Controls.OCTextBox txtBuy;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private MibeTo.Controls.OCTextBox txtConsume;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label1;
        private MibeTo.Controls.OCTextBox txtDate;
        private System.Windows.Forms.Panel panCommands;
        private MibeTo.Controls.OCCommentEx txtComment;
        private MibeTo.Controls.OCAutoCompleteComboBox cmbProvider;
        private MibeTo.Controls.OCTextBox txtBuyPrice;
        private System.Windows.Forms.Label lblBuyPrice;
		private System.ComponentModel.Container components = null;
        #endregion

        #region Form variables
        IApplication m_application = null;
        PurchaseSales m_purchase = null;
        DefaultCommandBarManager m_manager = null;
        private Wine m_wine = null;
        #endregion

        internal WinePurchase(IApplication application, PurchaseSales sales, Wine wine) {

            //
            // Requis pour la prise en charge du Concepteur Windows Form
            //
            InitializeComponent();
            ApplicationHelper.SetIcon(this);
            m_purchase = sales;
            m_application = application;

            LoadCombo();
            //
            // Barre de commande
            //
            m_manager = new DefaultCommandBarManager(application, panCommands);
            m_manager.Perform();
            m_manager.SetValues(false, false);
            //
            // Boutons du formulaire
            //
            btnSave.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.save.gif");
            btnSave.Click += new EventHandler(this.btnSave_Click);
            btnCancel.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.wcancel.gif");
            btnCancel.Click += new EventHandler(this.btnCancel_Click);
            //
            // Poste les informations vers l'interface
            //
            BindObjectToUI();

            m_wine = wine;

            SetResourceString();
        }

        private void SetResourceString() {

            this.Text = m_application.GetResourceString("SALES_TITLE");
            label1.Text = m_application.GetResourceString("SALES_DATE");
            label2.Text = m_application.GetResourceString("SALES_PROVIDER");
            label3.Text = m_application.GetResourceString("SALES_PURCHASE");
            label4.Text = m_application.GetResourceString("SALES_UNIT_PRICE");
            label5.Text = m_application.GetResourceString("SALES_CONSUME");
            label6.Text = m_application.GetResourceString("SALES_COMMENT");
            btnSave.Text = m_application.GetResourceString("BTN_SAVE");
            btnCancel.Text = m_application.GetResourceString("BTN_CANCEL");
            lblBuyPrice.Text = m_application.GetResourceString("WIN_BUY_PRICE") + " : " + m_wine.BuyPrice.ToString();
        }

        public PurchaseSales PurchaseSales {
            get { return m_purchase; }
        }

        private void LoadCombo() {
            ControlHelper.PushContactsToCombo(cmbProvider, m_application.ActiveCellar.GetCollection((ushort)ObjectType.Provider));
            // Insère un marque page en tête du combo
            cmbProvider.Items.Insert(0, new EmptyContact());
        }

        #region Bindind methods

        private void BindObjectToUI() {
            txtBuyPrice.Text = m_purchase.Price.ToString();
            txtBuy.Text = m_purchase.PurchaseBottles.ToString();
            txtComment.Text = m_purchase.Comment;
            txtConsume.Text = m_purchase.ConsumeBottles.ToString();
            txtDate.Text = m_purchase.Date.ToShortDateString();

            SelectContact();
            if (cmbProvider.SelectedIndex < 0) {
                cmbProvider.SelectedIndex = 0;
            }
        }

        private void SelectContact() {
            // Si pas de contact on s'arrête
            if (m_purchase.Provider.SystemUID == "0000")
            {
                for (int i = 0; i < cmbProvider.Items.Count; i++)
                {
                    if (cmbProvider.Items[i] is EmptyContact)
                    {
                        cmbProvider.SelectedIndex = i;
                        return;
                    }
                }
                return;
            }
            
            // Recherche du contact
            cmbProvider.SelectedItem = m_purchase.Provider;
        }

        private void BindUIToObject() {

            m_purchase.Date = Utility.TryParse(txtDate.Text, DateTime.Now);
            m_purchase.Comment = txtComment.Text;
            m_purchase.ConsumeBottles = Utility.TryParse(txtConsume.Text,(Byte)0);
            m_purchase.PurchaseBottles = Utility.TryParse(txtBuy.Text,(Byte)0);
            m_purchase.Price = Utility.TryParse(txtBuyPrice.Text,(Single)0);
            if (cmbProvider.Items[cmbProvider.SelectedIndex] is EmptyContact) {
                m_purchase.Provider = null;
            }
            else if (cmbProvider.Items[cmbProvider.SelectedIndex] is Provider) {
                m_purchase.Provider = (cmbProvider.Items[cmbProvider.SelectedIndex] as Provider);
            }
            else {
                m_purchase.Provider = null;
            }
        }
        #endregion

        #region Nettoyage des ressources
		/// <summary>
		/// Nettoyage des ressources utilisées.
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

		#region Code généré par le Concepteur Windows Form
        private void InitializeComponent() {
            this.label2 = new System.Windows.Forms.Label();
            this.btnCancel = new MibeTo.Controls.OCButton();
            this.btnSave = new MibeTo.Controls.OCButton();
            this.label3 = new System.Windows.Forms.Label();
            this.txtBuy = new MibeTo.Controls.OCTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtBuyPrice = new MibeTo.Controls.OCTextBox();
            this.cmbProvider = new MibeTo.Controls.OCAutoCompleteComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtConsume = new MibeTo.Controls.OCTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtComment = new MibeTo.Controls.OCCommentEx();
            this.txtDate = new MibeTo.Controls.OCTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panCommands = new System.Windows.Forms.Panel();
            this.lblBuyPrice = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 23);
            this.label2.TabIndex = 2;
            this.label2.Text = "Fournisseur";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnCancel.Image = null;
            this.btnCancel.Location = new System.Drawing.Point(264, 216);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Annuler";
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.Transparent;
            this.btnSave.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnSave.Image = null;
            this.btnSave.Location = new System.Drawing.Point(152, 216);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(96, 23);
            this.btnSave.TabIndex = 7;
            this.btnSave.Text = "Enregistrer";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 96);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 23);
            this.label3.TabIndex = 5;
            this.label3.Text = "Achat";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtBuy
            // 
            this.txtBuy.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBuy.Location = new System.Drawing.Point(96, 96);
            this.txtBuy.MaxLength = 3;
            this.txtBuy.Name = "txtBuy";
            this.txtBuy.Size = new System.Drawing.Size(48, 21);
            this.txtBuy.TabIndex = 3;
            this.txtBuy.Text = "";
            this.txtBuy.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(184, 96);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 23);
            this.label4.TabIndex = 7;
            this.label4.Text = "Prix à l\'unité";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtBuyPrice
            // 
            this.txtBuyPrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBuyPrice.Location = new System.Drawing.Point(272, 96);
            this.txtBuyPrice.MaxLength = 8;
            this.txtBuyPrice.Name = "txtBuyPrice";
            this.txtBuyPrice.Size = new System.Drawing.Size(72, 21);
            this.txtBuyPrice.TabIndex = 4;
            this.txtBuyPrice.Text = "";
            this.txtBuyPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // cmbProvider
            // 
            this.cmbProvider.Location = new System.Drawing.Point(96, 64);
            this.cmbProvider.Name = "cmbProvider";
            this.cmbProvider.Size = new System.Drawing.Size(248, 21);
            this.cmbProvider.Sorted = true;
            this.cmbProvider.TabIndex = 2;
            this.cmbProvider.Leave += new System.EventHandler(this.cmbProvider_Leave);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 128);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(88, 23);
            this.label5.TabIndex = 10;
            this.label5.Text = "Consommation";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtConsume
            // 
            this.txtConsume.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtConsume.Location = new System.Drawing.Point(96, 128);
            this.txtConsume.MaxLength = 3;
            this.txtConsume.Name = "txtConsume";
            this.txtConsume.Size = new System.Drawing.Size(48, 21);
            this.txtConsume.TabIndex = 5;
            this.txtConsume.Text = "";
            this.txtConsume.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 160);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(88, 23);
            this.label6.TabIndex = 12;
            this.label6.Text = "Commentaire";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtComment
            // 
            this.txtComment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtComment.Location = new System.Drawing.Point(96, 160);
            this.txtComment.MaxLength = 250;
            this.txtComment.Name = "txtComment";
            this.txtComment.Size = new System.Drawing.Size(248, 28);
            this.txtComment.TabIndex = 6;
            this.txtComment.Text = "";
            // 
            // txtDate
            // 
            this.txtDate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.txtDate.Location = new System.Drawing.Point(96, 32);
            this.txtDate.MaxLength = 10;
            this.txtDate.Name = "txtDate";
            this.txtDate.Size = new System.Drawing.Size(112, 21);
            this.txtDate.TabIndex = 1;
            this.txtDate.Text = "";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(8, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Date";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panCommands
            // 
            this.panCommands.BackColor = System.Drawing.Color.Gray;
            this.panCommands.Dock = System.Windows.Forms.DockStyle.Top;
            this.panCommands.Location = new System.Drawing.Point(0, 0);
            this.panCommands.Name = "panCommands";
            this.panCommands.Size = new System.Drawing.Size(350, 26);
            this.panCommands.TabIndex = 13;
            // 
            // lblBuyPrice
            // 
            this.lblBuyPrice.Location = new System.Drawing.Point(8, 216);
            this.lblBuyPrice.Name = "lblBuyPrice";
            this.lblBuyPrice.Size = new System.Drawing.Size(120, 23);
            this.lblBuyPrice.TabIndex = 14;
            this.lblBuyPrice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // WinePurchase
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(350, 248);
            this.Controls.Add(this.lblBuyPrice);
            this.Controls.Add(this.panCommands);
            this.Controls.Add(this.txtDate);
            this.Controls.Add(this.txtComment);
            this.Controls.Add(this.txtConsume);
            this.Controls.Add(this.txtBuyPrice);
            this.Controls.Add(this.txtBuy);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cmbProvider);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WinePurchase";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Assemblages";
            this.ResumeLayout(false);

        }
		#endregion

        #region Handler
        private void btnCancel_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
        }

        private void btnSave_Click(object sender, EventArgs e) {
            BindUIToObject();
            this.DialogResult = DialogResult.OK;
        }

        private void cmbProvider_Leave(object sender, System.EventArgs e) {

            if (cmbProvider.SelectedIndex == -1) {
                // Si il n'y a pas de texte, selection du marque page vide
                if (cmbProvider.Text.Trim() == String.Empty) {
                    if (cmbProvider.Items.Count > 0) {
                        cmbProvider.SelectedIndex = 0;
                    }
                }
                else {
                    //
                    // Le fournisseur n'existe pas on propose de le crée
                    ShowCreateDialogContact(ObjectType.Provider, cmbProvider);
                }
            }
        }

        private Contact ShowCreateDialogContact(ObjectType type, ComboBox target) {

            // Affiche le boite de dialogue
            IConfirmDialogWindow w = (IConfirmDialogWindow)m_application.GetWindow(WindowType.ConfirmDialog);
            w.Name = "CreateItem";
            w.Text = m_application.GetResourceString("MSG_CREATE_ITEM");
            w.ShowDialog();

            //
            // Si oui on crée l'element
            if (w.AlwaysActionType == AlwaysActionType.Yes) {
                return CreateContactElement(type, target);
            }
            else {
                // Si non, on vide le combo box
                ResetContactElement(target);
                return null;
            }
        }

        private Contact CreateContactElement(ObjectType type, ComboBox target) {

            // Mise à jour de l'interface
            this.Cursor = Cursors.WaitCursor;
            System.Windows.Forms.Application.DoEvents();

            Contact prov = (Contact)m_application.ActiveCellar.CreateItem(type);
            prov.Name = target.Text;
            prov.Save();
            //
            // Ajoute l'element au combo
            cmbProvider.Items.Add(prov);
            cmbProvider.SelectedItem = prov;

            // Mise à jour de l'interface
            System.Windows.Forms.Application.DoEvents();
            this.Cursor = Cursors.Default;

            return prov;
        }
        private void ResetContactElement(ComboBox target) {
            target.Text = "(Vide)";
        }
        #endregion
    }
}
