using System;
using System.Windows.Forms;

namespace MibeTo.Application.Component
{
	/// <summary>
	/// Entrée qu'un abonné (un add-in) ajoute au menu contextuel d'une fenêtre par
	/// ContextMenuEventArgs.Register : le clic appelle le gestionnaire de l'abonné.
	/// </summary>
	public class ContextMenuItem : MenuItem
	{
		private EventHandler m_target = null;

		/// <param name="caption">Texte de l'entrée</param>
		/// <param name="target">Gestionnaire appelé au clic; peut être null</param>
		public ContextMenuItem(string caption, EventHandler target) : base(caption)
		{
			m_target = target;
		}

		/// <summary>
		/// Le menu de la fenêtre est refait à chaque ouverture : l'entrée n'appelle que le
		/// gestionnaire donné à sa création.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (m_target != null)
			{
				m_target(this, e);
			}
		}
	}
}
