using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using MibeTo.Controls;
using MibeTo.Controls.Helper;

namespace MibeTo.Application.Layer
{
	/// <summary>
	/// Choix des colonnes affichées d'une grille (grille des vins, table ou notes) et de leur
	/// ordre. Une colonne masquée garde son style avec une largeur nulle : la grille ne la dessine
	/// pas, l'export Excel la saute et WineGridHelper l'enregistre ainsi dans la mise en page.
	/// </summary>
	public class PersonalizeWineGrid : System.Windows.Forms.Form
	{
		/// <summary>
		/// Largeur rendue à une colonne réaffichée, celle que GridHelper donne aux colonnes.
		/// </summary>
		private const int DEFAULT_WIDTH = 100;

		#region Variables
		private IApplication m_application = null;
		private DataGrid m_grid = null;

		private Label lblHide;
		private Label lblShow;
		private ListBox lstHide;
		private ListBox lstShow;
		private OCButton btnAdd;
		private OCButton btnRemove;
		private OCButton btnUp;
		private OCButton btnDown;
		private OCButton btnOk;
		private OCButton btnCancel;
		#endregion

		#region Constructeur
		internal PersonalizeWineGrid(IApplication application, DataGrid grid)
		{
			if (grid == null)
				throw new ArgumentNullException("grid");

			m_application = application;
			m_grid = grid;

			InitializeComponent();
			ApplicationHelper.SetIcon(this);
			SetStringResources();
			BindToUI();
		}
		#endregion

		#region Interface
		private void InitializeComponent()
		{
			lblHide = new Label();
			lblShow = new Label();
			lstHide = new ListBox();
			lstShow = new ListBox();
			btnAdd = new OCButton();
			btnRemove = new OCButton();
			btnUp = new OCButton();
			btnDown = new OCButton();
			btnOk = new OCButton();
			btnCancel = new OCButton();
			SuspendLayout();

			lblHide.Location = new Point(8, 8);
			lblHide.Size = new Size(176, 20);
			lstHide.Location = new Point(8, 30);
			lstHide.Size = new Size(176, 238);
			lstHide.DisplayMember = "HeaderText";
			lstHide.DoubleClick += new EventHandler(btnAdd_Click);

			btnAdd.Location = new Point(192, 90);
			btnAdd.Size = new Size(104, 24);
			btnAdd.Click += new EventHandler(btnAdd_Click);
			btnRemove.Location = new Point(192, 122);
			btnRemove.Size = new Size(104, 24);
			btnRemove.Click += new EventHandler(btnRemove_Click);

			lblShow.Location = new Point(304, 8);
			lblShow.Size = new Size(176, 20);
			lstShow.Location = new Point(304, 30);
			lstShow.Size = new Size(176, 238);
			lstShow.DisplayMember = "HeaderText";
			lstShow.DoubleClick += new EventHandler(btnRemove_Click);

			btnUp.Location = new Point(488, 90);
			btnUp.Size = new Size(88, 24);
			btnUp.Click += new EventHandler(btnUp_Click);
			btnDown.Location = new Point(488, 122);
			btnDown.Size = new Size(88, 24);
			btnDown.Click += new EventHandler(btnDown_Click);

			btnOk.Location = new Point(392, 280);
			btnOk.Size = new Size(88, 24);
			btnOk.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.apply.gif");
			btnOk.Click += new EventHandler(btnOk_Click);
			btnCancel.Location = new Point(488, 280);
			btnCancel.Size = new Size(88, 24);
			btnCancel.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.wcancel.gif");
			btnCancel.DialogResult = DialogResult.Cancel;

			AutoScaleBaseSize = new Size(5, 14);
			BackColor = Color.WhiteSmoke;
			ClientSize = new Size(584, 314);
			Controls.AddRange(new Control[] { lblHide, lstHide, btnAdd, btnRemove, lblShow, lstShow, btnUp, btnDown, btnOk, btnCancel });
			AcceptButton = btnOk;
			CancelButton = btnCancel;
			Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "PersonalizeWineGrid";
			ResumeLayout(false);
		}

