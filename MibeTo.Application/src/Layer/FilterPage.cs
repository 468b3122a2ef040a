using System;
using System.Drawing;
using System.Windows.Forms;
using MibeTo.Controls;
using MibeTo.Controls.Helper;

namespace MibeTo.Application.Layer
{
	/// <summary>
	/// Boîte d'édition d'un filtre de grille : le type de comparaison (parmi ceux que le filtre
	/// supporte) et la valeur. Le filtre n'est modifié qu'à la validation, et seulement si la
	/// valeur lui convient ; la grille ajoute alors le filtre à sa liste (DialogResult.OK).
	/// </summary>
	public class FilterPage : System.Windows.Forms.Form
	{
		#region Variables
		private IApplication m_application = null;
		private IFilter m_filter = null;

		private Label lblColumn;
		private OCComboBox cmbType;
		private OCTextBox txtValue;
		private DateTimePicker dtpValue;
		private OCButton btnOk;
		private OCButton btnCancel;
		#endregion

		#region Constructeur
		internal FilterPage(IApplication application, IFilter filter)
		{
			if (filter == null)
				throw new ArgumentNullException("filter");

			m_application = application;
			m_filter = filter;

			InitializeComponent();
			ApplicationHelper.SetIcon(this);
			SetStringResources();
			BindToUI();
		}
		#endregion

		#region Interface
		/// <summary>
		/// Vrai quand la colonne filtrée est une date : la valeur se choisit dans un calendrier.
		/// </summary>
		private bool IsDate
		{
			get { return m_filter.Column.DataType == typeof(DateTime); }
		}

		private void InitializeComponent()
		{
			lblColumn = new Label();
			cmbType = new OCComboBox();
			txtValue = new OCTextBox();
			dtpValue = new DateTimePicker();
			btnOk = new OCButton();
			btnCancel = new OCButton();
			SuspendLayout();

			lblColumn.Location = new Point(12, 12);
			lblColumn.Size = new Size(296, 20);
			lblColumn.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
			lblColumn.TextAlign = ContentAlignment.MiddleLeft;

			cmbType.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbType.Location = new Point(12, 40);
			cmbType.Size = new Size(140, 21);
			cmbType.TabIndex = 0;

			txtValue.Location = new Point(160, 40);
			txtValue.Size = new Size(148, 21);
			txtValue.TabIndex = 1;

			dtpValue.Format = DateTimePickerFormat.Short;
			dtpValue.Location = new Point(160, 40);
			dtpValue.Size = new Size(148, 21);
			dtpValue.TabIndex = 1;

			btnOk.Location = new Point(128, 76);
			btnOk.Size = new Size(88, 24);
			btnOk.TabIndex = 2;
			btnOk.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.apply.gif");
			btnOk.Click += new EventHandler(btnOk_Click);

			btnCancel.Location = new Point(220, 76);
			btnCancel.Size = new Size(88, 24);
			btnCancel.TabIndex = 3;
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.wcancel.gif");

			AutoScaleBaseSize = new Size(5, 14);
			BackColor = Color.WhiteSmoke;
			ClientSize = new Size(320, 112);
			Controls.Add(lblColumn);
			Controls.Add(cmbType);
			Controls.Add(IsDate ? (Control)dtpValue : txtValue);
			Controls.Add(btnOk);
			Controls.Add(btnCancel);
			AcceptButton = btnOk;
			CancelButton = btnCancel;
			Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "FilterPage";
			ResumeLayout(false);
		}

		private void SetStringResources()
		{
			Text = m_application.GetResourceString("FILTER_ADD");
			btnOk.Text = m_application.GetResourceString("BTN_APPLY");
			btnCancel.Text = m_application.GetResourceString("BTN_CANCEL");
			lblColumn.Text = m_filter.Column.Caption;
		}

		/// <summary>
		/// Remplit la liste des comparaisons du filtre et reprend son type et sa valeur.
		/// </summary>
		private void BindToUI()
		{
			FilterTypeCollection types = m_filter.SupportedFilters;
			cmbType.BeginUpdate();
			for (int i = 0; i < types.Count; i++)
			{
				cmbType.Items.Add(m_application.GetResourceString("FILTER_" + types[i].ToString()));
				if (types[i] == m_filter.FilterType)
					cmbType.SelectedIndex = i;
			}
			cmbType.EndUpdate();
			if (cmbType.SelectedIndex < 0 && cmbType.Items.Count > 0)
				cmbType.SelectedIndex = 0;

			if (m_filter.Value != null)
			{
				if (IsDate && m_filter.Value is DateTime)
					dtpValue.Value = (DateTime)m_filter.Value;
				else
					txtValue.Text = m_filter.Value.ToString();
			}
		}
		#endregion

		#region Evènements
		/// <summary>
		/// Reporte le type et la valeur sur le filtre ; une valeur que le filtre refuse (un texte
		/// dans une colonne de nombres, par exemple) est signalée et la boîte reste ouverte.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e)
		{
			if (cmbType.SelectedIndex < 0)
				return;

			m_filter.FilterType = m_filter.SupportedFilters[cmbType.SelectedIndex];
			if (IsDate)
				m_filter.Value = dtpValue.Value.Date;
			else
				m_filter.Value = txtValue.Text.Trim().Length == 0 ? null : txtValue.Text.Trim();

			if (!m_filter.IsValid)
			{
				m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"),
					m_application.GetResourceString("LST_ERROR_VALUE"), MessageBoxIcon.Warning, MessageBoxButtons.OK);
				return;
			}

			DialogResult = DialogResult.OK;
		}
		#endregion
	}
}
