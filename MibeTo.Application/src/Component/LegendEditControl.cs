/*
 * Edits the legends of a LegendCollection in a WinForms control. The top combo lists the
 * collection's legends behind an empty entry at position 0, which stands for a new legend; picking
 * an entry clears the fields and refills them from that legend. Saving builds either one legend
 * from the "if" type, operator and value, or a MultipleLegend holding an "if" and an "else" legend
 * when the second value is filled in. It then replaces the edited entry and reselects the last
 * item. The list stays empty until SetDatasource is called, and the warning texts stay empty until
 * SetResourcesString runs. m_color is shared by the swatch, the color dialog and every saved
 * legend.
 */
using MibeTo.Controls;
using MibeTo.Controls.Helper;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MibeTo.Application.Component
{
    public class LegendEditControl : UserControl
    {
        #region constructeurs
        /// <summary>
        /// InitializeComponent has to run first because every later step uses the controls it
        /// creates. m_application is set before LoadCombo, which passes it to the helper. The
        /// handlers are attached only after the combos are filled, so selection changes made while
        /// filling them reach no handler.
        /// </summary>
        public LegendEditControl(IApplication application)
        {
            InitializeComponent();
            m_application = application;
            LoadCombo();
            cmbLstLegend.SelectedIndexChanged += new EventHandler(cmbLstLegend_SelectedIndexChanged);
            btnOk.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.save.gif");
            btnDelete.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.closepane.gif");					
            cmbIfLegendType.SelectedIndexChanged +=new EventHandler(OnTypeLegendSelectedIndexChanged);
            cmbElseLegendType.SelectedIndexChanged +=new EventHandler(OnTypeLegendSelectedIndexChanged);
        }


        /// <summary>
        /// Shared by both type combos: the sender decides whether ocOp1 or ocOp2 is reloaded, with
        /// the operators m_helper reports as supported for the newly chosen type.
        /// </summary>
        private void OnTypeLegendSelectedIndexChanged(object sender,EventArgs e)
        {
                if(sender == cmbIfLegendType)
                {
                    m_helper.PushOperator(ocOp1,m_application,OperatorType.Equals ,m_helper.GetSupportedOperators(cmbIfLegendType));
                }
                else
                {
                    m_helper.PushOperator(ocOp2,m_application,OperatorType.Equals ,m_helper.GetSupportedOperators(cmbElseLegendType));
                }   
        }

        #endregion

        #region outils
        /// <summary>
        /// Fills and reads the type and operator combos, and builds legend objects from a type
        /// combo and a value text.
        /// </summary>
        private ComboBoxEnumHelper m_helper = new ComboBoxEnumHelper();
        private void LoadCombo()
        {
            m_helper.PushILegendToCombo(cmbIfLegendType, m_application);
            m_helper.PushILegendToCombo(cmbElseLegendType, m_application);
        }
        #endregion

        #region datasource
        private LegendCollection m_datasource = null;
        /// <summary>
        /// Saves and deletes change this collection through m_datasource. Reloading with index 0
        /// selects the empty "new legend" entry.
        /// </summary>
        public void SetDatasource(LegendCollection legends)
        {
            m_datasource = legends;
            LoadUserLegends(0);
        }
        #endregion

        #region Ressources
        /// <summary>
        /// The four messages are used by SaveLegend: MSG1 for an empty name, MSG2 for a missing
        /// type, MSG3 for an empty value and MSG4 when building or storing a legend fails.
        /// </summary>
        internal void SetResourcesString(IApplication application)
        {
            lblSelect.Text = application.GetResourceString("LGD_SELECT");
            grpProperties.Text = application.GetResourceString("LGD_GROUP_BOX");
            legendName.Text = application.GetResourceString("LGD_NAME");
            lblClassification.Text = application.GetResourceString("LGD_CLASSIFICATION");
            lblIf.Text = application.GetResourceString("LGD_IF");
            lblAnd.Text = application.GetResourceString("LGD_ELSE");
            lblThen.Text = application.GetResourceString("LGD_THEN");
            lblUpdate.Text = application.GetResourceString("LGD_UPDATE");
            m_deleteString = application.GetResourceString("LGD_DELETE_BOX");
            m_legendMsg1 = application.GetResourceString("LGD_MSG1");
            m_legendMsg2 = application.GetResourceString("LGD_MSG2");
            m_legendMsg3 = application.GetResourceString("LGD_MSG3");
            m_legendMsg4 = application.GetResourceString("LGD_MSG4");
            btnDelete.Text = application.GetResourceString("BTN_DELETE");
            btnOk.Text = application.GetResourceString("BTN_SAVE");
        }
        #endregion

        #region accesseur
        /// <summary>
        /// Rebuilds the combo from m_datasource, so datasource item i ends up at combo index i + 1.
        /// The value -2 selects the last item, which is the legend SaveLegend just appended. For
        /// example, 3 legends give 4 items and -2 selects index 3. Setting SelectedIndex goes
        /// through cmbLstLegend_SelectedIndexChanged when the index changes, and that refreshes the
        /// fields.
        /// </summary>
        private void LoadUserLegends(int selectedIndex)
        {
            cmbLstLegend.BeginUpdate();
            cmbLstLegend.Items.Clear();
            cmbLstLegend.DisplayMember = "UserName";
            for (int i = 0; i < m_datasource.Count; i++)
            {
                cmbLstLegend.Items.Add(m_datasource[i]);
            }
            // Inserted after the loop so the placeholder is always at index 0, which IsNew and the
            // button logic depend on.
            cmbLstLegend.Items.Insert(0, EmptyLegend.Empty);
            cmbLstLegend.EndUpdate();
            if (selectedIndex == -2)
            {
                cmbLstLegend.SelectedIndex = cmbLstLegend.Items.Count - 1;
            }
            else
            {
                cmbLstLegend.SelectedIndex = selectedIndex;
            }

        }

        /// <summary>
        /// True while the placeholder is selected; in that case saving appends without removing
        /// anything.
        /// </summary>
        private bool IsNew
        {
            get { return cmbLstLegend.SelectedIndex == 0; }
        }
        /// <summary>
        /// Casts whatever item is selected. The callers here read it only while an entry above
        /// index 0 is selected, because the Delete button and the !IsNew checks guard them.
        /// </summary>
        public ILegend Selected
        {
            get { return (ILegend)(cmbLstLegend.Items[cmbLstLegend.SelectedIndex]); }
        }
        #endregion

        #region events
        /// <summary>
        /// Both operator combos are reloaded first, based on the current type selections. For a
        /// MultipleLegend, element 0 is the "if" part and element 1 the "else" part, the same order
        /// in which SaveLegend adds them, and the name, index and color come from the "if" part.
        /// Each operator is selected after its type because a type change can reload the operator
        /// list through OnTypeLegendSelectedIndexChanged.
        /// </summary>
        private void SetActiveLegend(ILegend legend)
        {
            
            txtLegendName.Text = legend.UserName;
            m_helper.PushOperator(ocOp1,m_application,OperatorType.Equals ,m_helper.GetSupportedOperators(cmbIfLegendType));
            m_helper.PushOperator(ocOp2,m_application,OperatorType.Equals ,m_helper.GetSupportedOperators(cmbElseLegendType));	
            if (legend is MultipleLegend)
            {
                ILegend ifLegend = (ILegend)(((MultipleLegend)(legend)).Legends[0]);
                ILegend elseLegend = (ILegend)(((MultipleLegend)(legend)).Legends[1]);
                m_color = ifLegend.GetColor();
                txtIndex.Text = ifLegend.Index.ToString();
                txtLegendName.Text = ifLegend.UserName; 
                txtIfValue.Text = ifLegend.Value;
                m_helper.SelectILegend(cmbIfLegendType,ifLegend);
                m_helper.SelectOperator(ocOp1,ifLegend.Operator ,m_helper.GetSupportedOperators(cmbIfLegendType));

                txtElseValue.Text = elseLegend.Value;
                m_helper.SelectILegend(cmbElseLegendType,elseLegend);		
                m_helper.SelectOperator(ocOp2,elseLegend.Operator ,m_helper.GetSupportedOperators(cmbElseLegendType));
            }
            else
            {
                txtIndex.Text = legend.Index.ToString();
                m_color = legend.GetColor();
                txtLegendName.Text = legend.UserName;
                txtIfValue.Text = legend.Value;
                m_helper.SelectILegend(cmbIfLegendType,legend);
                m_helper.SelectOperator(ocOp1,legend.Operator ,m_helper.GetSupportedOperators(cmbIfLegendType));
            }
            SetControlColor();
        }
        /// <summary>
        /// Sets the fields back to the defaults for a new legend: red, no type chosen and empty
        /// texts. The swatch is then redrawn so it matches m_color.
        /// </summary>
        private void ClearControls()
        {
            m_color = Color.Red;
            cmbElseLegendType.SelectedIndex = -1;
            cmbIfLegendType.SelectedIndex = -1;
            txtElseValue.Text = string.Empty;
            txtIfValue.Text = string.Empty; ;
            txtLegendName.Text = string.Empty;
            txtIndex.Text = string.Empty;
            SetControlColor();
        }
        /// <summary>
        /// Index 0 (placeholder) allows saving but not deleting. Index -1, which occurs after
        /// Items.Clear, disables both buttons and skips loading. Any other index enables both
        /// buttons and loads the legend.
        /// </summary>
        private void cmbLstLegend_SelectedIndexChanged(object sender, EventArgs e)
        {
            ClearControls();
            if (cmbLstLegend.SelectedIndex == 0)
            {
                this.btnOk.Enabled = true;
                this.btnDelete.Enabled = false;
            }
            else if (cmbLstLegend.SelectedIndex == -1)
            {
                this.btnOk.Enabled = false;
                this.btnDelete.Enabled = false;
                return;
            }
            else
            {
                this.btnOk.Enabled = true;
                this.btnDelete.Enabled = true;
                SetActiveLegend(Selected);
            }
        }
        /// <summary>
        /// Checks run in this order: name, "if" type, "if" value. The first one that fails shows
        /// its message and stops the save. An empty "else" value then selects the single-legend
        /// path.
        /// </summary>
        private void SaveLegend()
        {
            if (txtLegendName.Text.Trim().Length == 0)
            {
                ShowWarningMessage(m_legendMsg1);
                return;
            }

            if (cmbIfLegendType.SelectedIndex < 0)
            {
                ShowWarningMessage(m_legendMsg2);
                return;
            }


            if (txtIfValue.Text.Trim().Length == 0)
            {
                ShowWarningMessage(m_legendMsg3);
                return;
            }

            if (txtElseValue.Text.Trim().Length == 0)
            {
                ILegend legend = null;
                try
                {
                    legend = m_helper.GetLegend(cmbIfLegendType,txtIfValue.Text);
                    legend.UserName = txtLegendName.Text;
                    legend.Operator = m_helper.GetOperator(ocOp1,m_helper.GetSupportedOperators(cmbIfLegendType));
                    int indexValue = 0;
                    try
                    {
                      // A blank or non-numeric index falls back to 10. For example, "3" gives 3,
                      // while "" or "abc" makes Convert.ToInt32 throw, which gives 10.
                      indexValue = Convert.ToInt32(txtIndex.Text);
                    }
                    catch
                    {
                        indexValue = 10;
                    }
                    finally
                    {
                        legend.Index = indexValue;
                    }
                    ((DefaultLegend)legend).SetColor(m_color);
                    // An edit removes the old entry and appends the new one, so the edited legend
                    // moves to the end of the collection. That is where LoadUserLegends(-2)
                    // selects it.
                    if(!IsNew)
                    {
                        m_datasource.Remove(this.Selected);
                    }
                    m_datasource.Add(legend);
                    
                    LoadUserLegends(-2);
                }
                catch
                {
                    // Covers any exception from building the legend, from the DefaultLegend cast
                    // or from the collection calls.
                    ShowWarningMessage(m_legendMsg4);
                }

            }
            else
            {
                //verif
                if (cmbElseLegendType.SelectedIndex < 0)
                {
                    ShowWarningMessage(m_legendMsg2);
                    return;
                }

                if (txtElseValue.Text.Trim().Length == 0)
                {
                    ShowWarningMessage(m_legendMsg3);
                    return;
                }
                // The composite and both of its parts get the same name, index and color. The
                // index falls back to 10 in the same way as in the single-legend path.
                MultipleLegend completeLegend = new MultipleLegend();
                completeLegend.UserName = txtLegendName.Text;
                completeLegend.SetColor(m_color);
 
                int indexValue = 0;
                try
                {
                    indexValue = Convert.ToInt32(txtIndex.Text);
                }
                catch
                {
                    indexValue = 10;
                }
                finally
                {
                    completeLegend.Index = indexValue;
                }

                ILegend ifLegend = null;
                ILegend elseLegend = null;

                try
                {
                    ifLegend = m_helper.GetLegend(cmbIfLegendType, txtIfValue.Text);
                    ifLegend.UserName = txtLegendName.Text;
                    ifLegend.Index = indexValue;
                    ifLegend.Operator = m_helper.GetOperator(ocOp1,m_helper.GetSupportedOperators(cmbIfLegendType));
                    ((DefaultLegend)ifLegend).SetColor(m_color);
                    // Added first so that it becomes element 0, which SetActiveLegend reads as the
                    // "if" part.
                    completeLegend.Add(ifLegend);
                }
                catch
                {
                    // A failure here returns before the collection is touched.
                    ShowWarningMessage(m_legendMsg4);
                    return;
                }
                try
                {
                    elseLegend = m_helper.GetLegend(cmbElseLegendType, txtElseValue.Text);
                    elseLegend.UserName = txtLegendName.Text;
                    elseLegend.Index = indexValue;
                    elseLegend.Operator = m_helper.GetOperator(ocOp2,m_helper.GetSupportedOperators(cmbElseLegendType));
                    ((DefaultLegend)elseLegend).SetColor(m_color);
                    // The old entry is removed only after the "else" legend has been built, so an
                    // earlier failure leaves the collection unchanged.
                    if (!IsNew)
                    {
                        m_datasource.Remove(this.Selected);
                    }
                    completeLegend.Add(elseLegend);

                    m_datasource.Add(completeLegend);
                    LoadUserLegends(-2);
                }
                catch
                {
					ShowWarningMessage(m_legendMsg4);	
                }
            }

        }
        private void ShowWarningMessage(string message)
        {
            MessageBox.Show(this, message, "MibeTo", MessageBoxButtons.OK, MessageBoxIcon.Warning);

        }
        /// <summary>
        /// Runs only after the user confirms. After removing the selected legend it reloads the
        /// list with the placeholder selected and clears the fields.
        /// </summary>
        private void DeleteLegend()
        {
            if (MessageBox.Show(this, m_deleteString, "MibeTo", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                m_datasource.Remove(this.Selected);
                LoadUserLegends(0);
                ClearControls();
            }
        }
        #endregion
        #region privates
        /// <summary>
        /// Red is the starting color for new legends. ClearControls restores it, and
        /// SetActiveLegend and SelectLegendColor overwrite it.
        /// </summary>
        private Color m_color = Color.Red;
        private string m_deleteString = string.Empty;

        /// <summary>
        /// Stay empty until SetResourcesString fills them, so earlier warnings would show blank
        /// text.
        /// </summary>
        private string m_legendMsg1 = string.Empty;
        private string m_legendMsg2 = string.Empty;
        private string m_legendMsg3 = string.Empty;
        private string m_legendMsg4 = string.Empty;
        private void SetControlColor()
        {
            lblViewColor.BackColor = m_color;
        }
        /// <summary>
        /// The dialog opens on the current color. Cancelling leaves m_color and the swatch
        /// unchanged, and the using block disposes the dialog.
        /// </summary>
        private void SelectLegendColor()
        {
            using (ColorDialog cb = new ColorDialog())
            {
                cb.Color = m_color;
                if (cb.ShowDialog(this) == DialogResult.OK)
                {
                    m_color = cb.Color;
                    SetControlColor();
                }
            }
        }
        #endregion



        #region controls definitions
        private IApplication m_application = null;

        private MibeTo.Controls.OCComboBox cmbLstLegend;
        private Label lblSelect;
        private MibeTo.Controls.OCButton btnOk;
        private MibeTo.Controls.OCButton btnDelete;
        private GroupBox grpProperties;
        private Label lblUpdate;
        private Label lblViewColor;
        private MibeTo.Controls.OCTextBox txtElseValue;
        private MibeTo.Controls.OCTextBox txtIfValue;
        private MibeTo.Controls.OCTextBox txtLegendName;
        private Label legendName;
        private MibeTo.Controls.OCComboBox cmbElseLegendType;
        private Label lblAnd;
        private MibeTo.Controls.OCComboBox cmbIfLegendType;
        private Label lblIf;
        private Label lblClassification;
        private Label lblThen;
        private MibeTo.Controls.OCTextBox txtIndex;
        #endregion
        #region cycle de vie et event
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region comportementcontrols
        private void btnOk_Click(object sender, EventArgs e)
        {
            SaveLegend();
        }
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            DeleteLegend();
        }

        #endregion

        #region Code g‚n‚r‚ par le Concepteur de Composants

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #endregion
        #region comportementdescontrols

        /// <summary>
        /// Designer layout. The French default texts are replaced when SetResourcesString runs.
        /// Both buttons start disabled until an entry is picked in cmbLstLegend, and clicking
        /// lblUpdate opens the color dialog.
        /// </summary>
        private void InitializeComponent()
        {
			this.lblSelect = new System.Windows.Forms.Label();
			this.cmbLstLegend = new MibeTo.Controls.OCComboBox();
			this.btnOk = new MibeTo.Controls.OCButton();
			this.btnDelete = new MibeTo.Controls.OCButton();
			this.grpProperties = new System.Windows.Forms.GroupBox();
			this.cmbElseLegendType = new MibeTo.Controls.OCComboBox();
			this.lblUpdate = new System.Windows.Forms.Label();
			this.lblViewColor = new System.Windows.Forms.Label();
			this.txtElseValue = new MibeTo.Controls.OCTextBox();
			this.txtIfValue = new MibeTo.Controls.OCTextBox();
			this.txtLegendName = new MibeTo.Controls.OCTextBox();
			this.legendName = new System.Windows.Forms.Label();
			this.cmbIfLegendType = new MibeTo.Controls.OCComboBox();
			this.lblIf = new System.Windows.Forms.Label();
			this.lblClassification = new System.Windows.Forms.Label();
			this.lblAnd = new System.Windows.Forms.Label();
			this.lblThen = new System.Windows.Forms.Label();
			this.txtIndex = new MibeTo.Controls.OCTextBox();
			this.ocOp1 = new MibeTo.Controls.OCComboBox();
			this.ocOp2 = new MibeTo.Controls.OCComboBox();
			this.grpProperties.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblSelect
			// 
			this.lblSelect.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSelect.Location = new System.Drawing.Point(8, 8);
			this.lblSelect.Name = "lblSelect";
			this.lblSelect.Size = new System.Drawing.Size(136, 23);
			this.lblSelect.TabIndex = 0;
			this.lblSelect.Text = "Selectionner la légende";
			this.lblSelect.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmbLstLegend
			// 
			this.cmbLstLegend.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbLstLegend.Location = new System.Drawing.Point(152, 8);
			this.cmbLstLegend.Name = "cmbLstLegend";
			this.cmbLstLegend.Size = new System.Drawing.Size(248, 21);
			this.cmbLstLegend.TabIndex = 1;
			// 
			// btnOk
			// 
			this.btnOk.BackColor = System.Drawing.Color.Transparent;
			this.btnOk.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnOk.Enabled = false;
			this.btnOk.Image = null;
			this.btnOk.Location = new System.Drawing.Point(288, 232);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(96, 23);
			this.btnOk.TabIndex = 17;
			this.btnOk.Text = "Enregistrer";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.BackColor = System.Drawing.Color.Transparent;
			this.btnDelete.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnDelete.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnDelete.Enabled = false;
			this.btnDelete.Image = null;
			this.btnDelete.Location = new System.Drawing.Point(400, 232);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(96, 23);
			this.btnDelete.TabIndex = 18;
			this.btnDelete.Text = "Supprimer";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// grpProperties
			// 
			this.grpProperties.Controls.Add(this.ocOp2);
			this.grpProperties.Controls.Add(this.ocOp1);
			this.grpProperties.Controls.Add(this.txtIndex);
			this.grpProperties.Controls.Add(this.lblClassification);
			this.grpProperties.Controls.Add(this.lblUpdate);
			this.grpProperties.Controls.Add(this.lblViewColor);
			this.grpProperties.Controls.Add(this.txtElseValue);
			this.grpProperties.Controls.Add(this.txtIfValue);
			this.grpProperties.Controls.Add(this.lblThen);
			this.grpProperties.Controls.Add(this.txtLegendName);
			this.grpProperties.Controls.Add(this.legendName);
			this.grpProperties.Controls.Add(this.cmbElseLegendType);
			this.grpProperties.Controls.Add(this.lblAnd);
			this.grpProperties.Controls.Add(this.cmbIfLegendType);
			this.grpProperties.Controls.Add(this.lblIf);
			this.grpProperties.Location = new System.Drawing.Point(8, 40);
			this.grpProperties.Name = "grpProperties";
			this.grpProperties.Size = new System.Drawing.Size(496, 184);
			this.grpProperties.TabIndex = 3;
			this.grpProperties.TabStop = false;
			this.grpProperties.Text = "Propriétés de la légende sélectionnée";
			// 
			// txtIndex
			// 
			this.txtIndex.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtIndex.DetectUrl = false;
			this.txtIndex.Location = new System.Drawing.Point(376, 24);
			this.txtIndex.Name = "txtIndex";
			this.txtIndex.Size = new System.Drawing.Size(32, 21);
			this.txtIndex.TabIndex = 18;
			this.txtIndex.Text = "";
			// 
			// lblClassification
			// 
			this.lblClassification.Location = new System.Drawing.Point(304, 24);
			this.lblClassification.Name = "lblClassification";
			this.lblClassification.Size = new System.Drawing.Size(72, 23);
			this.lblClassification.TabIndex = 30;
			this.lblClassification.Text = "Classement";
			this.lblClassification.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblUpdate
			// 
			this.lblUpdate.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblUpdate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblUpdate.Location = new System.Drawing.Point(208, 144);
			this.lblUpdate.Name = "lblUpdate";
			this.lblUpdate.Size = new System.Drawing.Size(192, 23);
			this.lblUpdate.TabIndex = 29;
			this.lblUpdate.Text = "Modifier";
			this.lblUpdate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblUpdate.Click += new System.EventHandler(this.lblUpdate_Click);
			// 
			// lblViewColor
			// 
			this.lblViewColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblViewColor.Location = new System.Drawing.Point(160, 139);
			this.lblViewColor.Name = "lblViewColor";
			this.lblViewColor.Size = new System.Drawing.Size(32, 32);
			this.lblViewColor.TabIndex = 28;
			// 
			// txtElseValue
			// 
			this.txtElseValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtElseValue.DetectUrl = false;
			this.txtElseValue.Location = new System.Drawing.Point(376, 104);
			this.txtElseValue.Name = "txtElseValue";
			this.txtElseValue.Size = new System.Drawing.Size(112, 21);
			this.txtElseValue.TabIndex = 25;
			this.txtElseValue.Text = "";
			// 
			// txtIfValue
			// 
			this.txtIfValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtIfValue.DetectUrl = false;
			this.txtIfValue.Location = new System.Drawing.Point(376, 64);
			this.txtIfValue.Name = "txtIfValue";
			this.txtIfValue.Size = new System.Drawing.Size(112, 21);
			this.txtIfValue.TabIndex = 21;
			this.txtIfValue.Text = "";
			// 
			// lblThen
			// 
			this.lblThen.Location = new System.Drawing.Point(16, 144);
			this.lblThen.Name = "lblThen";
			this.lblThen.Size = new System.Drawing.Size(152, 23);
			this.lblThen.TabIndex = 27;
			this.lblThen.Text = "Alors mettre mes vins en :";
			this.lblThen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtLegendName
			// 
			this.txtLegendName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtLegendName.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtLegendName.DetectUrl = false;
			this.txtLegendName.ForeColor = System.Drawing.Color.Black;
			this.txtLegendName.Location = new System.Drawing.Point(96, 24);
			this.txtLegendName.Name = "txtLegendName";
			this.txtLegendName.Size = new System.Drawing.Size(200, 21);
			this.txtLegendName.TabIndex = 17;
			this.txtLegendName.Text = "Légende";
			// 
			// legendName
			// 
			this.legendName.Location = new System.Drawing.Point(16, 24);
			this.legendName.Name = "legendName";
			this.legendName.Size = new System.Drawing.Size(64, 23);
			this.legendName.TabIndex = 26;
			this.legendName.Text = "Légende";
			this.legendName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmbElseLegendType
			// 
			this.cmbElseLegendType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbElseLegendType.Location = new System.Drawing.Point(96, 104);
			this.cmbElseLegendType.Name = "cmbElseLegendType";
			this.cmbElseLegendType.Size = new System.Drawing.Size(128, 21);
			this.cmbElseLegendType.TabIndex = 23;
			// 
			// lblAnd
			// 
			this.lblAnd.Location = new System.Drawing.Point(16, 104);
			this.lblAnd.Name = "lblAnd";
			this.lblAnd.Size = new System.Drawing.Size(80, 27);
			this.lblAnd.TabIndex = 22;
			this.lblAnd.Text = "Et (falcutatif)";
			this.lblAnd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmbIfLegendType
			// 
			this.cmbIfLegendType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbIfLegendType.Location = new System.Drawing.Point(96, 64);
			this.cmbIfLegendType.Name = "cmbIfLegendType";
			this.cmbIfLegendType.Size = new System.Drawing.Size(128, 21);
			this.cmbIfLegendType.TabIndex = 20;
			// 
			// lblIf
			// 
			this.lblIf.Location = new System.Drawing.Point(16, 64);
			this.lblIf.Name = "lblIf";
			this.lblIf.Size = new System.Drawing.Size(56, 23);
			this.lblIf.TabIndex = 18;
			this.lblIf.Text = "Si";
			this.lblIf.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblIf.Click += new System.EventHandler(this.lblIf_Click);
			// 
			// ocOp1
			// 
			this.ocOp1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ocOp1.Location = new System.Drawing.Point(232, 64);
			this.ocOp1.Name = "ocOp1";
			this.ocOp1.Size = new System.Drawing.Size(136, 21);
			this.ocOp1.TabIndex = 31;
			// 
			// ocOp2
			// 
			this.ocOp2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ocOp2.Location = new System.Drawing.Point(232, 104);
			this.ocOp2.Name = "ocOp2";
			this.ocOp2.Size = new System.Drawing.Size(136, 21);
			this.ocOp2.TabIndex = 32;
			// 
			// LegendEditControl
			// 
			this.Controls.Add(this.grpProperties);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.cmbLstLegend);
			this.Controls.Add(this.lblSelect);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "LegendEditControl";
			this.Size = new System.Drawing.Size(512, 264);
			this.grpProperties.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		

		#endregion

		private void lblIf_Click(object sender, EventArgs e)
		{
		}
        /// <summary>
        /// lblUpdate works as the link next to the color swatch that changes the legend color.
        /// </summary>
        private void lblUpdate_Click(object sender, System.EventArgs e)
        {
            SelectLegendColor();
        }

        /// <summary>
        /// Operator pickers for the "if" row and the "else" row. Their contents depend on the type
        /// chosen in the combo on the same row.
        /// </summary>
        private OCComboBox ocOp1;
        private OCComboBox ocOp2;
    }
}
