using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace MibeTo.Application
{
	/// <summary>
	/// Mémorise la position d'une fenêtre dans les paramètres de l'application : elle est reprise
	/// à l'ouverture et enregistrée à la fermeture, sous la section ScreenPosition, avec les clés
	/// &lt;nom&gt;.Left et &lt;nom&gt;.Top. Seule la position est gardée : les pages qui s'en
	/// servent fixent elles-mêmes leur taille.
	/// </summary>
	public class ScreenPositionSaver
	{
		#region Constantes
		private const string SECTION	= "ScreenPosition";
		private const string LEFT		= ".Left";
		private const string TOP		= ".Top";
		/// <summary>
		/// A restored position must leave at least this much of the window on screen (or in the
		/// MDI client area), so its title bar can still be grabbed.
		/// </summary>
		private const int VISIBLE_PART	= 40;
		#endregion

		#region Variables internes
		private IApplication	m_application	= null;
		private Form			m_form			= null;
		private string			m_name			= string.Empty;
		#endregion

		#region Constructeur
		/// <param name="application">L'instance de l'application.</param>
		/// <param name="form">La fenêtre suivie.</param>
		/// <param name="name">Nom sous lequel la position est rangée.</param>
		public ScreenPositionSaver(IApplication application, Form form, string name)
		{
			if (application == null) throw new ArgumentNullException("application");
			if (form == null) throw new ArgumentNullException("form");
			if (name == null || name.Length == 0) throw new ArgumentNullException("name");

			m_application	= application;
			m_form			= form;
			m_name			= name;

			// The form holds the saver through its handlers, so callers need not keep it.
			m_form.Load		+= new EventHandler(OnLoad);
			m_form.Closing	+= new CancelEventHandler(OnClosing);
		}
		#endregion

		#region Gestion des événements
		/// <summary>
		/// Restored at Load, once an MDI child knows its parent; the start position is set to
		/// Manual so the form's own centring does not move it afterwards.
		/// </summary>
		private void OnLoad(object sender, EventArgs e)
		{
			Section section = m_application.AppSettings[SECTION];
			int left, top;

			if (!TryParse(section[m_name + LEFT], out left) || !TryParse(section[m_name + TOP], out top))
			{
				return;
			}

			Rectangle bounds = new Rectangle(left, top, m_form.Width, m_form.Height);
			if (!IsReachable(bounds))
			{
				return;
			}

			m_form.StartPosition	= FormStartPosition.Manual;
			m_form.Location			= bounds.Location;
		}

		/// <summary>
		/// A minimized or maximized form is not saved: its location is not where it will reopen.
		/// </summary>
		private void OnClosing(object sender, CancelEventArgs e)
		{
			if (m_form.WindowState != FormWindowState.Normal)
			{
				return;
			}

			Section section = m_application.AppSettings[SECTION];
			section[m_name + LEFT]	= m_form.Left.ToString(CultureInfo.InvariantCulture);
			section[m_name + TOP]	= m_form.Top.ToString(CultureInfo.InvariantCulture);
		}
		#endregion

		#region Méthodes privées
		private static bool TryParse(string value, out int result)
		{
			return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
		}

		/// <summary>
		/// An MDI child is checked against its parent's client area, any other form against the
		/// screens, which may have changed since the position was saved.
		/// </summary>
		private bool IsReachable(Rectangle bounds)
		{
			if (m_form.IsMdiChild)
			{
				return IsReachable(bounds, new Rectangle(Point.Empty, m_form.MdiParent.ClientSize));
			}

			foreach (Screen screen in Screen.AllScreens)
			{
				if (IsReachable(bounds, screen.WorkingArea))
				{
					return true;
				}
			}
			return false;
		}

		private static bool IsReachable(Rectangle bounds, Rectangle area)
		{
			// The top edge must lie inside the area, with enough width showing to grab it.
			if (bounds.Top < area.Top || bounds.Top > area.Bottom - VISIBLE_PART)
			{
				return false;
			}
			Rectangle titleBar = Rectangle.Intersect(new Rectangle(bounds.Left, bounds.Top, bounds.Width, VISIBLE_PART), area);
			return titleBar.Width >= VISIBLE_PART;
		}
		#endregion
	}
}
