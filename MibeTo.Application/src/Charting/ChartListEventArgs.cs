using System;

namespace MibeTo.Application.Charting
{
	/// <summary>
	/// Arguments gérant l'évènement OnList...Changed
	/// </summary>
	public class ChartListEventArgs
	{
		/// <summary>
		/// Index fields default to -1, the value used for "no index" when an argument is not
		/// supplied.
		/// </summary>
		private ChartListActionType m_action = ChartListActionType.Add;
		private int m_newIndex = -1;
		private int m_oldIndex = -1;

		/// <summary>
		/// Constructeur
		/// </summary>
		/// <param name="action">Le type d'action sur la liste</param>
		/// <param name="oldIndex">Ancien index de l'élément agi</param>
		/// <param name="newIndex">Nouvel index de l'élément agi</param>
		public ChartListEventArgs(ChartListActionType action, int oldIndex, int newIndex)
		{
			// No validation: any action and any index values are stored as given.
			m_action = action;
			m_oldIndex = oldIndex;
			m_newIndex = newIndex;
		}

		/// <summary>
		/// Constructeur
		/// </summary>
		/// <param name="action">Le type d'action sur la liste</param>
		/// <param name="newIndex">Nouvel index de l'élément agi</param>
		public ChartListEventArgs(ChartListActionType action, int newIndex) : this(action, -1, newIndex)
		{}

		/// <summary>
		/// Retourne le type d'action sur la liste
		/// </summary>
		/// <value>Le type d'action sur la liste</value>
		public ChartListActionType Action
		{
			get { return m_action; }
		}

		/// <summary>
		/// Retourne le nouvel index de l'élément agi
		/// </summary>
		/// <value>Le nouvel index de l'élément agi</value>
		public int NewIndex
		{
			get { return m_newIndex; }
		}

		/// <summary>
		/// Retourne l'ancien index de l'élément agi
		/// </summary>
		/// <value>Ancien index de l'élément agi</value>
		public int OldIndex
		{
			get { return m_oldIndex; }
		}
	}
}
