using System;
using System.Drawing;
using System.Windows.Forms;


using Microsoft.Win32;

using MibeTo.Food;
using MibeTo.Controls;
using MibeTo.Application.Layer;

namespace MibeTo.Application
{
    // **************************************************************************************************
	//
	//                                      ETAT DES STOCKS
	//
	// **************************************************************************************************

	/// <summary>
	/// Gestion du rootKit d'état des stocks.
	/// </summary>
	public class GWSWindow : DefaultWindow, IGWSWindow, IDialogWindow
	{
		/// <summary>
		/// Le formulaire.
		/// </summary>
		private GWSResult m_form = null;

        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="application">
        /// L'instance de l'application.
        /// </param>
		internal GWSWindow(IApplication application) : base(application, true)
		{
			// S'assure de l'existence du formulaire
			this.EnsureFormCreated();
		}

		/// <summary>
		/// Crée le formulaire s'il n'existe pas encore.
		/// </summary>
		private void EnsureFormCreated()
		{
			// Built on the "GWS" object held in the application's ObjectTree, which must be a
			// GWSWrapper when this runs, or the cast throws.
			if(m_form == null)
			{
				// On crée le formulaire si besoin
				m_form = new GWSResult(this.Application, (GWSWrapper)this.Application.ObjectTree["GWS"]);
				m_form.MdiParent = (Form)((OCApplication)this.Application).Parent;

				// Abonnement aux événements du formulaire
				m_form.Load += new EventHandler(m_form_Load);
				m_form.Closed += new EventHandler(m_form_Closed);
				m_form.Activated += new EventHandler(m_form_Activated);
				m_form.TextChanged += new EventHandler(m_form_TextChanged);
			}
		}

        /// <summary>
        /// Returns null, so this window exposes no command bars.
        /// </summary>
        public override CommandBarManager CommandBars
        {
            get
            {
                return null;
            }
        }
		/// <summary>
		/// Obtient le type de la fenêtre.
		/// </summary>
		public override WindowType Type
		{
			get
			{
				return WindowType.GlobalWineStocks;
			}
		}

		/// <summary>
		/// Obtient ou modifie le titre de la fenêtre.
		/// </summary>
		public override string Caption
		{
			get
			{
				return m_form.Text;
			}
			set
			{ }
		}

		/// <summary>
		/// Obtient ou modifie l'emplacement de la fenêtre.
		/// </summary>
		public override Point Location
		{
			get
			{
				return m_form.Location;
			}
			// Location and Size are read-only in effect: setting them has no effect.
			set
			{ }
		}
		/// <summary>
		/// Obtient ou modifie la taille de la fenêtre.
		/// </summary>
		public override Size Size
		{
			get
			{
				return m_form.Size;
			}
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
			m_form.Show();
			if (!m_form.Focused)
				m_form.Focus();
		}
		/// <summary>
		/// Ferme la fenêtre.
		/// </summary>
		public override void Close()
		{
			// Disposes the form but keeps the reference, as in the other windows.
			base.Close ();

			if (m_form != null)
			{
				// On ferme le formulaire s'il existe
				m_form.Close();
				m_form.Dispose();
			}
		}

		#region Formulaire RootKit 

		/// <summary>
		/// Evénement load sur le formulaire.
		/// </summary>
		/// <param name="sender">Objet source.</param>
		/// <param name="e">Agrément d'évènement.</param>
		private void m_form_Load(object sender, EventArgs e)
		{
			this.FireLoad ();
		}
		/// <summary>
		/// Evénement closed sur le formulaire.
		/// </summary>
		/// <param name="sender">Objet source.</param>
		/// <param name="e">Agrément d'évènement.</param>
		private void m_form_Closed(object sender, EventArgs e)
		{
			this.Fire_Close();
		}
		/// <summary>
		/// Evénement activated sur le formulaire.
		/// </summary>
		/// <param name="sender">Objet source.</param>
		/// <param name="e">Agrément d'évènement.</param>
		private void m_form_Activated(object sender, EventArgs e)
		{
			this.FireActivate();
		}
		/// <summary>
		/// Evénement titlechanged sur le formulaire.
		/// </summary>
		/// <param name="sender">Objet source.</param>
		/// <param name="e">Agrément d'évènement.</param>
		private void m_form_TextChanged(object sender, EventArgs e)
		{
			this.FireCaptionChange();
		}

		#endregion

        #region IGWSWindow Members

        /// <summary>
        /// Always returns null; this window exposes no selected stock line.
        /// </summary>
        public GWSWine Selected
        {
            get 
            {
                return null;
            }
        }

        #endregion

        #region IDialogWindow Members

        /// <summary>
        /// Ne pas utiliser !
        /// </summary>
        /// <returns>
        /// Ne pas utiliser !
        /// </returns>
        public DialogResult ShowDialog()
        {
            // Returns None without showing anything; display goes through Show.
            return DialogResult.None;
        }

        #endregion
    }
}
