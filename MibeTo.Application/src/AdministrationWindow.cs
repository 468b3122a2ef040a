using System;
using System.Windows.Forms;


using Microsoft.Win32;

using MibeTo.Food;

using MibeTo.Controls;
using MibeTo.Application.Layer;

namespace MibeTo.Application
{
    // **************************************************************************************************
	//
	//                                      ADMINISTRATION CENTER
	//
	// **************************************************************************************************

	/// <summary>
	/// Gestion du rootKit d'administration.
	/// </summary>
	public class AdministrationWindow : DefaultWindow
	{
		/// <summary>
		/// L'administration.
		/// </summary>
		private StartPageAdministration m_administration = null;

        #region Méthodes de la classe mère

        /// <summary>
		/// Constructeur.
		/// </summary>
        /// <param name="application">
        /// L'instance de l'application.
        /// </param>
		internal AdministrationWindow(IApplication application) : base(application, false)
		{
			// S'assure de l'existence du formulaire
			this.EnsureFormCreated();

			// Abonnement aux événements
			application.CloseCellar += new EventHandler(application_CloseCellar);
		}
		/// <summary>
		/// Crée le formulaire s'il n'existe pas encore.
		/// </summary>
		private void EnsureFormCreated()
		{
			// The form is an MDI child of the main window. Its Load, Closed and Activated events
			// are forwarded as this window's own events.
			if(m_administration == null)
			{
				// On crée le formulaire si besoin
				m_administration = new StartPageAdministration(this.Application);
				m_administration.MdiParent = (Form)((OCApplication)this.Application).Parent;

				// Abonnement aux événements du formulaire
				m_administration.Load += new EventHandler(m_administration_Load);
				m_administration.Closed += new EventHandler(m_administration_Closed);
				m_administration.Activated += new EventHandler(m_administration_Activated);
			}
		}

		/// <summary>
		/// Obtient le type de la fenêtre.
		/// </summary>
		public override WindowType Type
		{
			get
			{
				return WindowType.Administration;
			}
		}

		/// <summary>
		/// Obtient ou modifie le titre de la fenêtre.
		/// </summary>
		public override string Caption
		{
			get
			{
				return m_administration.Text;
			}
			// Setting the caption has no effect; the title comes from the form's Text.
			set
			{ }
		}

		/// <summary>
		/// Affiche la fenêtre.
		/// </summary>
		public override void Show()
		{
			base.Show ();

			// On affiche le formulaire si besoin
			m_administration.Show();
			if (!m_administration.Focused)
				m_administration.Focus();
		}
		/// <summary>
		/// Ferme la fenêtre.
		/// </summary>
		public override void Close()
		{
			// The form is disposed but the field keeps the reference, so EnsureFormCreated will
			// not rebuild it. Closing the form also raises Closed, which calls Fire_Close.
			base.Close ();

			if (m_administration != null)
			{
				// On ferme le formulaire s'il existe
				m_administration.Close();
				m_administration.Dispose();
			}
		}

		#endregion

		#region Formulaire d'administration

		/// <summary>
		/// Evénement load sur le formulaire.
		/// </summary>
		/// <param name="sender">Objet source.</param>
		/// <param name="e">Agrément d'évènement.</param>
		private void m_administration_Load(object sender, EventArgs e)
		{
			this.FireLoad ();
		}
		/// <summary>
		/// Evénement closed sur le formulaire.
		/// </summary>
		/// <param name="sender">Objet source.</param>
		/// <param name="e">Agrément d'évènement.</param>
		private void m_administration_Closed(object sender, EventArgs e)
		{
			this.Fire_Close();
		}
		/// <summary>
		/// Evénement activated sur le formulaire.
		/// </summary>
		/// <param name="sender">Objet source.</param>
		/// <param name="e">Agrément d'évènement.</param>
		private void m_administration_Activated(object sender, EventArgs e)
		{
			this.FireActivate();
		}

		#endregion

		#region Autres événements

		/// <summary>
		/// Eveneemnt lorsque l'application ferme la cave.
		/// </summary>
		/// <param name="sender">Objet source.</param>
		/// <param name="e">Agrément d'évènement.</param>
		private void application_CloseCellar(object sender, EventArgs e)
		{
			// Closing the cellar closes the administration window.
			this.Close();
		}

		#endregion
	}
}
