using System;
using System.Drawing;
using System.Windows.Forms;


using Microsoft.Win32;

using MibeTo.Food;

using MibeTo.Controls;
using MibeTo.Application.Layer;

namespace MibeTo.Application
{
    /// <summary>
	/// Gestion du rootKit des accords mets vins.
	/// </summary>
	public class FoodWindow : DefaultWindow, IFoodWindow
	{
		/// <summary>
		/// Le formulaire.
		/// </summary>
		private FoodGridPage m_form = null;

		#region Méthodes de la classe mère

		/// <summary>
		/// Constructeur.
		/// </summary>
        /// <param name="application">
        /// L'instance de l'application.
        /// </param>
		internal FoodWindow(IApplication application) : base(application, false)
		{
			// S'assure de l'existence du formulaire
			this.EnsureFormCreated();
		}
		/// <summary>
		/// Crée le formulaire s'il n'existe pas encore.
		/// </summary>
		private void EnsureFormCreated()
		{
			// Created once, as an MDI child. Title changes are forwarded so listeners can follow
			// the caption.
			if(m_form == null)
			{
				// On crée le formulaire si besoin
				m_form = new FoodGridPage(this.Application);
				m_form.MdiParent = (Form)((OCApplication)this.Application).Parent;

				// Abonnement aux événements du formulaire
				m_form.Load += new EventHandler(m_form_Load);
				m_form.Closed += new EventHandler(m_form_Closed);
				m_form.Activated += new EventHandler(m_form_Activated);
				m_form.TextChanged += new EventHandler(m_form_TextChanged);
			}
		}

		/// <summary>
		/// Obtient le type de la fenêtre.
		/// </summary>
		public override WindowType Type
		{
			get
			{
				return WindowType.Food;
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
			// Setting a location switches the form to manual positioning; without that, Windows
			// Forms would place the form itself when it is shown.
			set
			{
				m_form.StartPosition = FormStartPosition.Manual;

				m_form.Location = value;
			}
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
			// The form is disposed but the field is not cleared, so the window cannot be shown
			// again after Close.
			base.Close ();

			if (m_form != null)
			{
				// On ferme le formulaire s'il existe
				m_form.Close();

				m_form.Dispose();
			}
		}

		#endregion

		#region Formulaire d'accords mets vins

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
	}
}
