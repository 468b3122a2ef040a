using System;
using System.Drawing;
using System.Windows.Forms;

using MibeTo.Controls;

namespace MibeTo.Application.Layer
{
	/// <summary>
	/// Question Oui / Non avec une case « toujours » : ShowDialog rend Yes ou No (Cancel si la
	/// fenêtre est fermée autrement), et AlwaysDefaultAction dit si la réponse doit être retenue.
	/// </summary>
	public class CustomMessageBox : Form
	{
		#region Constantes
		private const int TEXT_WIDTH		= 320;
		private const int MIN_TEXT_HEIGHT	= 32;
		private const int MAX_TEXT_HEIGHT	= 400;
		#endregion

		#region Variables internes
		private System.Windows.Forms.PictureBox		picIcon;
		private System.Windows.Forms.Label			lblText;
		private System.Windows.Forms.CheckBox		chkAlways;
		private OCButton							btnYes;
		private OCButton							btnNo;
		private System.ComponentModel.Container		components = null;
		#endregion

		#region Constructeur
		/// <param name="application">L'instance de l'application.</param>
		/// <param name="caption">Titre de la fenêtre.</param>
		/// <param name="text">La question posée.</param>
		public CustomMessageBox(IApplication application, string caption, string text)
		{
			if (application == null) throw new ArgumentNullException("application");

			InitializeComponent();
			ApplicationHelper.SetIcon(this);

			this.Text			= caption;
			this.lblText.Text	= text;
			this.picIcon.Image	= SystemIcons.Question.ToBitmap();
			this.btnYes.Text	= application.GetResourceString("CUSTOM_YES");
			this.btnNo.Text		= application.GetResourceString("CUSTOM_NO");
			this.chkAlways.Text	= application.GetResourceString("CUSTOM_ALWAYS");

			FitText();
		}
		#endregion

		#region Propriétés
		/// <summary>
		/// true quand l'utilisateur a coché « toujours » : sa réponse vaut pour les fois suivantes.
		/// </summary>
		public bool AlwaysDefaultAction
		{
			get { return chkAlways.Checked; }
		}
		#endregion

		#region Méthodes
		/// <summary>
		/// The message label grows to the height its text needs (within limits) and the controls
		/// below it move down by the same amount.
		/// </summary>
		private void FitText()
		{
			Size needed = TextRenderer.MeasureText(lblText.Text, lblText.Font, new Size(TEXT_WIDTH, 0), TextFormatFlags.WordBreak);
			int height = Math.Min(MAX_TEXT_HEIGHT, Math.Max(MIN_TEXT_HEIGHT, needed.Height));
			int delta = height - lblText.Height;

			lblText.Height		= height;
			chkAlways.Top		+= delta;
			btnYes.Top			+= delta;
			btnNo.Top			+= delta;
			this.ClientSize		= new Size(this.ClientSize.Width, this.ClientSize.Height + delta);
		}

		/// <summary>
		/// Escape closes as Cancel, like the title bar: no answer is given, so none is remembered.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (keyData == Keys.Escape)
			{
				this.DialogResult = DialogResult.Cancel;
				return true;
			}
			return base.ProcessDialogKey(keyData);
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (picIcon.Image != null)
				{
					picIcon.Image.Dispose();
				}
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Code généré par le Concepteur Windows Form
		private void InitializeComponent()
		{
			this.picIcon = new System.Windows.Forms.PictureBox();
			this.lblText = new System.Windows.Forms.Label();
			this.chkAlways = new System.Windows.Forms.CheckBox();
			this.btnYes = new MibeTo.Controls.OCButton();
			this.btnNo = new MibeTo.Controls.OCButton();
			this.SuspendLayout();
			// 
			// picIcon
			// 
			this.picIcon.Location = new System.Drawing.Point(12, 12);
			this.picIcon.Name = "picIcon";
			this.picIcon.Size = new System.Drawing.Size(32, 32);
			this.picIcon.TabIndex = 0;
			this.picIcon.TabStop = false;
			// 
			// lblText
			// 
			this.lblText.Location = new System.Drawing.Point(56, 12);
			this.lblText.Name = "lblText";
			this.lblText.Size = new System.Drawing.Size(320, 32);
			this.lblText.TabIndex = 1;
			this.lblText.Text = "#text";
			// 
			// chkAlways
			// 
			this.chkAlways.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkAlways.Location = new System.Drawing.Point(56, 52);
			this.chkAlways.Name = "chkAlways";
			this.chkAlways.Size = new System.Drawing.Size(320, 24);
			this.chkAlways.TabIndex = 4;
			this.chkAlways.Text = "#always";
			// 
			// btnYes
			// 
			this.btnYes.BackColor = System.Drawing.Color.Transparent;
			this.btnYes.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.btnYes.Location = new System.Drawing.Point(192, 88);
			this.btnYes.Name = "btnYes";
			this.btnYes.Size = new System.Drawing.Size(88, 24);
			this.btnYes.TabIndex = 2;
			this.btnYes.Text = "#yes";
			// 
			// btnNo
			// 
			this.btnNo.BackColor = System.Drawing.Color.Transparent;
			this.btnNo.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnNo.DialogResult = System.Windows.Forms.DialogResult.No;
			this.btnNo.Location = new System.Drawing.Point(288, 88);
			this.btnNo.Name = "btnNo";
			this.btnNo.Size = new System.Drawing.Size(88, 24);
			this.btnNo.TabIndex = 3;
			this.btnNo.Text = "#no";
			// 
			// CustomMessageBox
			// 
			this.AcceptButton = this.btnYes;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(388, 124);
			this.Controls.Add(this.picIcon);
			this.Controls.Add(this.lblText);
			this.Controls.Add(this.chkAlways);
			this.Controls.Add(this.btnYes);
			this.Controls.Add(this.btnNo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CustomMessageBox";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "CustomMessageBox";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
