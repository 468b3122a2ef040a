/*
 * Shows one tasting note as six tabs of labelled fields built in code, and moves values between
 * the fields and the Note in two separate steps. The constructor first builds the three score
 * controls from the wine's notation. CreateTabs then fills the choice lists through the shared
 * ComboBoxEnumHelper and lays out each tab with AddRow. BindObjectToUI runs last, because a list
 * must be filled before an entry can be selected. OK and Cancel only close the box; the note
 * changes only when Bind is called.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MibeTo.Application.Component;
using MibeTo.Controls;
using MibeTo.Controls.Helper;
using MibeTo.Framework.Core;

namespace MibeTo.Application.Layer
{
	/// <summary>
	/// Boîte d'une note de dégustation, en onglets : la dégustation (titre, date, participants,
	/// carafage), l'œil, le nez, la bouche, la finale et la qualité. Les notes chiffrées suivent la
	/// notation du vin (étoiles, sur 10 ou sur 100). Les champs ne sont recopiés dans la note que
	/// par Bind, que NoteWindowEx appelle après une validation.
	/// </summary>
	public class NoteWindow : System.Windows.Forms.Form
	{
		#region Variables
		private IApplication m_application = null;
		private Note m_note = null;
		private Wine m_wine = null;
		/// <summary>
		/// Each combo must be read back with the Get method that matches the Push that filled it.
		/// </summary>
		private ComboBoxEnumHelper m_enum = new ComboBoxEnumHelper();

		private TabControl tabs;
		private OCButton btnOk;
		private OCButton btnCancel;

		// Dégustation
		private OCTextBox txtName = new OCTextBox();
		/// <summary>
		/// The field controls are created with the object, before the constructor body runs, so
		/// CreateTabs only sizes and places them.
		/// </summary>
		private DateTimePicker dtpDate = new DateTimePicker();
		private OCTextBox txtTastingWith = new OCTextBox();
		private OCComboBox cmbCarafage = new OCComboBox();
		// Œil
		private NewNoteControlEx visualNote = null;
		private OCComboBox cmbVisualIntensity = new OCComboBox();
		private OCComboBox cmbVisualColor = new OCComboBox();
		private OCTextBox txtVisualComment = new OCTextBox();
		// Nez
		private NewNoteControlEx olfactiveNote = null;
		private OCComboBox cmbOlfactiveIntensity = new OCComboBox();
		private OCComboBox cmbOlfDominant = new OCComboBox();
		private OCComboBox cmbComplexity = new OCComboBox();
		private OCTextBox txtComponents = new OCTextBox();
		private OCTextBox txtOlfactiveComment = new OCTextBox();
		// Bouche
		private NewNoteControlEx gustatoryNote = null;
		private OCComboBox cmbSkeleton = new OCComboBox();
		private OCComboBox cmbMatter = new OCComboBox();
		private OCComboBox cmbAromatic = new OCComboBox();
		private OCTextBox txtGustatoryComment = new OCTextBox();
		// Finale
		private NumericUpDown numPai = new NumericUpDown();
		private OCComboBox cmbFinalAromatic = new OCComboBox();
		private OCComboBox cmbDominant = new OCComboBox();
		private OCTextBox txtFinalComment = new OCTextBox();
		// Qualité
		private OCComboBox cmbHarmonize = new OCComboBox();
		private OCTextBox txtComment = new OCTextBox();
		private OCTextBox txtFollowingDay = new OCTextBox();
		#endregion

		#region Constructeur
		internal NoteWindow(IApplication application, Note note, Wine wine)
		{
			if (note == null)
				throw new ArgumentNullException("note");

			m_application = application;
			m_note = note;
			m_wine = wine;

			// Les notes chiffrées se saisissent dans la notation du vin de la note, même pas encore enregistré.
			WineNotationType notation = wine != null ? wine.Notation : WineNotationType.Starts;
			// These controls must exist before CreateTabs places them through AddRow. They start
			// from the note's current scores, so BindObjectToUI leaves them alone.
			visualNote = new NewNoteControlEx(notation, note.VisualNote);
			olfactiveNote = new NewNoteControlEx(notation, note.OlfactiveNote);
			gustatoryNote = new NewNoteControlEx(notation, note.GustatoryNote);

			InitializeComponent();
			CreateTabs();
			ApplicationHelper.SetIcon(this);
			BindObjectToUI();
		}
		#endregion

		#region Interface
		/// <summary>
		/// btnOk and btnCancel close the modal box through their DialogResult alone, and no handler
		/// copies anything.
		/// </summary>
		private void InitializeComponent()
		{
			tabs = new TabControl();
			btnOk = new OCButton();
			btnCancel = new OCButton();
			SuspendLayout();

			tabs.Location = new Point(8, 8);
			tabs.Size = new Size(424, 300);
			tabs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			btnOk.Location = new Point(248, 316);
			btnOk.Size = new Size(88, 24);
			btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnOk.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.save.gif");
			btnOk.DialogResult = DialogResult.OK;
			btnCancel.Location = new Point(344, 316);
			btnCancel.Size = new Size(88, 24);
			btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnCancel.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.wcancel.gif");
			btnCancel.DialogResult = DialogResult.Cancel;

			AutoScaleBaseSize = new Size(5, 14);
			BackColor = Color.WhiteSmoke;
			ClientSize = new Size(440, 348);
			Controls.Add(tabs);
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
			Name = "NoteWindow";
			ResumeLayout(false);
		}

		/// <summary>
		/// Crée les onglets et leurs lignes, et remplit les listes de choix.
		/// </summary>
		private void CreateTabs()
		{
			// Without a wine, the title is the resource text alone.
			Text = m_application.GetResourceString("WIN_NOTE") + (m_wine != null ? " - " + m_wine.Name.Trim() : string.Empty);
			btnOk.Text = m_application.GetResourceString("BTN_SAVE");
			btnCancel.Text = m_application.GetResourceString("BTN_CANCEL");

			dtpDate.Format = DateTimePickerFormat.Short;
			txtName.MaxLength = 50;
			numPai.Minimum = 0;
			// The range 0 to 255 is exactly what the byte cast in Bind can hold.
			numPai.Maximum = 255;

			m_enum.PushCarafageType(cmbCarafage, m_application);
			m_enum.PushVisualIntensityType(cmbVisualIntensity, m_application);
			m_enum.PushVisualColorType(cmbVisualColor, m_application);
			m_enum.PushOlfactiveIntensityType(cmbOlfactiveIntensity, m_application);
			m_enum.PushOlfDominantType(cmbOlfDominant, m_application);
			m_enum.PushComplexityType(cmbComplexity, m_application);
			m_enum.PushSkeletonType(cmbSkeleton, m_application);
			m_enum.PushMatterType(cmbMatter, m_application);
			m_enum.PushAromaticType(cmbAromatic, m_application);
			// The final tab's aromatic list comes from the same enumeration as the mouth tab's,
			// and Bind reads both with GetAromaticType.
			m_enum.PushAromaticType(cmbFinalAromatic, m_application);
			m_enum.PushDominantType(cmbDominant, m_application);
			m_enum.PushHarmonizeType(cmbHarmonize, m_application);

			TabPage page = AddPage("NOTE_DISPLAY");
			// Each AddRow returns the next top, 8 pixels below the field. On this tab that gives
			// 12 + 21 + 8 = 41, then 70, then 70 + 60 + 8 = 138 for the carafage row.
			int top = AddRow(page, 12, "NOTE_TITLE", txtName, 21);
			top = AddRow(page, top, "NOTE_DATE", dtpDate, 21);
			top = AddRow(page, top, "NOTE_PARTI", txtTastingWith, 60);
			AddRow(page, top, "NOTE_CARA", cmbCarafage, 21);

			page = AddPage("NOTE_VISUAL_TITLE");
			// Score controls get 24 pixels, so the next row starts at 12 + 24 + 8 = 44.
			top = AddRow(page, 12, "NOTE_TITLE", visualNote, 24);
			top = AddRow(page, top, "NOTE_INTENSITY", cmbVisualIntensity, 21);
			top = AddRow(page, top, "NOTE_TEINTE", cmbVisualColor, 21);
			AddRow(page, top, "NOTE_COMMENT", txtVisualComment, 100);

			page = AddPage("NOTE_OLF_VISUAL");
			top = AddRow(page, 12, "NOTE_TITLE", olfactiveNote, 24);
			top = AddRow(page, top, "NOTE_INTENSITY", cmbOlfactiveIntensity, 21);
			top = AddRow(page, top, "NOTE_DOM", cmbOlfDominant, 21);
			top = AddRow(page, top, "NOTE_COMPLEXITY", cmbComplexity, 21);
			top = AddRow(page, top, "NOTE_COM", txtComponents, 40);
			// This is the lowest row of all tabs: the components box ends at 179, and this comment
			// runs from 179 to 239.
			AddRow(page, top, "NOTE_COMMENT", txtOlfactiveComment, 60);

			page = AddPage("NOTE_GUS_TITLE");
			top = AddRow(page, 12, "NOTE_TITLE", gustatoryNote, 24);
			top = AddRow(page, top, "NOTE_SQE", cmbSkeleton, 21);
			top = AddRow(page, top, "NOTE_MAT", cmbMatter, 21);
			top = AddRow(page, top, "NOTE_PUI", cmbAromatic, 21);
			AddRow(page, top, "NOTE_DEV", txtGustatoryComment, 100);

			page = AddPage("NOTE_FIN");
			top = AddRow(page, 12, "NOTE_PAI", numPai, 21);
			top = AddRow(page, top, "NOTE_PUI", cmbFinalAromatic, 21);
			top = AddRow(page, top, "NOTE_DOM", cmbDominant, 21);
			AddRow(page, top, "NOTE_COMMENT", txtFinalComment, 100);

			page = AddPage("NOTE_QUA");
			top = AddRow(page, 12, "NOTE_HAR", cmbHarmonize, 21);
			top = AddRow(page, top, "NOTE_COMMENT", txtComment, 80);
			AddRow(page, top, "NOTE_TOM", txtFollowingDay, 60);
		}

		private TabPage AddPage(string resourceKey)
		{
			TabPage page = new TabPage(m_application.GetResourceString(resourceKey));
			page.BackColor = Color.WhiteSmoke;
			tabs.TabPages.Add(page);
			return page;
		}

		/// <summary>
		/// Place un libellé et son champ sur l'onglet ; un champ de texte plus haut qu'une ligne
		/// devient multiligne. Retourne l'ordonnée de la ligne suivante.
		/// </summary>
		private int AddRow(TabPage page, int top, string resourceKey, Control field, int height)
		{
			Label label = new Label();
			// The label sits 2 pixels below its field's top, 110 pixels wide from x 8, and the
			// field starts at x 124.
			label.Location = new Point(8, top + 2);
			label.Size = new Size(110, 20);
			label.Text = m_application.GetResourceString(resourceKey);

			TextBox text = field as TextBox;
			// Only a TextBox taller than one 21-pixel row becomes multiline; a single-line TextBox
			// keeps a height fitted to its font.
			if (text != null && height > 21)
			{
				text.Multiline = true;
				text.ScrollBars = ScrollBars.Vertical;
			}
			ComboBox combo = field as ComboBox;
			if (combo != null)
				combo.DropDownStyle = ComboBoxStyle.DropDownList;

			field.Location = new Point(124, top);
			field.Size = new Size(280, height);
			// This count is taken before the label and field are added. So fields get 0, 2, 4 and
			// so on in row order, and Tab follows the rows downward.
			field.TabIndex = page.Controls.Count;
			page.Controls.Add(label);
			page.Controls.Add(field);
			return top + height + 8;
		}
		#endregion

		#region Liaison
		/// <summary>
		/// Affiche la note dans les champs.
		/// </summary>
		private void BindObjectToUI()
		{
			txtName.Text = m_note.Name.Trim();
			// Outside the picker's range, the picker keeps its default, the current date, and Bind
			// later stores that date instead.
			if (m_note.CreationTime >= dtpDate.MinDate && m_note.CreationTime <= dtpDate.MaxDate)
				dtpDate.Value = m_note.CreationTime;
			txtTastingWith.Text = m_note.TastingWith.Trim();
			m_enum.Select(cmbCarafage, m_note.Carafage);

			m_enum.Select(cmbVisualIntensity, m_note.VisualIntensity);
			m_enum.Select(cmbVisualColor, m_note.VisualColor);
			txtVisualComment.Text = m_note.VisualComment.Trim();

			m_enum.Select(cmbOlfactiveIntensity, m_note.OlfactiveIntensity);
			m_enum.Select(cmbOlfDominant, m_note.OlfDominant);
			m_enum.Select(cmbComplexity, m_note.Complexity);
			txtComponents.Text = m_note.Components.Trim();
			txtOlfactiveComment.Text = m_note.OlfactiveComment.Trim();

			m_enum.Select(cmbSkeleton, m_note.Skeleton);
			m_enum.Select(cmbMatter, m_note.Matter);
			m_enum.Select(cmbAromatic, m_note.Aromatic);
			txtGustatoryComment.Text = m_note.GustatoryComment.Trim();

			// The three scores are not set here, because their controls were built from the note
			// in the constructor.
			numPai.Value = m_note.Pai;
			m_enum.Select(cmbFinalAromatic, m_note.FinalAromatic);
			m_enum.Select(cmbDominant, m_note.Dominant);
			// The final tab's comment box holds GustatoryComment2.
			txtFinalComment.Text = m_note.GustatoryComment2.Trim();

			m_enum.Select(cmbHarmonize, m_note.Harmonize);
			txtComment.Text = m_note.Comment.Trim();
			txtFollowingDay.Text = m_note.FollowingDay.Trim();
		}

		/// <summary>
		/// Recopie les champs dans la note (sans l'enregistrer : NoteWindowEx passe la note à la
		/// file de son vin).
		/// </summary>
		internal void Bind()
		{
			// Every text is trimmed, so stored texts carry no leading or trailing spaces.
			m_note.Name = txtName.Text.Trim();
			// .Date drops the time of day: a value at 14:30 is stored at midnight of the same day.
			m_note.CreationTime = dtpDate.Value.Date;
			m_note.TastingWith = txtTastingWith.Text.Trim();
			m_note.Carafage = m_enum.GetCarafageType(cmbCarafage);

			// The score controls give their values in the notation chosen in the constructor.
			m_note.VisualNote = visualNote.Note;
			m_note.VisualIntensity = m_enum.GetVisualIntensityType(cmbVisualIntensity);
			m_note.VisualColor = m_enum.GetVisualColorType(cmbVisualColor);
			m_note.VisualComment = txtVisualComment.Text.Trim();

			m_note.OlfactiveNote = olfactiveNote.Note;
			m_note.OlfactiveIntensity = m_enum.GetOlfactiveIntensityType(cmbOlfactiveIntensity);
			m_note.OlfDominant = m_enum.GetOlfDominantType(cmbOlfDominant);
			m_note.Complexity = m_enum.GetComplexityType(cmbComplexity);
			m_note.Components = txtComponents.Text.Trim();
			m_note.OlfactiveComment = txtOlfactiveComment.Text.Trim();

			m_note.GustatoryNote = gustatoryNote.Note;
			m_note.Skeleton = m_enum.GetSkeletonType(cmbSkeleton);
			m_note.Matter = m_enum.GetMatterType(cmbMatter);
			m_note.Aromatic = m_enum.GetAromaticType(cmbAromatic);
			m_note.GustatoryComment = txtGustatoryComment.Text.Trim();

			// The range set in CreateTabs keeps this value within what a byte holds.
			m_note.Pai = (byte)numPai.Value;
			m_note.FinalAromatic = m_enum.GetAromaticType(cmbFinalAromatic);
			m_note.Dominant = m_enum.GetDominantType(cmbDominant);
			m_note.GustatoryComment2 = txtFinalComment.Text.Trim();

			m_note.Harmonize = m_enum.GetHarmonizeType(cmbHarmonize);
			m_note.Comment = txtComment.Text.Trim();
			m_note.FollowingDay = txtFollowingDay.Text.Trim();
		}
		#endregion
	}
}
