using System;
using System.Text;
using System.Windows.Forms;

using MibeTo.Food;

using MibeTo.Controls;
using MibeTo.Application.Layer;

namespace MibeTo.Application
{
	/// <summary>
	/// Gestion du rootKit des fenêtres de confirmation.
	/// </summary>
	public class ConfirmDialogWindow : DefaultWindow, IConfirmDialogWindow
	{
		/// <summary>
		/// Le nom du message.
		/// </summary>
		private string m_name = string.Empty;
		/// <summary>
		/// Le contenu du message.
		/// </summary>
		private string m_text = string.Empty;
        /// <summary>
        /// L'action à executer.
        /// </summary>
        private AlwaysActionType m_action = AlwaysActionType.None;

        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="application">
        /// L'instance de l'application.
        /// </param>
		internal ConfirmDialogWindow(IApplication application) : base(application, false)
		{ }

		/// <summary>
		/// Obtient ou modifie le nom du message.
		/// </summary>
		public string Name
		{
			// Setting the name also loads the remembered answer from ConfirmWindow settings, so
			// Name must be set before ShowDialog.
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;

				// On lit si le message est à afficher ?
				m_action = Utility.Convert(this.Application.AppSettings["ConfirmWindow"][m_name]);
			}
		}
		/// <summary>
		/// Obtient ou modifie le contenu du message.
		/// </summary>
		public string Text
		{
			get
			{
				return m_text;
			}
			set
			{
				m_text = value;
			}
		}
        /// <summary>
        /// Obtient le type d'action.
        /// </summary>
        public AlwaysActionType AlwaysActionType
        {
            get
            {
                return m_action;
            }
        }
		/// <summary>
		/// Affiche la fenêtre.
		/// </summary>
		public DialogResult ShowDialog()
		{
			// When an answer is remembered, the box is skipped and Yes is returned even if the
			// stored answer is No. Callers have to check AlwaysActionType to tell the two apart.
			DialogResult result = DialogResult.Yes;

			// On affiche la demande si besoin
            if (m_action == AlwaysActionType.None)
            {
                this.Application.DisplayingModalDialog = true;

                // Message à afficher
                CustomMessageBox box = new CustomMessageBox(this.Application, this.Application.GetResourceString("DEFAULT_MSG_CAPTION"), m_text);
                result = box.ShowDialog((IWin32Window)((OCApplication)this.Application).Parent);

                // On regarde si l'utilisateur veux conserver la réponse ?
                if (result == DialogResult.Yes)
                    m_action = AlwaysActionType.Yes;
                else
                    if (result == DialogResult.No)
                    m_action = AlwaysActionType.No;
                else
                    // On annule
                    m_action = AlwaysActionType.None;

                // Sauvegarde la réponse ?
                if (box.AlwaysDefaultAction)
                {
                    // Only the answer is stored, under the message name. A cancel is stored as
                    // None, so the question will be asked again next time.
                    this.Application.AppSettings["ConfirmWindow"][m_name] = Utility.Convert(m_action);
                }

                box.Dispose();

                this.Application.DisplayingModalDialog = false;
            }

            // Retour
            return result;
        }

        public override WindowType Type
        {
            get
            {
                return WindowType.ConfirmDialog;
            }
        }
	}
}
