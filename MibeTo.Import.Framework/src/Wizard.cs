/*
 * Three-step import wizard in a dialog. Step 1 raises DocumentSelected, which stores the chosen
 * document and tries to open it. Step 2 is built on that document and needs at least one column
 * before moving on. Step 3 runs the document's Process, and EndProcess turns Next into Terminer so
 * that a last click closes with DialogResult.OK. NextStep reads currentStep and document to decide
 * what each click does.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MibeTo.Framework.Core;

namespace MibeTo.Import.Framework
{
	/// <summary>
	/// Description résumée de Wizard.
	/// </summary>
	public class Wizard : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button nextStep;
		private System.Windows.Forms.Panel navPanel;
		private System.Windows.Forms.Panel contentPanel;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.PictureBox picWizard;
		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private Cellar cellar = null;
		/// <summary>
		/// This stays 0 until the constructor calls Step1, and NextStep acts only on 1, 2 or 3.
		/// </summary>
		private int currentStep = 0;
		/// <summary>
		/// This stays null until the Step1 control raises DocumentSelected.
		/// </summary>
		private IDocument document = null;
		

		public Wizard(Cellar cellar)
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();

			this.cellar = cellar;

			CreateControls();

			Step1();
		}

		private void CreateControls()
		{
			// Draws two one-pixel black lines, one under the header panel at Y 64 and one 12
			// pixels above the buttons at Y 332; BringToFront keeps them above the panels.
			Control control = new Control();
			control.BackColor = Color.Black;
			control.Location = new Point(0,this.navPanel.Bottom);
			control.Size = new Size(this.Width,1);
			this.Controls.Add(control);
			control.BringToFront();

			// add line
			Control control2 = new Control();
			control2.BackColor = Color.Black;
			control2.Location= new Point(0,this.cancelButton.Top-12);
			control2.Size = new Size(this.Width,1);
			this.Controls.Add(control2);
			control2.BringToFront();
		}

		/// <summary>
		/// Cave
		/// </summary>
		public Cellar Cellar
		{
			get
			{
				return this.cellar;
			}
		}

		/// <summary>
		/// Document
		/// </summary>
		private IDocument Document
		{
			get
			{
				return this.document;
			}
		}

		/// <summary>
		/// Etape 1
		/// </summary>
		private void Step1()
		{
			this.currentStep = 1;

			Step1 step = new Step1(this.Cellar);
			step.Location = new Point(0,0);
			// Each step control fills the content panel from its origin.
			step.Size = this.contentPanel.Size;
			step.DocumentSelected += new EventHandler(OnDocumentSelected);
			this.contentPanel.Controls.Add(step);

			// désactive suivant
			this.nextStep.Enabled = false;
		}
		private void Step2()
		{
			this.currentStep=2;

			// Supprime le contenu
			UIUtility.HideChildControls(this.contentPanel);

			// active suivant
			this.nextStep.Enabled = true;

			// Step2
			Step2 step = new Step2(this.document);
			step.Location = new Point(0,0);
			step.Size = this.contentPanel.Size;
			this.contentPanel.Controls.Add(step);
		}
		private void Step3()
		{
			this.currentStep=3;

			// Supprime le contenu
			UIUtility.HideChildControls(this.contentPanel);

			// Step3
			Step3 step = new Step3(this.document);
			step.Location = new Point(0,0);
			step.Size = this.contentPanel.Size;
			this.contentPanel.Controls.Add(step);

			// désactive suivant
			this.nextStep.Enabled = false;

			// désactive cancel
			this.cancelButton.Visible = false;

			// Maj
			UIUtility.DoEvents();

			// The handlers are attached just before Process so that the wait cursor and the
			// completion message follow the run.
			this.Document.BeginProcess +=new EventHandler(Document_BeginProcess);
			this.Document.EndProcess +=new EventHandler(Document_EndProcess);
			this.Document.Process();
		}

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

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Wizard));
			this.contentPanel = new System.Windows.Forms.Panel();
			this.cancelButton = new System.Windows.Forms.Button();
			this.nextStep = new System.Windows.Forms.Button();
			this.navPanel = new System.Windows.Forms.Panel();
			this.picWizard = new System.Windows.Forms.PictureBox();
			this.lblName = new System.Windows.Forms.Label();
			this.navPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.Location = new System.Drawing.Point(0, 64);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Size = new System.Drawing.Size(504, 264);
			this.contentPanel.TabIndex = 0;
			// 
			// cancelButton
			// 
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cancelButton.Location = new System.Drawing.Point(8, 344);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(96, 23);
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "Annuler";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// nextStep
			// 
			this.nextStep.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.nextStep.Location = new System.Drawing.Point(400, 344);
			this.nextStep.Name = "nextStep";
			this.nextStep.Size = new System.Drawing.Size(96, 23);
			this.nextStep.TabIndex = 2;
			this.nextStep.Text = "Suivant";
			this.nextStep.Click += new System.EventHandler(this.nextStep_Click);
			// 
			// navPanel
			// 
			this.navPanel.BackColor = System.Drawing.Color.White;
			this.navPanel.Controls.Add(this.picWizard);
			this.navPanel.Controls.Add(this.lblName);
			this.navPanel.Location = new System.Drawing.Point(0, 0);
			this.navPanel.Name = "navPanel";
			this.navPanel.Size = new System.Drawing.Size(504, 64);
			this.navPanel.TabIndex = 3;
			// 
			// picWizard
			// 
			this.picWizard.Image = ((System.Drawing.Image)(resources.GetObject("picWizard.Image")));
			this.picWizard.Location = new System.Drawing.Point(424, 6);
			this.picWizard.Name = "picWizard";
			this.picWizard.Size = new System.Drawing.Size(48, 48);
			this.picWizard.TabIndex = 38;
			this.picWizard.TabStop = false;
			// 
			// lblName
			// 
			this.lblName.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblName.Location = new System.Drawing.Point(8, 0);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(392, 64);
			this.lblName.TabIndex = 37;
			this.lblName.Text = "Assistant importation de données externes";
			this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Wizard
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(504, 374);
			this.Controls.Add(this.navPanel);
			this.Controls.Add(this.nextStep);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.contentPanel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "Wizard";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Assistant utilisateur";
			this.navPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void OnDocumentSelected(object sender, EventArgs e)
		{
			// The cast requires the sender to be the Step1 control that raised the event.
			this.document = ((Step1)sender).Document;
			
			// Selecting a document both stores and opens it with no Next click, since Next stays
			// disabled during step 1.
			NextStep();
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			// demande confirmation
			DialogResult dr = MessageBox.Show("Etes-vous sur de vouloir quitter l'assistant ?","MibeTo",MessageBoxButtons.YesNo,MessageBoxIcon.Question);

			if (dr == DialogResult.Yes)
			{
				// Setting DialogResult closes the modal dialog, and answering No leaves the wizard
				// open.
				this.DialogResult = DialogResult.Cancel;
			}
		}

		private void nextStep_Click(object sender, System.EventArgs e)
		{
			NextStep();
		}

		private void NextStep()
		{
			// Step 1 moves on only once a document is set. If Open returns false or throws, the
			// wizard stays on step 1, and an exception's full text is shown.
			if ((this.currentStep == 1) && (this.document != null))
			{
				UIUtility.SetWaitCursor(true,this);

				bool success=false;
				try
				{
					success = this.document.Open();
				}
				catch(Exception ex)
				{
					MessageBox.Show("Une erreur est survenue.\nVérifier les paramètres de la source de données.\n\nPile : \n"+ex.ToString(),"MibeTo",MessageBoxButtons.OK,MessageBoxIcon.Error);
					success = false;
				}

				// The cursor is reset whether Open succeeded or threw, since the catch absorbs the
				// exception.
				UIUtility.SetWaitCursor(false,this);

				if (success)
				{
					// Etape 2
					Step2();
				}
			}
			else if(this.currentStep == 2)
			{
				// test au moins un mappage
				if (this.document.Columns.Count > 0)
				{
					Step3();
				}
				else
				{
					// Informe de l'erreur
					MessageBox.Show("Aucune propriété de mappage n'est configurée.","MibeTo",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				}
			}
			else if(this.currentStep == 3)
			{
				// During step 3, only Document_EndProcess enables the button again.
				this.DialogResult = DialogResult.OK;
			}
		}

		private void Document_BeginProcess(object sender, EventArgs e)
		{
			UIUtility.SetWaitCursor(true,FindForm());
		}
		private void Document_EndProcess(object sender, EventArgs e)
		{
			UIUtility.SetWaitCursor(false,FindForm());
			
			this.nextStep.Enabled = true;
			this.nextStep.Text = "Terminer";

			// Reports how many rows the document's Rows collection holds once processing ends.
			MessageBox.Show("L'assistant importation de données externes a terminé !\n\n" + this.Document.Rows.Count.ToString() + " lignes traitées.","MibeTo",MessageBoxButtons.OK,MessageBoxIcon.Information);
		}
	}
}
