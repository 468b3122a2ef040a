using System;
using System.Collections;

namespace MibeTo.Application
{
	/// <summary>
	/// Liste ordonnée des raccourcis de la page d'accueil. Chaque ajout ou vidage lève Changed,
	/// sauf quand EnableEvents est à false ; Notify le lève sur demande, une fois les
	/// modifications groupées terminées.
	/// </summary>
	public class ShortcutItemCollection
	{
		#region Variables internes
		/// <summary>
		/// One item may sit in several collections (the welcome window shares LIVE, DISH, UPDATE
		/// and HELP between its two lists), so items are never copied.
		/// </summary>
		private ArrayList	m_list			= new ArrayList();
		private bool		m_enableEvents	= true;
		#endregion

		#region Evénements
		/// <summary>
		/// Raised after the content changed. A handler may add to the collection; the add raises
		/// Changed again, so handlers test Contains before adding.
		/// </summary>
		public event EventHandler Changed;
		#endregion

		#region Constructeur
		public ShortcutItemCollection()
		{
		}
		#endregion

		#region Propriétés
		/// <summary>
		/// false holds back the Changed event of Add and Clear.
		/// </summary>
		public bool EnableEvents
		{
			get { return m_enableEvents; }
			set { m_enableEvents = value; }
		}

		public int Count
		{
			get { return m_list.Count; }
		}

		public ShortcutItem this[int index]
		{
			get { return (ShortcutItem) m_list[index]; }
		}

		/// <summary>
		/// The first item with this id, or null when there is none.
		/// </summary>
		public ShortcutItem this[string id]
		{
			get
			{
				int index = IndexOf(id);
				return index < 0 ? null : (ShortcutItem) m_list[index];
			}
		}
		#endregion

		#region Méthodes
		/// <summary>
		/// Ajoute le raccourci à la fin de la liste.
		/// </summary>
		public void Add(ShortcutItem item)
		{
			if (item == null) throw new ArgumentNullException("item");

			m_list.Add(item);
			OnChanged();
		}

		/// <summary>
		/// Insère le raccourci à la position donnée ; 0 le place en tête. Un index au-delà de la
		/// fin l'ajoute à la fin.
		/// </summary>
		public void Add(ShortcutItem item, int index)
		{
			if (item == null) throw new ArgumentNullException("item");
			if (index < 0) throw new ArgumentOutOfRangeException("index");

			m_list.Insert(Math.Min(index, m_list.Count), item);
			OnChanged();
		}

		/// <summary>
		/// Ajoute, dans leur ordre, tous les raccourcis d'une autre collection ; Changed n'est
		/// levé qu'une fois.
		/// </summary>
		public void Add(ShortcutItemCollection items)
		{
			if (items == null) throw new ArgumentNullException("items");

			// Copied first, so adding a collection to itself doubles it instead of looping.
			m_list.AddRange(items.m_list.ToArray());
			OnChanged();
		}

		public void Clear()
		{
			m_list.Clear();
			OnChanged();
		}

		public bool Contains(string id)
		{
			return IndexOf(id) >= 0;
		}

		/// <summary>
		/// Lève Changed, quel que soit EnableEvents.
		/// </summary>
		public void Notify()
		{
			if (this.Changed != null)
			{
				this.Changed(this, EventArgs.Empty);
			}
		}

		private int IndexOf(string id)
		{
			for (int i = 0; i < m_list.Count; i++)
			{
				if (((ShortcutItem) m_list[i]).Id == id)
				{
					return i;
				}
			}
			return -1;
		}

		private void OnChanged()
		{
			if (m_enableEvents)
			{
				Notify();
			}
		}
		#endregion
	}
}
