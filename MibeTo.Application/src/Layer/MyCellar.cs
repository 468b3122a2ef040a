/*
 * Shows and edits the header of the application's active cellar, captured once when the box is
 * built. Bind fills the fields from the cellar and its file on disk and sets m_readOnly. CanSave
 * combines m_readOnly with a non-empty name and drives the Save button on every name change.
 * OnSave writes the trimmed values through SetInfos and closes with OK only when no write was
 * needed or the write succeeded.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using MibeTo.Controls;
using MibeTo.Controls.Helper;
using MibeTo.Framework.Core;

namespace MibeTo.Application.Layer
{
	/// <summary>
	/// Propriétés de la cave ouverte : son nom et sa description, modifiables, et son fichier, la
	/// place qu'il occupe et s'il est en lecture seule. Enregistrer les écrit dans l'en-tête du
	/// fichier (Cellar.SetInfos).
	/// </summary>
	public class MyCellar : Form
	{
		#region Constantes
		/// <summary>
		/// The cellar header keeps 50 characters of name and 200 of description.
		/// </summary>
		private const int NAME_LENGTH			= 50;
		/// <summary>
		/// Both limits apply as MaxLength, which curbs typing and pasting but not the text that
		/// Bind sets from the cellar.
		/// </summary>
		private const int DESCRIPTION_LENGTH	= 200;
		#endregion

		#region Variables internes
		private System.Windows.Forms.Label			lblName;
		private System.Windows.Forms.TextBox		txtName;
		private System.Windows.Forms.Label			lblDescription;
		private System.Windows.Forms.TextBox		txtDescription;
		private System.Windows.Forms.Label			lblFile;
		private System.Windows.Forms.TextBox		txtFile;
		private System.Windows.Forms.Label			lblSpaceUsed;
		private System.Windows.Forms.CheckBox		chkReadOnly;
		private OCButton							btnSave;
		private OCButton							btnCancel;
		private System.ComponentModel.Container		components = null;

		private IApplication	m_application	= null;
		/// <summary>
		/// null when no cellar is open: the page then shows nothing and saves nothing.
		/// </summary>
		private Cellar			m_cellar		= null;
		/// <summary>
		/// This comes from the file's read-only attribute in Bind; a missing file counts as
		/// writable.
		/// </summary>
		private bool			m_readOnly		= false;
		#endregion

		#region Constructeur
		public MyCellar(IApplication application)
		{
			if (application == null) throw new ArgumentNullException("application");

			InitializeComponent();
			m_application	= application;
			m_cellar		= application.ActiveCellar;

			ApplicationHelper.SetIcon(this);
			PerformTranslation();
			// Bind runs before the name handler is attached and sets the Save state itself at its
			// end.
			Bind();

			this.txtName.TextChanged	+= new EventHandler(OnNameChanged);
			// btnCancel needs no handler because its DialogResult is set to Cancel in the
			// designer.
			this.btnSave.Click			+= new EventHandler(OnSave);
		}
		#endregion

		#region Méthodes privées
		private void PerformTranslation()
		{
			this.Text					= m_application.GetResourceString("MY_CELLAR_TITLE");
			this.lblName.Text			= m_application.GetResourceString("MY_CELLAR_NAME");
			this.lblDescription.Text	= m_application.GetResourceString("MY_CELLAR_DSC");
			this.lblFile.Text			= m_application.GetResourceString("MY_CELLAR_FILE");
			this.chkReadOnly.Text		= m_application.GetResourceString("MY_CELLAR_READ_ONLY");
			this.btnSave.Text			= m_application.GetResourceString("BTN_SAVE");
			this.btnCancel.Text			= m_application.GetResourceString("BTN_CANCEL");

			this.btnSave.Image			= RessourceHelper.GetImage("MibeTo.Application.Resources.save.gif");
			this.btnCancel.Image		= RessourceHelper.GetImage("MibeTo.Application.Resources.wcancel.gif");
		}

		/// <summary>
		/// A read-only file cannot take the new header, so its name and description are shown
		/// but cannot be changed.
		/// </summary>
		private void Bind()
		{
			if (m_cellar == null)
			{
				txtName.Enabled			= false;
				txtDescription.Enabled	= false;
				btnSave.Enabled			= false;
				lblSpaceUsed.Text		= string.Empty;
				return;
			}

			txtName.Text		= m_cellar.Name;
			txtDescription.Text	= m_cellar.Description;
			txtFile.Text		= m_cellar.FilePath;

			FileInfo file = new FileInfo(m_cellar.FilePath);
			long size = file.Exists ? file.Length : 0;
			m_readOnly = file.Exists && file.IsReadOnly;

			// Shown in whole kilobytes, rounded up, so a small cellar never reads 0.
			string kilobytes = ((size + 1023) / 1024).ToString("N0", CultureInfo.CurrentCulture);
			// Rounding examples: 1 byte gives (1 + 1023) / 1024 = 1, 1024 bytes give 1, 1025 give
			// 2, and an empty or missing file gives 0. N0 adds the current culture's group
			// separators.
			lblSpaceUsed.Text	= Utility.Format(m_application.GetResourceString("MY_CELLAR_SPACE_USED"), kilobytes);
			chkReadOnly.Checked	= m_readOnly;

			// ReadOnly rather than Enabled keeps the text selectable and copyable.
			txtName.ReadOnly		= m_readOnly;
			txtDescription.ReadOnly	= m_readOnly;
			btnSave.Enabled			= CanSave();
		}

		/// <summary>
		/// A cellar needs a name: it names its backups and its desktop shortcut.
		/// </summary>
		private bool CanSave()
		{
			// A name of only spaces fails the trim test, while the description may be empty.
			return m_cellar != null && !m_readOnly && txtName.Text.Trim().Length > 0;
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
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

		#region Gestion des événements
		private void OnNameChanged(object sender, EventArgs e)
		{
			// Only the name affects CanSave, so the description has no handler.
			btnSave.Enabled = CanSave();
		}

		/// <summary>
		/// The header is written only when something changed; a failed write is reported and
		/// the page stays open.
		/// </summary>
		private void OnSave(object sender, EventArgs e)
		{
			// Checked again so that a click arriving while the state forbids saving writes
			// nothing.
			if (!CanSave())
			{
				return;
			}

			string name			= txtName.Text.Trim();
			string description	= txtDescription.Text.Trim();

			// The values are compared after trimming. A stored name with trailing spaces counts as
			// changed and is rewritten trimmed, while identical values close with OK without
			// touching the file.
			if (name != m_cellar.Name || description != m_cellar.Description)
			{
				try
				{
					m_cellar.SetInfos(name, description);
				}
				catch (Exception ex)
				{
					m_application.WriteDebug("MyCellar : Erreur -> " + ex.ToString());
					m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"),
						m_application.GetResourceString("MSG_ERROR"),
						MessageBoxIcon.Error,
						MessageBoxButtons.OK);
					return;
				}
			}

			// This closes the modal box; btnSave has no designer DialogResult.
			this.DialogResult = DialogResult.OK;
		}
		#endregion

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// txtFile is read-only and skipped by Tab, so the path can be copied but not edited.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblName = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.lblDescription = new System.Windows.Forms.Label();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.lblFile = new System.Windows.Forms.Label();
			this.txtFile = new System.Windows.Forms.TextBox();
			this.lblSpaceUsed = new System.Windows.Forms.Label();
			this.chkReadOnly = new System.Windows.Forms.CheckBox();
			this.btnSave = new MibeTo.Controls.OCButton();
			this.btnCancel = new MibeTo.Controls.OCButton();
			this.SuspendLayout();
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(12, 12);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(376, 16);
			this.lblName.TabIndex = 0;
			this.lblName.Text = "#name";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(12, 30);
			this.txtName.MaxLength = NAME_LENGTH;
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(376, 20);
			this.txtName.TabIndex = 1;
			// 
			// lblDescription
			// 
			this.lblDescription.Location = new System.Drawing.Point(12, 60);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(376, 16);
			this.lblDescription.TabIndex = 2;
			this.lblDescription.Text = "#description";
			// 
			// txtDescription
			// 
			this.txtDescription.AcceptsReturn = false;
			this.txtDescription.Location = new System.Drawing.Point(12, 78);
			this.txtDescription.MaxLength = DESCRIPTION_LENGTH;
			this.txtDescription.Multiline = true;
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtDescription.Size = new System.Drawing.Size(376, 72);
			this.txtDescription.TabIndex = 3;
			// 
			// lblFile
			// 
			this.lblFile.Location = new System.Drawing.Point(12, 160);
			this.lblFile.Name = "lblFile";
			this.lblFile.Size = new System.Drawing.Size(376, 16);
			this.lblFile.TabIndex = 4;
			this.lblFile.Text = "#file";
			// 
			// txtFile
			// 
			this.txtFile.Location = new System.Drawing.Point(12, 178);
			this.txtFile.Name = "txtFile";
			this.txtFile.ReadOnly = true;
			this.txtFile.Size = new System.Drawing.Size(376, 20);
			this.txtFile.TabIndex = 5;
			this.txtFile.TabStop = false;
			// 
			// lblSpaceUsed
			// 
			this.lblSpaceUsed.Location = new System.Drawing.Point(12, 208);
			this.lblSpaceUsed.Name = "lblSpaceUsed";
			this.lblSpaceUsed.Size = new System.Drawing.Size(200, 20);
			this.lblSpaceUsed.TabIndex = 6;
			this.lblSpaceUsed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chkReadOnly
			// 
			this.chkReadOnly.Enabled = false;
			this.chkReadOnly.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkReadOnly.Location = new System.Drawing.Point(220, 208);
			this.chkReadOnly.Name = "chkReadOnly";
			this.chkReadOnly.Size = new System.Drawing.Size(168, 20);
			this.chkReadOnly.TabIndex = 7;
			this.chkReadOnly.Text = "#readonly";
			// 
			// btnSave
			// 
			this.btnSave.BackColor = System.Drawing.Color.Transparent;
			this.btnSave.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnSave.Location = new System.Drawing.Point(196, 242);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(96, 24);
			this.btnSave.TabIndex = 8;
			this.btnSave.Text = "#save";
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.Color.Transparent;
			this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(300, 242);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(88, 24);
			this.btnCancel.TabIndex = 9;
			this.btnCancel.Text = "#cancel";
			// 
			// MyCellar
			// 
			this.AcceptButton = this.btnSave;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(400, 278);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.txtDescription);
			this.Controls.Add(this.lblFile);
			this.Controls.Add(this.txtFile);
			this.Controls.Add(this.lblSpaceUsed);
			this.Controls.Add(this.chkReadOnly);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MyCellar";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "MyCellar";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
