using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using MibeTo.Controls;
using MibeTo.Controls.Helper;
using MibeTo.Application.Wizard;

namespace MibeTo.Application.Layer
{
	/// <summary>
	/// Fenêtre qui déroule les étapes d'un assistant (IWizardeable), dans l'ordre de GetWizards().
	/// Pour chaque étape : OnWizardLoad, puis son contrôle est affiché, puis OnAfterLoad ; en la
	/// quittant (Précédent, Suivant ou Terminer) : OnWizardClose. Les boutons suivent les
	/// Is...Visible/Enabled de l'étape et sont remis à jour à chaque PropertyChange.
	/// </summary>
	public class WizardForm : Form
	{
		#region Variables internes
		private System.Windows.Forms.Panel			header;
		private System.Windows.Forms.Label			lblTitle;
		private System.Windows.Forms.Label			lblStep;
		private System.Windows.Forms.PictureBox		picStep;
		private System.Windows.Forms.Label			topLine;
		private System.Windows.Forms.Panel			content;
		private System.Windows.Forms.Label			bottomLine;
		private OCButton							btnPrev;
		private OCButton							btnNext;
		private OCButton							btnFinish;
		private OCButton							btnCancel;
		private System.ComponentModel.Container		components = null;

		private IApplication	m_application	= null;
		private AbstractWizard[]	m_steps		= null;
		private int				m_index			= -1;
		/// <summary>
		/// Set once Finish or Cancel decided the outcome, so closing the form does not ask again.
		/// </summary>
		private bool			m_ended			= false;
		/// <summary>
		/// An exception thrown by a step inside the modal loop; ShowDialog rethrows it to the
		/// caller, which reports it.
		/// </summary>
		private Exception		m_error			= null;
		#endregion

		#region Constructeur
		public WizardForm(IApplication application)
		{
			if (application == null) throw new ArgumentNullException("application");

			InitializeComponent();
			m_application = application;

			ApplicationHelper.SetIcon(this);

			this.Text				= m_application.GetResourceString("WZD_TITLE");
			this.btnPrev.Text		= m_application.GetResourceString("WZD_PREV");
			this.btnNext.Text		= m_application.GetResourceString("WZD_NEXT");
			this.btnFinish.Text		= m_application.GetResourceString("WZD_FINISH");
			this.btnCancel.Text		= m_application.GetResourceString("WZD_CANCEL");

			this.btnFinish.Image	= RessourceHelper.GetImage("MibeTo.Application.Resources.apply.gif");
			this.btnCancel.Image	= RessourceHelper.GetImage("MibeTo.Application.Resources.wcancel.gif");

			this.btnPrev.Click		+= new EventHandler(OnPrevious);
			this.btnNext.Click		+= new EventHandler(OnNext);
			this.btnFinish.Click	+= new EventHandler(OnFinish);
			this.btnCancel.Click	+= new EventHandler(OnCancel);
		}
		#endregion

		#region Propriétés
		/// <summary>
		/// L'assistant à dérouler ; à donner avant ShowDialog.
		/// </summary>
		public IWizardeable Wizard
		{
			set
			{
				if (value == null) throw new ArgumentNullException("value");

				m_steps			= value.GetWizards();
				lblTitle.Text	= value.GetTitle();
			}
		}
		#endregion

		#region Méthodes
		/// <summary>
		/// Affiche l'assistant. Une erreur levée par une étape ferme la fenêtre et est relancée
		/// ici, pour que l'appelant la signale.
		/// </summary>
		public new DialogResult ShowDialog(IWin32Window owner)
		{
			if (m_steps == null || m_steps.Length == 0) throw new InvalidOperationException("The wizard has no step.");

			DialogResult result = base.ShowDialog(owner);

			if (m_error != null)
			{
				throw new TargetInvocationException(m_error);
			}
			return result;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			Run(new StepAction(ShowFirstStep));
		}

		/// <summary>
		/// Closing from the title bar or Alt+F4 counts as Cancel while the step allows it, or as
		/// Finish on a last step that only allows Finish (the work is already done there);
		/// otherwise the form stays open.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			if (!m_ended && m_error == null && m_index >= 0)
			{
				AbstractWizard step = m_steps[m_index];

				if (step.IsCancelButtonVisible() && step.IsCancelButtonEnabled())
				{
					this.DialogResult = DialogResult.Cancel;
				}
				else if (step.IsFinishButtonVisible() && step.IsFinishButtonEnabled())
				{
					Run(new StepAction(FinishStep));
				}
				else
				{
					e.Cancel = true;
				}
			}
			base.OnClosing(e);
		}