		private void SetStringResources()
		{
			Text = m_application.GetResourceString("PERSO_TITLE");
			lblHide.Text = m_application.GetResourceString("PERSO_HIDE");
			lblShow.Text = m_application.GetResourceString("PERSO_SHOW");
			btnAdd.Text = m_application.GetResourceString("PERSO_ADD");
			btnRemove.Text = m_application.GetResourceString("PERSO_REMOVE");
			btnUp.Text = m_application.GetResourceString("PERSO_UP");
			btnDown.Text = m_application.GetResourceString("PERSO_DOWN");
			btnOk.Text = m_application.GetResourceString("BTN_APPLY");
			btnCancel.Text = m_application.GetResourceString("BTN_CANCEL");
		}

		/// <summary>
		/// Répartit les colonnes de la grille : largeur nulle à gauche, les autres à droite dans
		/// l'ordre de la grille.
		/// </summary>
		private void BindToUI()
		{
			if (m_grid.TableStyles.Count == 0)
				return;

			GridColumnStylesCollection styles = m_grid.TableStyles[0].GridColumnStyles;
			for (int i = 0; i < styles.Count; i++)
			{
				if (styles[i].Width > 0)
					lstShow.Items.Add(styles[i]);
				else
					lstHide.Items.Add(styles[i]);
			}
		}
		#endregion

		#region Application à la grille
		/// <summary>
		/// Rend à la grille ses colonnes : les affichées dans l'ordre choisi (une colonne réaffichée
		/// reprend une largeur par défaut), puis les masquées avec une largeur nulle.
		/// </summary>
		internal void Apply()
		{
			if (m_grid.TableStyles.Count == 0)
				return;

			ArrayList columns = new ArrayList();
			for (int i = 0; i < lstShow.Items.Count; i++)
			{
				DataGridColumnStyle style = (DataGridColumnStyle)lstShow.Items[i];
				if (style.Width <= 0)
					style.Width = DEFAULT_WIDTH;
				columns.Add(style);
			}
			for (int i = 0; i < lstHide.Items.Count; i++)
			{
				DataGridColumnStyle style = (DataGridColumnStyle)lstHide.Items[i];
				style.Width = 0;
				columns.Add(style);
			}

			GridColumnStylesCollection styles = m_grid.TableStyles[0].GridColumnStyles;
			m_grid.BeginInit();
			styles.Clear();
			for (int i = 0; i < columns.Count; i++)
			{
				styles.Add((DataGridColumnStyle)columns[i]);
			}
			m_grid.EndInit();
		}

		/// <summary>
		/// Passe l'élément choisi d'une liste à l'autre et le garde sélectionné.
		/// </summary>
		private static void MoveSelected(ListBox from, ListBox to)
		{
			int index = from.SelectedIndex;
			if (index < 0)
				return;

			object item = from.Items[index];
			from.Items.RemoveAt(index);
			to.SelectedIndex = to.Items.Add(item);
			if (from.Items.Count > 0)
				from.SelectedIndex = Math.Min(index, from.Items.Count - 1);
		}

		/// <summary>
		/// Déplace la colonne choisie d'un rang (offset -1 vers le haut, +1 vers le bas).
		/// </summary>
		private void MoveShown(int offset)
		{
			int index = lstShow.SelectedIndex;
			int target = index + offset;
			if (index < 0 || target < 0 || target >= lstShow.Items.Count)
				return;

			object item = lstShow.Items[index];
			lstShow.Items.RemoveAt(index);
			lstShow.Items.Insert(target, item);
			lstShow.SelectedIndex = target;
		}
		#endregion

		#region Evènements
		private void btnAdd_Click(object sender, EventArgs e)
		{
			MoveSelected(lstHide, lstShow);
		}

		private void btnRemove_Click(object sender, EventArgs e)
		{
			// Une grille garde au moins une colonne affichée.
			if (lstShow.Items.Count > 1)
				MoveSelected(lstShow, lstHide);
		}

		private void btnUp_Click(object sender, EventArgs e)
		{
			MoveShown(-1);
		}

		private void btnDown_Click(object sender, EventArgs e)
		{
			MoveShown(1);
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			Apply();
			DialogResult = DialogResult.OK;
		}
		#endregion
	}
}
