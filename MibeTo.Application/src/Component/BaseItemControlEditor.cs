namespace MibeTo.Application.Component
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using MibeTo.Controls;
	using MibeTo.Controls.Helper;
	using MibeTo.Framework.Core;

	/// <summary>
	/// Editeur d'une liste de référence (catégories, pays, formats...) : la liste de ses éléments,
	/// le nom de l'élément choisi et trois boutons. "Nouveau" demande la création d'un élément du
	/// nom saisi (Create), "Enregistrer" le renommage de l'élément choisi (Change), "Supprimer" sa
	/// suppression (Delete) ; BaseItemEditControl fait le travail dans la cave. Un nom vide est
	/// refusé avec un message (SendMessage) ; un élément défini par le système ne se modifie pas.
	/// </summary>
	public class BaseItemControlEditor : UserControl
	{
		#region Variables
		protected IApplication m_application = null;

		private Label lblSelect;
		private OCComboBox cmbItems;
		private Label lblName;
		private OCTextBox txtName;
		private OCButton btnNew;
		private OCButton btnSave;
		private OCButton btnDelete;

		/// <summary>
		/// Ordonnée de la prochaine ligne ajoutée sous le nom (AddRow).
		/// </summary>
		private int m_nextTop = 60;

		private string m_message = string.Empty;
		private MessageEventType m_messageType = MessageEventType.Information;
		#endregion

		#region Evènements
		public event EventHandler SendMessage;
		public event EventHandler Change;
		public event EventHandler Create;
		public event EventHandler Delete;
		#endregion

		#region Constructeur
		internal BaseItemControlEditor(IApplication application)
		{
			m_application = application;
			InitializeComponent();
			SetButtonsState();
		}

		private void InitializeComponent()
		{
			lblSelect = new Label();
			cmbItems = new OCComboBox();
			lblName = new Label();
			txtName = new OCTextBox();
			btnNew = new OCButton();
			btnSave = new OCButton();
			btnDelete = new OCButton();
			SuspendLayout();

			lblSelect.Location = new Point(8, 10);
			lblSelect.Size = new Size(80, 20);
			lblSelect.Text = m_application.GetResourceString("LST_SUB_SELECT");
			cmbItems.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbItems.DisplayMember = "Name";
			cmbItems.Location = new Point(92, 8);
			cmbItems.Size = new Size(210, 21);
			cmbItems.TabIndex = 0;
			cmbItems.SelectedIndexChanged += new EventHandler(cmbItems_SelectedIndexChanged);

			lblName.Location = new Point(8, 38);
			lblName.Size = new Size(80, 20);
			lblName.Text = m_application.GetResourceString("LST_NAME");
			txtName.Location = new Point(92, 36);
			txtName.Size = new Size(210, 21);
			txtName.MaxLength = 50;
			txtName.TabIndex = 1;

			btnNew.Location = new Point(8, 240);
			btnNew.Size = new Size(96, 24);
			btnNew.Text = m_application.GetResourceString("ADM_RACK_CREATE");
			btnNew.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.new.gif");
			btnNew.Click += new EventHandler(btnNew_Click);
			btnSave.Location = new Point(106, 240);
			btnSave.Size = new Size(96, 24);
			btnSave.Text = m_application.GetResourceString("BTN_SAVE");
			btnSave.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.save.gif");
			btnSave.Click += new EventHandler(btnSave_Click);
			btnDelete.Location = new Point(204, 240);
			btnDelete.Size = new Size(98, 24);
			btnDelete.Text = m_application.GetResourceString("BTN_DELETE");
			btnDelete.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.delete.gif");
			btnDelete.Click += new EventHandler(btnDelete_Click);
			btnNew.Anchor = btnSave.Anchor = btnDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			BackColor = Color.WhiteSmoke;
			Size = new Size(312, 272);
			Controls.AddRange(new Control[] { lblSelect, cmbItems, lblName, txtName, btnNew, btnSave, btnDelete });
			ResumeLayout(false);
		}

		/// <summary>
		/// Ajoute une ligne libellé + champ sous le nom ; les éditeurs dérivés y placent leurs
		/// champs.
		/// </summary>
		protected void AddRow(string resourceKey, Control field)
		{
			Label label = new Label();
			label.Location = new Point(8, m_nextTop + 2);
			label.Size = new Size(80, 20);
			label.Text = m_application.GetResourceString(resourceKey);
			field.Location = new Point(92, m_nextTop);
			field.Size = new Size(210, 21);
			field.TabIndex = Controls.Count;
			Controls.Add(label);
			Controls.Add(field);
			m_nextTop += 22;
		}
		#endregion

		#region Propriétés
		/// <summary>
		/// Nom saisi pour l'élément.
		/// </summary>
		public override string Text
		{
			get { return txtName.Text.Trim(); }
			set { txtName.Text = value; }
		}

		/// <summary>
		/// Elément choisi dans la liste ; null sans choix.
		/// </summary>
		public BaseItem SelectedItem
		{
			get { return cmbItems.SelectedItem as BaseItem; }
		}

		/// <summary>
		/// Dernier message envoyé par SendMessage.
		/// </summary>
		public string Message
		{
			get { return m_message; }
		}

		public MessageEventType MessageEventType
		{
			get { return m_messageType; }
		}
		#endregion

		#region Liste
		/// <summary>
		/// Remplit la liste avec les éléments de la collection, dans son ordre.
		/// </summary>
		public void SetDataSource(ObjectCollection items)
		{
			cmbItems.BeginUpdate();
			cmbItems.Items.Clear();
			if (items != null)
				cmbItems.Items.AddRange(items.ToArray());
			cmbItems.EndUpdate();
			ShowItem(null);
		}

		/// <summary>
		/// Choisit l'élément dans la liste s'il y est.
		/// </summary>
		public void Select(BaseObject item)
		{
			if (item == null)
				return;

			for (int i = 0; i < cmbItems.Items.Count; i++)
			{
				if (((BaseObject)cmbItems.Items[i]).SystemUID == item.SystemUID)
				{
					cmbItems.SelectedIndex = i;
					return;
				}
			}
		}

		/// <summary>
		/// Vide la liste et les champs.
		/// </summary>
		public void Clear()
		{
			cmbItems.Items.Clear();
			ShowItem(null);
		}

		/// <summary>
		/// Choisit le dernier élément : celui qui vient d'être créé.
		/// </summary>
		public void MoveToLast()
		{
			if (cmbItems.Items.Count > 0)
				cmbItems.SelectedIndex = cmbItems.Items.Count - 1;
		}

		/// <summary>
		/// Redessine les libellés de la liste après un renommage, en gardant le choix.
		/// </summary>
		public void InvalidateCombo()
		{
			int index = cmbItems.SelectedIndex;
			object[] items = new object[cmbItems.Items.Count];
			cmbItems.Items.CopyTo(items, 0);

			cmbItems.BeginUpdate();
			cmbItems.Items.Clear();
			cmbItems.Items.AddRange(items);
			cmbItems.EndUpdate();
			cmbItems.SelectedIndex = index;
		}
		#endregion

		#region Affichage
		/// <summary>
		/// Affiche l'élément choisi (null : champs vides, prêts pour un nouvel élément).
		/// </summary>
		private void ShowItem(BaseItem item)
		{
			txtName.Text = item == null ? string.Empty : item.Name;
			if (ItemShown != null)
				ItemShown(this, EventArgs.Empty);
			SetButtonsState();
		}

		/// <summary>
		/// Levé quand un élément (ou aucun) vient d'être affiché : les éditeurs dérivés y
		/// affichent leurs champs d'après SelectedItem.
		/// </summary>
		protected event EventHandler ItemShown;

		private void SetButtonsState()
		{
			BaseItem item = SelectedItem;
			bool editable = item != null && !item.IsSystemDefined;
			btnSave.Enabled = editable;
			btnDelete.Enabled = editable;
		}

		private void cmbItems_SelectedIndexChanged(object sender, EventArgs e)
		{
			ShowItem(SelectedItem);
		}
		#endregion

		#region Commandes
		/// <summary>
		/// Un nom est exigé : sinon le refus est envoyé et la commande n'a pas lieu.
		/// </summary>
		private bool CheckName()
		{
			if (Text.Length > 0)
				return true;

			SetMessage(m_application.GetResourceString("LST_ERROR_NAME"), MessageEventType.Warning);
			return false;
		}

		protected void SetMessage(string message, MessageEventType type)
		{
			m_message = message;
			m_messageType = type;
			if (SendMessage != null)
				SendMessage(this, EventArgs.Empty);
		}

		private void btnNew_Click(object sender, EventArgs e)
		{
			if (CheckName() && Create != null)
				Create(this, EventArgs.Empty);
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			if (SelectedItem != null && CheckName() && Change != null)
				Change(this, EventArgs.Empty);
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			if (SelectedItem != null && Delete != null)
				Delete(this, EventArgs.Empty);
		}
		#endregion
	}
}