		protected override void OnClosed(EventArgs e)
		{
			if (m_index >= 0)
			{
				m_steps[m_index].PropertyChange -= new EventHandler(OnStepPropertyChange);
			}
			base.OnClosed(e);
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

		#region Etapes
		private delegate void StepAction();

		/// <summary>
		/// Runs a step change and keeps any exception for ShowDialog, instead of letting it reach
		/// the message loop.
		/// </summary>
		private void Run(StepAction action)
		{
			try
			{
				m_application.SetCursor(true);
				action();
			}
			catch (Exception ex)
			{
				m_error = ex;
				m_ended = true;
				this.DialogResult = DialogResult.Abort;
			}
			finally
			{
				m_application.SetCursor(false);
			}
		}

		private void ShowFirstStep()
		{
			ShowStep(0);
		}

		private void FinishStep()
		{
			LeaveStep();
			m_ended = true;
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Quitte l'étape en cours : ses valeurs passent dans les paramètres de l'assistant.
		/// </summary>
		private void LeaveStep()
		{
			AbstractWizard step = m_steps[m_index];
			step.PropertyChange -= new EventHandler(OnStepPropertyChange);
			step.OnWizardClose();
		}

		/// <summary>
		/// The step is loaded before its control is asked for, because some steps build or choose
		/// their control from what the previous steps left in Params.
		/// </summary>
		private void ShowStep(int index)
		{
			m_index = index;
			AbstractWizard step = m_steps[index];

			step.OnWizardLoad();

			Control control = step.GetControl();
			content.SuspendLayout();
			content.Controls.Clear();
			if (control != null)
			{
				control.Dock = DockStyle.Fill;
				content.Controls.Add(control);
			}
			content.ResumeLayout();

			lblStep.Text	= step.Name;
			picStep.Image	= step.GetImage();

			step.PropertyChange += new EventHandler(OnStepPropertyChange);
			RefreshButtons();

			step.OnAfterLoad();
		}

		/// <summary>
		/// Previous and Next are also bounded by the position in the list, whatever the step says.
		/// </summary>
		private void RefreshButtons()
		{
			AbstractWizard step = m_steps[m_index];

			btnPrev.Visible		= step.IsPreviousButtonVisible();
			btnPrev.Enabled		= step.IsPreviousButtonEnabled() && m_index > 0;
			btnNext.Visible		= step.IsNextButtonVisible();
			btnNext.Enabled		= step.IsNextButtonEnabled() && m_index < m_steps.Length - 1;
			btnFinish.Visible	= step.IsFinishButtonVisible();
			btnFinish.Enabled	= step.IsFinishButtonEnabled();
			btnCancel.Visible	= step.IsCancelButtonVisible();
			btnCancel.Enabled	= step.IsCancelButtonEnabled();

			// Enter goes forward, or finishes on the last step; Escape cancels only when allowed.
			if (btnNext.Visible && btnNext.Enabled)
			{
				this.AcceptButton = btnNext;
			}
			else if (btnFinish.Visible && btnFinish.Enabled)
			{
				this.AcceptButton = btnFinish;
			}
			else
			{
				this.AcceptButton = null;
			}
			this.CancelButton = (btnCancel.Visible && btnCancel.Enabled) ? btnCancel : null;
		}
		#endregion

		#region Gestion des événements
		private void OnStepPropertyChange(object sender, EventArgs e)
		{
			if (m_index >= 0 && sender == m_steps[m_index])
			{
				RefreshButtons();
			}
		}

		private void OnPrevious(object sender, EventArgs e)
		{
			if (m_index > 0)
			{
				Run(new StepAction(GoPrevious));
			}
		}

		private void OnNext(object sender, EventArgs e)
		{
			if (m_index < m_steps.Length - 1)
			{
				Run(new StepAction(GoNext));
			}
		}

		private void GoPrevious()
		{
			LeaveStep();
			ShowStep(m_index - 1);
		}

		private void GoNext()
		{
			LeaveStep();
			ShowStep(m_index + 1);
		}

		private void OnFinish(object sender, EventArgs e)
		{
			Run(new StepAction(FinishStep));
		}

		/// <summary>
		/// Cancel leaves the step without OnWizardClose: nothing entered is kept.
		/// </summary>
		private void OnCancel(object sender, EventArgs e)
		{
			m_ended = true;
			this.DialogResult = DialogResult.Cancel;
		}
		#endregion

		#region Code généré par le Concepteur Windows Form
		private void InitializeComponent()
		{
			this.header = new System.Windows.Forms.Panel();
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblStep = new System.Windows.Forms.Label();
			this.picStep = new System.Windows.Forms.PictureBox();
			this.topLine = new System.Windows.Forms.Label();
			this.content = new System.Windows.Forms.Panel();
			this.bottomLine = new System.Windows.Forms.Label();
			this.btnPrev = new MibeTo.Controls.OCButton();
			this.btnNext = new MibeTo.Controls.OCButton();
			this.btnFinish = new MibeTo.Controls.OCButton();
			this.btnCancel = new MibeTo.Controls.OCButton();
			this.header.SuspendLayout();
			this.SuspendLayout();
			// 
			// header
			// 
			this.header.BackColor = System.Drawing.Color.White;
			this.header.Controls.Add(this.lblTitle);
			this.header.Controls.Add(this.lblStep);
			this.header.Controls.Add(this.picStep);
			this.header.Location = new System.Drawing.Point(0, 0);
			this.header.Name = "header";
			this.header.Size = new System.Drawing.Size(504, 56);
			this.header.TabIndex = 0;
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTitle.Location = new System.Drawing.Point(12, 8);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(440, 20);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.Text = "#title";
			// 
			// lblStep
			// 
			this.lblStep.Location = new System.Drawing.Point(28, 30);
			this.lblStep.Name = "lblStep";
			this.lblStep.Size = new System.Drawing.Size(424, 18);
			this.lblStep.TabIndex = 1;
			this.lblStep.Text = "#step";
			// 
			// picStep
			// 
			this.picStep.Location = new System.Drawing.Point(468, 12);
			this.picStep.Name = "picStep";
			this.picStep.Size = new System.Drawing.Size(32, 32);
			this.picStep.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.picStep.TabIndex = 2;
			this.picStep.TabStop = false;
			// 
			// topLine
			// 
			this.topLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.topLine.Location = new System.Drawing.Point(0, 56);
			this.topLine.Name = "topLine";
			this.topLine.Size = new System.Drawing.Size(504, 2);
			this.topLine.TabIndex = 1;
			// 
			// content
			// 
			this.content.Location = new System.Drawing.Point(8, 66);
			this.content.Name = "content";
			this.content.Size = new System.Drawing.Size(488, 272);
			this.content.TabIndex = 2;
			// 
			// bottomLine
			// 
			this.bottomLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.bottomLine.Location = new System.Drawing.Point(0, 346);
			this.bottomLine.Name = "bottomLine";
			this.bottomLine.Size = new System.Drawing.Size(504, 2);
			this.bottomLine.TabIndex = 3;
			// 
			// btnPrev
			// 
			this.btnPrev.BackColor = System.Drawing.Color.Transparent;
			this.btnPrev.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnPrev.Location = new System.Drawing.Point(112, 356);
			this.btnPrev.Name = "btnPrev";
			this.btnPrev.Size = new System.Drawing.Size(88, 24);
			this.btnPrev.TabIndex = 4;
			this.btnPrev.Text = "#prev";
			// 
			// btnNext
			// 
			this.btnNext.BackColor = System.Drawing.Color.Transparent;
			this.btnNext.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnNext.Location = new System.Drawing.Point(208, 356);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(88, 24);
			this.btnNext.TabIndex = 5;
			this.btnNext.Text = "#next";
			// 
			// btnFinish
			// 
			this.btnFinish.BackColor = System.Drawing.Color.Transparent;
			this.btnFinish.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnFinish.Location = new System.Drawing.Point(304, 356);
			this.btnFinish.Name = "btnFinish";
			this.btnFinish.Size = new System.Drawing.Size(88, 24);
			this.btnFinish.TabIndex = 6;
			this.btnFinish.Text = "#finish";
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.Color.Transparent;
			this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnCancel.Location = new System.Drawing.Point(408, 356);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(88, 24);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "#cancel";
			// 
			// WizardForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(504, 388);
			this.Controls.Add(this.header);
			this.Controls.Add(this.topLine);
			this.Controls.Add(this.content);
			this.Controls.Add(this.bottomLine);
			this.Controls.Add(this.btnPrev);
			this.Controls.Add(this.btnNext);
			this.Controls.Add(this.btnFinish);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WizardForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "WizardForm";
			this.header.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
