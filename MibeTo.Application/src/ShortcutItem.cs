using System;
using System.Drawing;

namespace MibeTo.Application
{
	/// <summary>
	/// Un raccourci de la page d'accueil : le nom de la commande lancée au clic, et le titre, le
	/// texte et l'image que la tuile affiche. Id distingue les raccourcis dans une collection.
	/// </summary>
	public class ShortcutItem
	{
		#region Variables internes
		private string	m_id		= string.Empty;
		private string	m_command	= string.Empty;
		private string	m_title		= string.Empty;
		private string	m_text		= string.Empty;
		/// <summary>
		/// May be null; the tile then draws only the title and the text.
		/// </summary>
		private Image	m_image		= null;
		#endregion

		#region Constructeur
		/// <param name="id">Identifiant du raccourci (ex. "NEW").</param>
		/// <param name="command">Nom d'une commande enregistrée (app.Commands[command]).</param>
		/// <param name="title">Titre de la tuile.</param>
		/// <param name="text">Texte sous le titre.</param>
		/// <param name="image">Image de la tuile, ou null.</param>
		public ShortcutItem(string id, string command, string title, string text, Image image)
		{
			if (id == null) throw new ArgumentNullException("id");
			if (command == null) throw new ArgumentNullException("command");

			m_id		= id;
			m_command	= command;
			m_title		= title == null ? string.Empty : title;
			m_text		= text == null ? string.Empty : text;
			m_image		= image;
		}
		#endregion

		#region Propriétés
		public string Id
		{
			get { return m_id; }
		}

		public string Command
		{
			get { return m_command; }
		}

		public string Title
		{
			get { return m_title; }
		}

		public string Text
		{
			get { return m_text; }
		}

		public Image Image
		{
			get { return m_image; }
		}
		#endregion
	}
}
